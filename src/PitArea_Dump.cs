/*
 * Uses the same recorded empty and full poses as PitArea, but the plane has only two states.
 * FreshValue tweens it over half a second to the full pose when value exceeds 0.5, and to the
 * empty pose otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class PitArea_Dump : MonoBehaviour
{
    public Transform snowPlane;

    public Vector3 localScaleEmpty;
    public Vector3 localScaleFull;

    public Vector3 localPositionEmpty;
    public Vector3 localPositionFull;

    public float value;

    /// <summary>
    /// value is stored unclamped, since only which side of 0.5 it falls on matters here.
    /// </summary>
    public void FreshValue(float targetValue) {
        value = targetValue;
        FreshValue();
    }
    [ContextMenu("FreshValue")]
    public void FreshValue()
    {
        float duration = 0.5f;
        // Each call starts new move and scale tweens from the plane's current pose.
        if (value > 0.5f)
        {
            snowPlane.transform.DOLocalMove(localPositionFull, duration, false);
            snowPlane.DOScale(localScaleFull, duration);
        }
        else
        {
            snowPlane.transform.DOLocalMove(localPositionEmpty, duration, false);
            snowPlane.DOScale(localScaleEmpty, duration);
        }
    }
    /// <summary>
    /// Captures the current pose as the empty endpoint. The Set menus snap to a recorded endpoint
    /// with no tween.
    /// </summary>
    [ContextMenu("GetEmptyState")]
    public void GetEmptyState()
    {
        Debug.Log("GetEmptyState");
        localPositionEmpty = snowPlane.localPosition;
        localScaleEmpty = snowPlane.localScale;
    }
    [ContextMenu("SetEmptyState")]
    public void SetEmptyState()
    {
        Debug.Log("SetEmptyState");
        snowPlane.localPosition = localPositionEmpty;
        snowPlane.localScale = localScaleEmpty;
    }

    [ContextMenu("GetFullState")]
    public void GetFullState()
    {
        Debug.Log("GetFullState");
        localPositionFull = snowPlane.localPosition;
        localScaleFull = snowPlane.localScale;
    }
    [ContextMenu("SetFullState")]
    public void SetFullState()
    {
        Debug.Log("SetFullState");
        snowPlane.localPosition = localPositionFull;
        snowPlane.localScale = localScaleFull;
    }
}
