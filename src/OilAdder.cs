/*
 * Keeps the player's oil level in Main's user data and its timers, as one scene-persistent
 * instance created on the first GetSington call. Start derives seconds per oil unit and seeds
 * PlayerPrefs timestamps on first run; Update credits refilled units from the saved due time,
 * publishes the countdown, and ends the paid 24-hour period once its expiry passes. A
 * self-restarting coroutine drains oil while decreaseOil is set, and an empty tank posts
 * "OnBuyOil" once until OilAddCanvas re-arms that latch.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using DarkTonic.MasterAudio;


public class OilAdder : SDKComponent
{
    /// <summary>
    /// Missing units times the per-unit period, plus the seconds left on the running countdown
    /// while refilling.
    /// </summary>
    public float remainAddoilTime;

    /// <summary>
    /// Unix-epoch seconds when the next oil unit is due, mirrored in PlayerPrefs under
    /// lastRemainTime_Oil as a string.
    /// </summary>
    private double lastLifeTime;

    /// <summary>
    /// Seconds per oil unit, oilAddTime / MaxOil; for example 3000 and 100 give 30.
    /// </summary>
    private float oneLifeWaitTime;

    public float RemainTime_24Hour;

    private double futureTime_24Hour;

    public string lastRemainTime_Oil = "lastRemainTime_Oil";

    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";

    public string futureTime_24Hour_Oil="futureTime_24Hour_Oil";

    private float WaitTime_24Hour = 86400000f;

    private static OilAdder sington;

    public bool waitToAddOne = true;

    public bool decreaseOil = false;

    /// <summary>
    /// One-shot latch: cleared when the empty tank schedules the notification, set again by
    /// OilAddCanvas.OnClose.
    /// </summary>
    public bool postOnBuyOil = true;

    public bool showADsFlag = true;

    private float waitTimeToCheckDecreaseOil = 0.1f;

    public float DecreaseOilPerSecond = 20;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject obj = new GameObject();
            obj.name = "OilAdderSington";
            GameObject.DontDestroyOnLoad(obj);
            OilAdder.sington = obj.AddComponent<OilAdder>();
        }
        return OilAdder.sington;
    }

    void Start()
    {
        this.oneLifeWaitTime = Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil;
        
        if (PlayerPrefs.GetInt("fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            // Timestamps are stored as strings holding doubles; the first unit comes due one
            // period from now.
            PlayerPrefs.SetString(lastRemainTime_Oil, ((System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds + this.oneLifeWaitTime).ToString());
            
            PlayerPrefs.SetString(futureTime_24Hour_Oil, ((System.DateTime.Now.DayOfYear * 86400) + System.DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString());
            PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
        }
        lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));

        StartCoroutine(DecreaseOil());
        showADsFlag = true;
    }

	void Update ()
    {
        if (CanUpdateOil())
        {
            // Seconds until the next unit is due; negative once it is overdue.
            float nowTimeNumber = (float)(this.lastLifeTime - ((System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds));
            // Overdue by more than a period: with a 30 s period and -95, 95/30 gives 3, plus 1
            // makes 4 units, and the due time moves 120 s ahead, to 25 s from now.
            if (nowTimeNumber < -oneLifeWaitTime)
            {
                int addOilNumber = (int)Mathf.Abs(nowTimeNumber / oneLifeWaitTime) + 1;
                // AddPlayerLife checks CanAddOil itself, so the due time advances even in frames
                // where it adds nothing.
                this.AddPlayerLife(addOilNumber);
                PlayerPrefs.SetString(lastRemainTime_Oil, (this.lastLifeTime + addOilNumber * this.oneLifeWaitTime).ToString());
                this.lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
            else
            {
                // Within one period overdue: one unit is credited and the countdown restarts from
                // now.
                if (nowTimeNumber <= 0)
                {
                    this.AddPlayerLife(1);
                    PlayerPrefs.SetString(lastRemainTime_Oil, ((System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds + this.oneLifeWaitTime).ToString());
                    this.lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
                }

                // Uses the countdown measured before any reset this frame; 3 missing units, a 30 s
                // period and 12 s left give 102.
                this.remainAddoilTime = (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * this.oneLifeWaitTime + nowTimeNumber;
            }
        }
        else
        {
            // Refill blocked by a full tank or free mode in the ingame scene: no countdown part,
            // and a lapsed due time keeps moving one period ahead so no backlog is credited later.
            this.remainAddoilTime = (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * this.oneLifeWaitTime;
            
            float nowTimeNumber = (float)(this.lastLifeTime - ((System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds));
            if (nowTimeNumber <= 0)
            {
                PlayerPrefs.SetString(lastRemainTime_Oil, ((System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds + this.oneLifeWaitTime).ToString());
                this.lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
        }
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1)
        {
            // Uses the same day-of-year clock that BuySucceeded writes; at zero or below the paid
            // period ends.
            float nowDayTimerNubmer = (float)(double.Parse(PlayerPrefs.GetString(futureTime_24Hour_Oil)) - ((System.DateTime.Now.DayOfYear * 86400) + System.DateTime.Now.TimeOfDay.TotalSeconds));
            this.RemainTime_24Hour = nowDayTimerNubmer;
            if (nowDayTimerNubmer <= 0)
            {
                PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
            }
        }
	}

    public float OilPesent()
    {
        float percent;
        // gameOil already reads as a percentage when MaxOil is 100.
        if(Main.Sington().GetUserData().MaxOil == 100)
        {
            percent = Main.Sington().GetUserData().gameOil;
        }
        else
        {
            percent = 100 * (Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil);
        }
        return percent;
    }

    public bool OilIsFull()
    {
        if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CanAddOil()
    {
        // Oil may be added anywhere during the paid period, otherwise only outside the ingame
        // scene.
        if (PlayerPrefs.GetInt(GetSington().realMoneyBuy_Oil) == 1)
        {
            return true;
        }
        else
        {
            if (Application.loadedLevelName == "ingame")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public bool CanUpdateOil()
    {
        // Free mode in the ingame scene stops refilling; otherwise it runs whenever the tank is
        // below max.
        if (Application.loadedLevelName == "ingame")
        {
            if (ModeInfo.GetSington().IsInFreeMode())
            {
                return false;
            }
        }
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AddPlayerLife(float i)
    {
        if (CanAddOil())
        {
            if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
            {
                // Capped at MaxOil: 98 plus 5 with max 100 gives 100; a tank already at max is
                // untouched.
                if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
                {
                    Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().gameOil + i;
                }
                else
                {
                    Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
                }
            }
        }
    }

    /// <summary>
    /// Same capped add as AddPlayerLife but without the CanAddOil gate, used for ad and purchase
    /// rewards.
    /// </summary>
    public void WatchADsdPlayerLife(float i)
    {
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().gameOil + i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }
        }
    }

    public void DecreasePLayerLife(float i)
    {
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 0)
        {
            if (Main.Sington().GetUserData().gameOil > 0)
            {
                // Subtracts without clamping, so 0.02 becomes -0.013; the next call sets it to 0.
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().gameOil - i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = 0;
                // Runs once per empty tank: an interstitial if allowed, then OnBuyOil after 0.1 s,
                // which also clears decreaseOil.
                if (this.postOnBuyOil == true)
                {
                    this.postOnBuyOil = false;
                    if (this.showADsFlag)
                    {
                        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                        this.showADsFlag = false;
                    }
                    this.Invoke("DelayPost", 0.1f);
                }
            }
        }
    }

    public void DelayPost()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
        this.decreaseOil = false;
    }

    IEnumerator DecreaseOil()
    {
        // Each tick starts a fresh coroutine; 0.033 per 0.1 s is about 0.33 per second, so 100 oil
        // lasts roughly 300 s of held input.
        yield return new WaitForSeconds(this.waitTimeToCheckDecreaseOil);
        {
            if (this.decreaseOil == true)
            {
                this.DecreasePLayerLife(0.033f);
            }
            StartCoroutine(DecreaseOil());
        }
    }
    public void SetTime(Text text, float time)
    {
        // Under an hour prints mm:ss, so 125 gives 02:05; otherwise hh:mm:ss from TimeSpan, whose
        // Hours part runs 0 to 23.
        if (time < 3600)
        {
            int minute = (int)(time / 60);
            int second = (int)(time - (minute * 60));
            text.text = minute.ToString("00") + ":" + second.ToString("00");
        }
        else
        {
            var remainTime = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
        }
    }

}
