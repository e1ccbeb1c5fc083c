using UnityEngine;

/// <summary>
/// The garage's top bar. Its first-purchase button opens the special offer panel.
/// </summary>
public class TopBarW : MonoBehaviour
{
    public static TopBarW _instance;

    void Awake()
    {
        _instance = this;
    }

    public void OnFirstPuechaseClick()
    {
        UITween.ShowTween("SpecialPanel");
    }
}
