/*
 * Runs a shop reward ad that grants coinCount coins, followed by a cooldown. It shows one of three
 * tweened panels, WatchAd, NoAdToWatch or Wait, chosen from ad readiness and the persisted
 * cooldown. Player prefs carry the state between sessions: CanWatch defaults to 1 and drops to 0
 * during a cooldown, CanWatchTimes counts completed ads, and LastReTime stores the cooldown end in
 * seconds since 1970. Update switches the panel when an ad becomes ready, and while waiting it
 * counts down in minutes until that stamp passes.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
public class ShopWacthAd : SDKComponent
{
    public bool nowAdState = false;
    public bool wait = false;
    public double lastTime;
    public Text text;
    public int coinCount = 1000;
    void Start()
    {
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        if (PlayerPrefs.GetInt("CanWatch", 1) == 1)
        {
            if (nowAdState == true)
            {
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
            else
            {
                UITween.SetTweenHide("WatchAd");
                UITween.SetTweenTarget("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }
        else
        {
            // LastReTime is read only in this branch, and CanWatch becomes 0 only after a
            // completed ad has written the stamp.
            lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
            wait = true;
            UITween.SetTweenHide("WatchAd");
            UITween.SetTweenHide("NoAdToWatch");
            UITween.SetTweenTarget("Wait");
        }
    }

    void Update()
    {
        // Only the change from not ready to ready is handled here; while waiting, the panel stays
        // on Wait.
        if (nowAdState == false && SDKManager.Instance().IsRewardAdReady() == true)
        {
            nowAdState = true;

            if (wait == false)
            {
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }

        if (wait == true)
        {
            // Seconds left, measured on the same seconds-since-1970 scale used when the stamp was
            // written.
            float count = (float)(lastTime - (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
            
            
            // The value is rounded up, so 61 seconds left shows 2 and 30 seconds shows 1. At zero
            // or below, the check that follows ends the wait.
            int minu = (int)(Mathf.Ceil(count / 60.0f));
            
            text.text = "" + minu;
            if (count <= 0)
            {

                wait = false;
                PlayerPrefs.SetInt("CanWatch", 1);

                if (nowAdState == true)
                {
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
                else
                {
                    UITween.SetTweenHide("WatchAd");
                    UITween.SetTweenTarget("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }
        }
    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        GoogleAnalyticsV4.instance.LogEvent("Watch Free Coin Ad", "Coin Count :" + this.coinCount.ToString() + " --> Time : " + Time.time, "money", 0);

        Debug.Log(gameObject.name + "OnRewardAdCompleted -> Add Coin Count :" + this.coinCount);

        ChangeCoin(this.coinCount);
        // The cooldown ends 600 seconds, ten minutes, from now, on the same seconds-since-1970
        // scale that Update subtracts from.
        PlayerPrefs.SetString("LastReTime", ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + 10 * 60).ToString());
        
        PlayerPrefs.SetInt("CanWatchTimes", PlayerPrefs.GetInt("CanWatchTimes", 0) + 1);
        // The third completed ad starts a real wait: CanWatch goes to 0 and the count resets.
        // Before that, wait stays false, so the Wait panel shown below lasts only until Update
        // sees the next ad ready.
        if (PlayerPrefs.GetInt("CanWatchTimes", 0) >= 3)
        {
            PlayerPrefs.SetInt("CanWatch", 0);
            PlayerPrefs.SetInt("CanWatchTimes", 0);
            wait = true;
        }
        else
        {
            wait = false;
        }
        nowAdState = false;
        // The deadline is reloaded from the stored string, so the in-memory value matches what a
        // later session will parse.
        lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
        UITween.SetTweenHide("WatchAd");
        UITween.SetTweenHide("NoAdToWatch");
        UITween.SetTweenTarget("Wait");
    }

    public void ChangeCoin(int count)
    {

        // Adds straight to the user's money; a negative count subtracts.
        Main.Sington().GetUserData().money += count;


    }

}
