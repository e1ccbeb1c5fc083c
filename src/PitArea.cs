/*
 * Shows how full a pit is by placing and scaling a snow plane between recorded empty and full
 * poses, according to value in the range 0–1. It also tells the game rule singleton whether the
 * loader counts as empty. The Get...State context menus record the current plane pose as an
 * endpoint, and the Set... menus snap the plane to it.
 */
using DG.Tweening;
using UnityEngine;

public class PitArea : MonoBehaviour
{
    public Transform snowPlane;

    public Vector3 localScaleEmpty;
    public Vector3 localScaleFull;

    public Vector3 localPositionEmpty;
    public Vector3 localPositionFull;

    public float value;

    public void MoveStep(float speed)
    {
        // Clamping keeps value in 0–1, so repeated negative steps stop at empty.
        value += speed * Time.deltaTime;
        value = Mathf.Clamp01(value);
        FreshValue(value);
    }
    public void FreshValue(float targetValue)
    {
        value = targetValue;
        FreshValue();
    }
    [ContextMenu("FreshValue")]
    public void FreshValue()
    {
        // Values up to and including 0.5 count as empty.
        if (value > 0.5f) {
            CarParkGameRule.single.loaderIsEmpty = false;
        }
        else {
            CarParkGameRule.single.loaderIsEmpty = true;
        }

        // Example: a value of 0.25 places the plane a quarter of the way from the empty pose to
        // the full pose, for both position and scale.
        snowPlane.localPosition = Vector3.Lerp(localPositionEmpty, localPositionFull, value);
        snowPlane.localScale = Vector3.Lerp(localScaleEmpty, localScaleFull, value);
    }
    public void ForceSetState(float targetValue)
    {
        value = targetValue;
        // Between 0.1 and 0.9, only value is stored, and the plane is not moved until the next
        // refresh.
        if (value >= 0.9f)
        {
            SetFullState();
        }
        if(value <= 0.1f)
        {
            SetEmptyState();
        }
    }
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
