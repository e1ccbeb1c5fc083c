/*
 * Displays a numeric string either through a plain Text or as a row of child image slots, each
 * filled with a glyph sprite from ImageNumberFontData. FillInfo places glyphs right- or
 * left-aligned, hides unused slots and leading zeros, then scales the object down when the visible
 * slots' summed LayoutElement minWidth exceeds limitWidth. GetItems must have run so that
 * elements, elementImages and layoutElements share one child order. SetText stores the string and
 * refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ImageNumberFont : MonoBehaviour
{
    public ImageNumberFontData fontData;
    [SerializeField]
    private string _text;
    public Text normalText;
    public bool trimHead = true;
    public bool fillinfoFromRight = true;
    public float limitWidth;
    public float CurrentWidth;
    public Vector3 targetScale;
    public GameObject[] elements;
    public LayoutElement[] layoutElements;
    public Image[] elementImages;
    public List<Sprite> elementImageTargetSprites = new List<Sprite>();

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        // With a plain Text assigned, every image slot is hidden and no sprites are looked up.
        if (normalText != null)
        {
            normalText.text = _text;
            for (int i = 0; i < elementImages.Length; i++)
            {
                elements[i].SetActive(false);
            }
            return;
        }
        // Characters without a glyph are dropped, so the sprite count can be smaller than
        // _text.Length.
        elementImageTargetSprites = fontData.GetSourceSprite(_text);

        for (int i = 0; i < elementImages.Length; i++)
        {
            elementImages[i].sprite = null;
            elements[i].SetActive(true);
        }

        if (fillinfoFromRight)
        {

            // Right alignment offsets by slot count minus glyph count; with 5 slots, "42" fills
            // slots 3 and 4, and the glyph count must not exceed the slot count.
            for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
            {
                elementImages[i + elementImages.Length - elementImageTargetSprites.Count].sprite = elementImageTargetSprites[i];
                elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();


            }
        }
        else
        {

            for (int i = 0; i < elementImageTargetSprites.Count; i++)
            {
                elementImages[i].sprite = elementImageTargetSprites[i];
                elementImages[i].SetNativeSize();


            }
        }





        // Slots left without a sprite are hidden, which also removes them from the width sum.
        for (int i = 0; i < elementImages.Length; i++)
        {
            if (elementImages[i].sprite == null)
            {
                elements[i].SetActive(false);
            }
        }

        if (trimHead)
        {
            // Leading zeros are hidden but the last character never is, so "007" shows "7" and "0"
            // stays visible; character positions map to slots only when every character produced a
            // glyph.
            int offset = fillinfoFromRight ? elementImages.Length - elementImageTargetSprites.Count : 0;
            for (int i = 0; i < _text.Length; i++)
            {
                if (_text[i] == '0' && i != _text.Length - 1)
                {
                    elements[i + offset].SetActive(false);

                }
                else
                {
                    break;
                }
            }
        }

        // A limitWidth of zero or less leaves the current scale untouched.
        if (limitWidth > 0)
        {
            GetWidth();
            if (CurrentWidth > limitWidth)
            {


                // With limitWidth 100 and a visible width of 125, the scale becomes 0.8 on every
                // axis.
                targetScale = Vector3.one * limitWidth / GetWidth();


            }
            else
            {
                targetScale = Vector3.one;
            }

            transform.localScale = targetScale;
        }

    }

    [ContextMenu("GetLayoutElement")]
    public void GetLayoutElement()
    {
        layoutElements = new LayoutElement[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            layoutElements[i] = elements[i].GetComponent<LayoutElement>();
        }

    }

    public float GetWidth()
    {

        CurrentWidth = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            // Only active slots count, so hidden zeros and empty slots add no width.
            if (elements[i].activeSelf)
            {
                CurrentWidth += layoutElements[i].minWidth;
            }


        }

        return CurrentWidth;


    }

    [ContextMenu("GetItems")]
    public void GetItems()
    {

        elements = new GameObject[transform.childCount];
        elementImages = new Image[transform.childCount];

        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = transform.GetChild(i).gameObject;
            // Renames children Element1, Element2 and so on; each child's first child must carry
            // the Image.
            elements[i].name = "Element" + (i + 1);

            elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();

        }

        GetLayoutElement();

    }

    public void SetText(string str)
    {
        _text = str;
        FillInfo();

    }
}
