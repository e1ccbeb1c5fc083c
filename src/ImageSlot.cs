/*
 * Shows a current value against a target on a 0–max scale through a text label, fill images, pole
 * markers placed between two local positions, a color blend, and a warning image. The warning is
 * shown while the fill fraction lies inside warningFillValue. Init sets the max and target and
 * resets the current value to zero. FreshInfo updates the current value and redraws. Update only
 * re-evaluates the warning each frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class ImageSlot : MonoBehaviour
{
    public string head;
    public string middle = "/";
    public string trail = "t";
    public string strFormat = "f0";
    public bool integeter;
    public bool onlyShowTotal;
    public Text text;
    public float maxSlot;
    public float targetSlot;
    public float currentSlot;
    public Image currentImage;
    public Image targetImage;
    public Image colorChangeImage;
    public Color normalColor;
    public Color warningColor;
    public float currentPercent;
    public Image targetPoleImage;
    public Image currentPoleImage;
    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;
    public Image warningImage;
    public Vector2 warningFillValue;
    // Update is called once per frame
    void Update()
    {
        // Both bounds are inclusive; warningFillValue (0.8, 1) shows the warning from 80% up to
        // full.
        if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y)
        {
            ToggleWarning(true);
        }
        else
        {
            ToggleWarning(false);
        }
    }

    void ToggleWarning(bool warnFlag)
    {
        if (warningImage == null)
        {
            return;
        }

        if (warnFlag)
        {

            // The scale is written only when it differs; the warning is hidden by zero scale, not
            // by deactivation.
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }

        }
        else
        {

            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }
        }

    }

    public void Init(float max, float target)
    {
        currentSlot = 0;
        FreshInfo(0);
        maxSlot = max;
        targetSlot = target;
        if (targetImage != null)
        {
            // The target fraction is not clamped: a target of 30 with a max of 40 gives a fill of
            // 0.75.
            targetImage.fillAmount = targetSlot / maxSlot;
        }

        if (targetPoleImage != null)
        {
            targetPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
        }
    }

    public void FreshInfo(float currentValue)
    {
        currentSlot = currentValue;
        // Clamping makes a value above max show as full (50 of 40 gives 1), while currentSlot
        // keeps the raw value for the text.
        currentPercent = Mathf.Clamp01(currentSlot / maxSlot);
        SetPercentSlot();
    }
    [ContextMenu("SetPercentSlot")]
    void SetPercentSlot()
    {
        if (text != null)
        {
            if (onlyShowTotal)
            {

                // The cast truncates toward zero before formatting, so 7.9 shows as 7.
                if (integeter)
                {
                    text.text = ((int)targetSlot).ToString(strFormat) + trail;
                }
                else
                {
                    text.text = targetSlot.ToString(strFormat) + trail;
                }
            }
            else
            {

                if (integeter)
                {
                    // With head "", current 12, target 40, middle "/", trail "t" and format "f0",
                    // this gives "12/40t".
                    text.text = head + ((int)currentSlot).ToString(strFormat) + middle + ((int)targetSlot).ToString(strFormat) + trail;
                }
                else
                {
                    text.text = head + currentSlot.ToString(strFormat) + middle + targetSlot.ToString(strFormat) + trail;
                }

            }



        }
        if (currentImage != null)
        {
            currentImage.fillAmount = currentPercent;
        }
        if (currentPoleImage != null)
        {
            // The current pole uses the same start and end points as the target pole, so both
            // markers share one track.
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }

        if (colorChangeImage != null)
        {
            // The color blends from normalColor at 0 to warningColor at full.
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }
    }
}
