using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game controls and panels: the driving controls, the loader's crank and shovel sliders, the
/// win and fail panels, and the money this level pays.
/// </summary>
public class InGameUICtrl : MonoBehaviour
{
    public GameObject controlRoots;
    public Slider crankSlider;
    public Slider shovelSlider;
    public GameObject winPanel;
    public GameObject failPanel;
    public int nowGameGetMoney;
    public int nowGameGetMoney2;
    /// <summary>
    /// True while the shovel slider is shown instead of the crank slider.
    /// </summary>
    public bool currentSliderControlState;

    public void ChangeToCrank()
    {
        ToggleLoaderSliderControl(false);
    }

    public void ChangeToHide()
    {
        currentSliderControlState = false;
        crankSlider.gameObject.SetActive(false);
        shovelSlider.gameObject.SetActive(false);
    }

    public void ToggleLoaderSliderControl(bool state)
    {
        currentSliderControlState = state;
        crankSlider.gameObject.SetActive(!state);
        shovelSlider.gameObject.SetActive(state);
    }
}
