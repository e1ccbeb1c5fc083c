/*
 * Shows a house interstitial ad half a second after start. It does so when the previous scene is
 * in loadAdSceneNames, or when it was "LevelSelect" and Loading.loadName is "ingame".
 */
using UnityEngine;

public class LoadAD : MonoBehaviour {
    public string[] loadAdSceneNames;
    void Start()
    {
        Invoke("LoadAd",0.5f);
    }

    private void LoadAd()
    {
        for (int i = 0; i < loadAdSceneNames.Length; i++)
        {
            if (ChangeScene.lastSceneName == loadAdSceneNames[i])
            {
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                // Returning here keeps the second check from showing another ad.
                return;
            }
        }


        if (ChangeScene.lastSceneName == "LevelSelect" && Loading.loadName == "ingame")
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }


    }
}
