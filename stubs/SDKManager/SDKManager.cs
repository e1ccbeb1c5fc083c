// Stand-in for the ad and billing SDK's manager: an ad service is not rebuilt; interstitials only log.
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;

    public static SDKManager Instance()
    {
        if (instance == null) instance = new SDKManager();
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type) { Debug.Log("SDK: interstitial " + type); }
}
