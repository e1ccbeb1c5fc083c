using DG.Tweening;
using UnityEngine;

/// <summary>
/// The load shown in the user's truck bed when the digger fills it: FillFull grows the load plane from its
/// empty pose to its full pose, FillTruckLittle to its little pose, over fillDuration.
/// </summary>
public class FullTruckAnimation : MonoBehaviour
{
    public Transform snowPlane;

    public Vector3 localScaleEmpty;
    public Vector3 localScaleLittle;
    public Vector3 localScaleFull;

    public float fillDuration = 1f;

    public void FillFull()
    {
        Fill(localScaleFull);
    }

    public void FillTruckLittle()
    {
        Fill(localScaleLittle);
    }

    void Fill(Vector3 targetScale)
    {
        snowPlane.gameObject.SetActive(true);
        snowPlane.localScale = localScaleEmpty;
        snowPlane.DOScale(targetScale, fillDuration);
    }
}
