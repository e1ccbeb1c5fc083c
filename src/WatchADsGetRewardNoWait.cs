/*
 * Shows either a watch-ad button or a no-ad button depending on reward-ad readiness. Readiness is
 * polled each frame only while no ad is known to be ready. A click asks SDKManager to play the ad.
 * On completion, the OnReward event fires, the no-ad button is shown again, and a 0.5s cooldown
 * ignores repeated completion calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class WatchADsGetRewardNoWait : SDKComponent
{
    public WatchAdEvent OnReward = new WatchAdEvent();
    [Serializable]
    public class WatchAdEvent : UnityEvent
    { }

    public string keyWord = string.Empty;

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;


    bool nowAdState;
    float keepTime;
    // Use this for initialization
    void Start()
    {
        // Both buttons get the effect component; on the no-ad button, animation is turned off.
        watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
        noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;

        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }


    void Update()
    {
        // Once an ad is ready, polling stops until a completion sets nowAdState back to false.
        if (!nowAdState)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                nowAdState = true;
                watchAdButton.gameObject.SetActive(true);
                noAdButton.gameObject.SetActive(false);
            }
            else 
            {
                watchAdButton.gameObject.SetActive(false);
                noAdButton.gameObject.SetActive(true);
            }
        }
        if(keepTime > 0)
        {
            // Scaled deltaTime does not advance while the time scale is 0, so the cooldown pauses
            // with the game.
            keepTime -= Time.deltaTime;
        }
    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        // A completion within 0.5s of the previous one is dropped, so OnReward fires once per ad.
        if(keepTime > 0)
        {
            return;
        }
        keepTime = 0.5f;
        nowAdState = false;

        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);

        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
