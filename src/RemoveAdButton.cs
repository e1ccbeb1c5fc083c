/*
 * Opens the shop panel when the interstitial flag is on, and greys the button when it is off.
 * Every release is logged to analytics either way.
 */
using UnityEngine;
using UnityEngine.UI;
using FingerGestures;
using eeGames.Widget;
using UnityEngine.EventSystems;

/// <summary>
/// 移除广告按钮
/// </summary>
public class RemoveAdButton : MonoBehaviour, IPointerUpHandler
{
    // Use this for initialization
    void Start()
    {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            // In the ingame scene the shop also plays the "Shopmove" tween; elsewhere it posts
            // "SetAllUnchoosed" instead.
            if (Application.loadedLevelName.Contains("ingame"))
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
                UITween.ShowTween("Shopmove");
            }
            else
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
                NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
            }
        }
        GoogleAnalyticsV4.instance.LogEvent(">>Scene:" + Application.loadedLevelName + ">>RemoveAds", Application.loadedLevelName, " Count:", 0);
    }
}
