/*
 * Switches a touch axis button between +1 and -1 and shades the two direction images so the active
 * one is white and the other grey. Start selects +1.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DirCtrl : MonoBehaviour {
   public AxisTouchButton button;
    public Image dButton;
    public Image rButton;
    public Toggle toggle;
	// Use this for initialization
	void Start () {
        OnUp();
	}
    public void OnUp()
    {
        dButton.color = Color.white;
        rButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
        button.axisValue = 1;
    }

    public void OnDown()
    {
        button.axisValue = -1;
        rButton.color = Color.white;
        dButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    /// <summary>
    /// Toggle-driven alternative: on maps to +1 and off to -1, without touching the image colours.
    /// </summary>
    public void OnToggleDown() {
        if (toggle.isOn)
        {
            button.axisValue = 1;
        }
        else
        {
            button.axisValue = -1;
        }
    }
}
