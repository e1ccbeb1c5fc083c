/*
 * Replaces a Scrollbar's own handle with a visible clone that this component positions itself,
 * plus an invisible clone that is wider across the bar's axis. Start hides the original handle's
 * Image and builds both clones. Each Update then either places the visible clone from
 * scrollbar.value or, while a pointer holds it, derives scrollbar.value back from the clone's
 * position. Pointer and drag events move the clone to the pointer and clamp it to the bar, and the
 * drag flag they set decides which direction Update syncs. Both conversions use
 * scrollBarRect.sizeDelta as the bar length and measure offsets from the bar's center.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class ScrollbarAdjust : MonoBehaviour, IPointerDownHandler,IPointerUpHandler, IDragHandler,IEndDragHandler
{
    /// <summary>
    /// 要适配的滑动条
    /// </summary>
    public Scrollbar scrollbar;
    /// <summary>
    /// 滚动控件
    /// </summary>
    public ScrollRect scrollRect;
    /// <summary>
    /// 滑动条区域
    /// </summary>
    public RectTransform scrollBarRect;
    /// <summary>
    /// 滑块控件
    /// </summary>
    public RectTransform handle;
    /// <summary>
    /// 滑块克隆体
    /// </summary>
    public RectTransform targetCloneHandle;
    /// <summary>
    /// 目标锚点
    /// </summary>
    public Vector2 targetAnchorPosition;

    /// <summary>
    /// Invisible clone of the handle, created on first use and sized by SetExpandArea to the bar's
    /// length, with its cross size multiplied by expandScrollBarAreaValue.
    /// </summary>
    public RectTransform expandArea;

    /// <summary>
    /// True between OnPointerDown and OnPointerUp; while set, Update writes scrollbar.value from
    /// the clone instead of moving the clone.
    /// </summary>
    public bool drag;
    /// <summary>
    /// 扩大滑块区域的值
    /// </summary>
    public float expandScrollBarAreaValue = 1;
    /// <summary>
    /// Unity calls this in the editor when the component is added or reset; it fills the fields
    /// only when a Scrollbar is on the same GameObject.
    /// </summary>
    public void Reset()
    {
        scrollbar = this.gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            handle = scrollbar.handleRect;
            scrollBarRect = scrollbar.GetComponent<RectTransform>();
        }
    }
    private void Awake()
    {}
    void Start()
    {
        CloneHandle();
    }
    [ContextMenu("CloneHandle")]
    void CloneHandle()
    {
        // Without a handle nothing is hidden or cloned, and unless targetCloneHandle was assigned
        // elsewhere, the first Update then disables the component.
        if (handle != null)
        {
            // The original handle keeps its transform but no longer draws; the clone made in
            // SetAnchor is what is shown instead.
            handle.gameObject.GetComponent<Image>().enabled = false;
            SetExpandArea();
            SetAnchor();
        }
    }
    void SetExpandArea()
    {
        if (expandArea == null)
        {
            // Cloning the handle copies its Image; alpha 0 keeps the clone invisible while its
            // Image stays enabled.
            expandArea = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            expandArea.GetComponent<Image>().enabled = true;
            expandArea.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            expandArea.SetParent(handle.parent.transform, false);
            expandArea.name = "ExpandScrollArea";
        }
        // Center anchors and pivot make anchoredPosition zero sit at the middle of the handle's
        // parent.
        expandArea.anchorMin = Vector2.one * 0.5f;
        expandArea.anchorMax = Vector2.one * 0.5f;
        expandArea.pivot = Vector2.one * 0.5f;
        expandArea.anchoredPosition = Vector3.zero;
        expandArea.rotation = Quaternion.identity;
        expandArea.localScale = Vector3.one;
        // The area keeps the bar's length along the scroll axis and scales only the cross size.
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction== Scrollbar.Direction.RightToLeft)
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x, scrollBarRect.sizeDelta.y * expandScrollBarAreaValue);
        }
        else
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x * expandScrollBarAreaValue, scrollBarRect.sizeDelta.y);
        }
    }

    [ContextMenu("SetAnchor")]
    void SetAnchor()
    {
        if (targetCloneHandle == null)
        {
            targetCloneHandle = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            targetCloneHandle.GetComponent<Image>().enabled = true;
            targetCloneHandle.SetParent(handle.parent.transform, false);
            // Making the clone the scrollbar's targetGraphic moves the Scrollbar's color
            // transitions onto it.
            scrollbar.targetGraphic = targetCloneHandle.GetComponent<Image>();
        }
        targetCloneHandle.anchorMin = Vector2.one * 0.5f;
        targetCloneHandle.anchorMax = Vector2.one * 0.5f;
        targetCloneHandle.pivot = Vector2.one * 0.5f;
        targetCloneHandle.rotation = Quaternion.identity;
        targetCloneHandle.localScale = Vector3.one;
        targetCloneHandle.sizeDelta = scrollBarRect.sizeDelta;
        // Along the scroll axis the clone is the bar length times scrollbar.size, e.g. 200 × 0.2 =
        // 40 wide on a horizontal bar; this runs every frame through AdjustRect and
        // AdjustScrollValue, so changes in size are followed.
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight|| scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x * scrollbar.size, scrollBarRect.sizeDelta.y);
        }
        else
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x, scrollBarRect.sizeDelta.y * scrollbar.size);
        }
    }
    void Update()
    {
        if (!drag)
            AdjustRect();
        else
            AdjustScrollValue();
    }

    /// <summary>
    /// Inverse of AdjustRect: reads the clone's anchored position along the axis and turns it into
    /// a value with OffsetValue.
    /// </summary>
    void AdjustScrollValue()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.y, scrollBarRect.sizeDelta.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                // Top-to-bottom and right-to-left bars negate the offset, because on those bars
                // value 1 lies at the negative end.
                scrollbar.value = OffsetValue(-targetAnchorPosition.y, scrollBarRect.sizeDelta.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.x, scrollBarRect.sizeDelta.x);
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.x, scrollBarRect.sizeDelta.x);
            }
        }
        else
        {
            // Missing references switch the component off, which stops Update until it is enabled
            // again.
            enabled = false;
        }
    }

    [ContextMenu("AdjustRect")]
    void AdjustRect()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                // For example, with a bar 200 high, size 0.2 and value 1, OffsetPercent gives 0.4,
                // so the clone sits 80 above center, which is its upper limit.
                targetAnchorPosition.y = OffsetPercent() * scrollBarRect.sizeDelta.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                targetAnchorPosition.y = -OffsetPercent() * scrollBarRect.sizeDelta.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                targetAnchorPosition.x = OffsetPercent() * scrollBarRect.sizeDelta.x;
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                targetAnchorPosition.x = -OffsetPercent() * scrollBarRect.sizeDelta.x;
            }
            targetCloneHandle.anchoredPosition = targetAnchorPosition;
        }
        else
        {
            enabled = false;
        }
    }

    /// <summary>
    /// 百分比偏移值
    /// </summary>
    public float OffsetPercent()
    {
        float value = 0;
        // Maps value 0..1 to -(1-size)/2..(1-size)/2 of the bar length; value 0.5 gives 0, the
        // center.
        value = (scrollbar.value - 0.5f) * (1 - scrollbar.size);
        return value;
    }
    
    /// <summary>
    /// 偏移值
    /// </summary>
    /// <param name="offset"> 偏移  </param>
    /// <param name="length">  偏移对应长度 </param>
    public float OffsetValue(float offset,float length)
    {
        float value = 0;
        if (scrollbar.size >= 1)
        {
            // The handle fills the bar, so there is nothing to scroll: the value stays.
            return scrollbar.value;
        }
        // Inverts OffsetPercent: with length 200 and size 0.2, offset 80 gives (80/200)/0.8 + 0.5
        // = 1.
        value =( offset / length)/(1- scrollbar.size)+0.5f;
        return value;
    }
    /// <summary>
    ///最大偏移值
    /// </summary>
    public float MaxOffsetValue()
    {
        float value = 0;
        // Half the free travel: size 0.2 lets the clone's center sit at most 0.4 bar lengths from
        // the middle.
        value = (1-scrollbar.size)*0.5f;
        return value;
    }

    public void UpDateScrollRect()
    {
           
    }
  
    /// <summary>
    /// 拖拽时，只修改锚点位置
    /// </summary>
    public  void OnPointerUp(PointerEventData eventData)
    {
      
        // The clone follows the pointer's final position, but once drag is false the next Update
        // repositions it from scrollbar.value.
        targetCloneHandle.transform.position = eventData.position;
        drag = false;
        ClampHandle();
      
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        drag = true;
        // Setting drag before moving makes the following Updates read the value from the clone.
        targetCloneHandle.transform.position = eventData.position;
        ClampHandle();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        targetCloneHandle.transform.position = eventData.position;
        ClampHandle();
    }

    public void OnDrag(PointerEventData eventData)
    {
        targetCloneHandle.transform.position = eventData.position;
        ClampHandle();
    }
    [ContextMenu("ClampHandle")]
    public void ClampHandle()
    {
        // Keeps the clone on the bar's center line and within ±length × MaxOffsetValue, which
        // keeps OffsetValue's result between 0 and 1.
        targetAnchorPosition = targetCloneHandle.anchoredPosition;
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            targetAnchorPosition.x = Mathf.Clamp(targetAnchorPosition.x, -scrollBarRect.sizeDelta.x * MaxOffsetValue(), scrollBarRect.sizeDelta.x * MaxOffsetValue());
            targetAnchorPosition.y = 0;
        }
        else
        {
            targetAnchorPosition.x = 0;
            targetAnchorPosition.y = Mathf.Clamp(targetAnchorPosition.y, -scrollBarRect.sizeDelta.y * MaxOffsetValue(), scrollBarRect.sizeDelta.y * MaxOffsetValue());
        }
        targetCloneHandle.anchoredPosition = targetAnchorPosition;
    }
}
