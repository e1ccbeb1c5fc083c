/*
 * A selectable button with a red-dot badge and a selected overlay. Reset finds both by child name.
 * SetChoosed switches between selected (overlay on, dot image disabled) and unselected.
 * SetResPoint and SetLight turn the dot's GameObject on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour {

    public Button _button;
    public Image redPoint;
    public GameObject selectedObj;
    public bool choosed;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It needs children
    /// named "RedPoint" and "SelectedImage".
    /// </summary>
    public void Reset()
    {
        _button = GetComponent<Button>();
        redPoint = transform.FindChild("RedPoint").GetComponent<Image>();
        selectedObj = transform.FindChild("SelectedImage").gameObject;
    }

    [ContextMenu("SetChoosed")]
    public void SetChoosed(bool setChoosed = true)
    {
        selectedObj.SetActive(setChoosed);
        // This toggles the Image component, while SetResPoint and SetLight toggle its GameObject.
        // The dot shows only when both are on.
        redPoint.enabled = !setChoosed;
        choosed = setChoosed;
    }

    public void SetResPoint(bool setEnable)
    {
        if (redPoint)
            redPoint.gameObject.SetActive(setEnable);
    }

    public void SetLight(bool isLight = true)
    {
        if (isLight)
        {
            // Calls SetActive only when the state actually changes. Unlike SetResPoint, it does
            // not check redPoint for null.
            if (!redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
        else
        {
            if (redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
    }
    public void VirtualFirstButtonClick()
    {
        TopBarW._instance.OnFirstPuechaseClick();
    }
}
