/*
 * Tip overlay hooked to a ThreeStateButton's click; the first click marks that button chosen,
 * calls TopBarW.OnFirstPuechaseClick, unhooks itself and destroys the tip.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class GarageTip : MonoBehaviour
{
    public ThreeStateButton targetButton;

    void Start()
    {
        targetButton._button.onClick.AddListener(this.OnClick);
    }

    public void OnClick()
    {
        targetButton.SetChoosed(true);
        GameObject.FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
        targetButton._button.onClick.RemoveListener(this.OnClick);
        GameObject.Destroy(this.gameObject);
    }
}
