using UnityEngine;

public class SJCameraCtrl : MonoBehaviour
{
    public Transform FollowTarget;
    public Vector3 Offset;
    
    // Use this for initialization
    void Start()
    {
        // Captures the scene-placed distance once, so the camera keeps that exact offset from the
        // target.
        Offset = transform.position - FollowTarget.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = FollowTarget.position + Offset;
    }
}
