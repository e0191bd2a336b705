using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public enum SceneName
    {
        Title,
        Game,
        Shop,
        Rate,
        Finish
    }

    public static SceneManager instance;
    // One screen for each SceneName, in the enum's order.
    public SceneCtrl[] scenes;

    void Awake()
    {
        instance = this;
    }

    public void OpenScene(SceneName name)
    {
        scenes[(int)name].OpenScene();
    }

    public void CloseScene(SceneName name)
    {
        scenes[(int)name].CloseScene();
    }

    public void ChangeTo(SceneName name, System.Action callback)
    {
        foreach (SceneCtrl scene in scenes)
        {
            if (scene.gameObject.activeSelf)
                scene.CloseScene();
        }
        OpenScene(name);
        if (callback != null)
            callback();
    }
}
