// Stand-in for the publisher's ad and billing SDK, which is not rebuilt. Rewarded ads are ready and
// finish at once: the component's OnRewardAdCompleted is called (rewardAdReady = false gives the "no
// ad" branch). Billing answers unpaid: BillItem never calls BuySucceeded. Interstitials, the rate page
// and the store's reports only log.
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;

    /// <summary>Whether a rewarded ad can be shown.</summary>
    public bool rewardAdReady = true;
    /// <summary>Whether interstitials are shown; CloseAdMobeInterstitialAllTheTime turns them off.</summary>
    public bool isAdmobInterstitialOpen = true;

    static SDKManager() { Engine.AddResetter(() => instance = null); }

    public static SDKManager Instance()
    {
        if (instance == null) instance = new SDKManager();
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen) Debug.Log("SDK: interstitial " + type);
    }

    public void CloseAdMobeInterstitialAllTheTime() { isAdmobInterstitialOpen = false; }

    public bool IsRewardAdReady() { return rewardAdReady; }

    public void WatchRewardAd(SDKComponent target)
    {
        Debug.Log("SDK: rewarded ad " + (rewardAdReady ? "watched" : "not ready"));
        if (rewardAdReady) target.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent target, string key) { Debug.Log("SDK: bill " + key + ": unpaid"); }

    public void ShowGameRatePage() { Debug.Log("SDK: rate page"); }
    public void OnBuy() { Debug.Log("SDK: purchase reported"); }
    public void onTransactionsRestoredEvent(bool success) { Debug.Log("SDK: transactions restored " + success); }
}
