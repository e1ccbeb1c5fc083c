/*
 * Whenever this object is enabled, moves the main camera to a stored position with a half-second
 * tween.
 */
using UnityEngine;
using DG.Tweening;

public class ShowCarCameraInfo : MonoBehaviour
{
    public Vector3 targetPosition;

    // Use this for initialization
    void Start()
    {
     
    }
    void OnEnable()
    {
        Camera.main.transform.DOMove(targetPosition, 0.5f);
    }
    /// <summary>
    /// Editor menu action that saves the camera's current position as the target.
    /// </summary>
    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.position;

    }
}
