/*
 * Replaces a placeholder frame with a special offer item. It instantiates the prefab, parents it
 * under this object's RectTransform with matching size and anchors, and makes the frame's image
 * transparent. Start calls Init, which does this once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferLoader : MonoBehaviour
{
    public GameObject specialOfferStoreItemPrefab;
    public GameObject specialOfferItem;
    public Image loaderImageFrame;
    public bool initFlag = false;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }
    public void Init()
    {
        // initFlag blocks repeat calls through Init only. The ShowSpecialOffer context menu
        // instantiates another item each time.
        if (!initFlag)
        {
            ShowSpecialOffer();
            initFlag = true;
        }
        
    }
    [ContextMenu("ShowSpecialOffer")]
    public void ShowSpecialOffer()
    {
        specialOfferItem = Instantiate(specialOfferStoreItemPrefab);
        RectTransform targetRectTransform = specialOfferItem.gameObject.GetComponent<RectTransform>();
        RectTransform sourceRectTransform = gameObject.GetComponent<RectTransform>();
        CopyRectTransformValues(ref targetRectTransform, ref sourceRectTransform);
        HideLoaderFrame();
    }

    [ContextMenu("HideLoaderFrame")]
    public void HideLoaderFrame()
    {
        if(loaderImageFrame == null)
        {
            loaderImageFrame = gameObject.GetComponent<Image>();
        }
        if (loaderImageFrame != null)
        {
            // Only the alpha goes to zero, so the image stays enabled and keeps its color.
            loaderImageFrame.color = new Color(loaderImageFrame.color.r, loaderImageFrame.color.g, loaderImageFrame.color.b, 0);
        }
    }
    private void CopyRectTransformValues(ref RectTransform targetRectTransform, ref RectTransform sourceRectTransform)
    {
        // Assigning parent keeps the item's world position, which the local resets at the end
        // override.
        targetRectTransform.parent = sourceRectTransform;
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sourceRectTransform.rect.height);
        targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
        targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
        targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
        targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
        targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
        targetRectTransform.pivot = sourceRectTransform.pivot;
        // After size, anchors, offsets and pivot are copied, these lines center the item on the
        // parent's pivot, with no rotation and unit scale.
        targetRectTransform.localPosition = Vector3.zero;
        targetRectTransform.localRotation = Quaternion.identity;
        targetRectTransform.localScale = Vector3.one;
    }
}
