/*
 * One shared popup that offers to unlock something by buying or by watching an ad. The static
 * AddInfo stores the message, the button text, a target GameObject and two method names on the
 * cached instance. OnBuy and OnRewardAdCompleted call those methods on the target by name with
 * SendMessage, then hide the panel through the UITween keyed "WatchAdToUnlockItem". Update swaps
 * the button sprite to match ad readiness.
 */
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;

public class WatchAdToUnlockItem : SDKComponent
{

    /// <summary>
    /// Cached only by AddInfo; until then, CloseInfo does nothing.
    /// </summary>
    static WatchAdToUnlockItem sington;
    public Text info;
    public Transform body;

    public GameObject messTarget;

    public string buyFunction;
    public string watchadFunction;

    public Text itembuyText;
    public Image buttonimage;
    public Sprite noad;
    public Sprite havead;

    public void OnBuy()
    {
        // SendMessage calls the named method on every component of messTarget.
        messTarget.SendMessage(buyFunction);
        Close();
    }
    private void Update()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            buttonimage.sprite = havead;
        }
        else
        {
            buttonimage.sprite = noad;
        }
    }

    public void OnWatchAd()
    {
        // An empty watchadFunction makes the watch-ad button do nothing.
        if (watchadFunction != string.Empty)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                SDKManager.Instance().WatchRewardAd(this);
            }
            else 
            {
                InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true, string.Empty);
            }
        }
    }

    public override void OnRewardAdCompleted()
    {
        messTarget.SendMessage(watchadFunction);
        Close();
    }

    public void Close()
    {
        UITween.HideTween("WatchAdToUnlockItem");
        
    }
    public static void CloseInfo()
    {
        if (sington != null)
        {
            UITween.HideTween("WatchAdToUnlockItem");
        }
    }
    public static void AddInfo(GameObject target, string info, string itemtext = "", string buyFunction = "",string watchadFunction="")
    {

        if (sington != null)
        {
            UITween.ShowTween("WatchAdToUnlockItem");
            // The panel's scale is reset to 1 and it is centred through its anchored position
            // before its fields are filled.
            sington.transform.localScale = Vector3.one;
            sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            sington.info.text = info;
            sington.itembuyText.text = itemtext;
            sington.messTarget = target;
            sington.buyFunction = buyFunction;
            sington.watchadFunction = watchadFunction;
        }
        else
        {
            // FindObjectOfType returns only active objects, so the panel must be active in the
            // scene the first time this runs.
            sington = FindObjectOfType<WatchAdToUnlockItem>().GetComponent<WatchAdToUnlockItem>();
            sington.transform.localScale = Vector3.one;
            sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            sington.info.text = info;
            sington.itembuyText.text = itemtext;
            sington.messTarget = target;
            sington.buyFunction = buyFunction;
            sington.watchadFunction = watchadFunction;
        }
    }
}
