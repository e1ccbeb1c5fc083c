using UnityEngine;

/// <summary>
/// The in-game camera rig: it follows the vehicle under control. Its child cameras are the views;
/// ChangeCameraByNameWithFade fades the screen out, shows only the view of that name, and fades back.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    public Transform target;
    public GameObject[] cameras;
    public string cameraName;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position;
            transform.rotation = target.rotation;
        }
    }

    public void ChangeTarget(Transform newTarget)
    {
        target = newTarget;
    }

    public void ChangeCameraByNameWithFade(string name, float fadeTime, float waitTime)
    {
        cameraName = name;
        FadeEffect.DoFade(fadeTime, gameObject, "ChangeCamera", waitTime);
    }

    public void ChangeCamera()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetActive(cameras[i].name == cameraName);
        }
    }
}
