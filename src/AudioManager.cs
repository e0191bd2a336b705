using UnityEngine;

public class AudioManager : MonoBehaviour
{
    static AudioManager instance;
    public AudioSource source;
    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public static void PlaySound(int index, bool loop = false)
    {
        instance.source.clip = instance.clips[index];
        instance.source.loop = loop;
        instance.source.Play();
    }
}
