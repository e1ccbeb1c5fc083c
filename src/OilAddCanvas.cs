/*
 * Oil refill dialog offering two ways to refill the shared OilAdder tank: a finished rewarded ad
 * adds watchAdAwardPesent oil, and a real-money purchase fills it to MaxOil and starts a 24-hour
 * period flagged in PlayerPrefs. CheckBuyState masks the options from that flag and the tank
 * level; it runs at Start and again on each "CheckBuyState" notification, while the countdown
 * labels refresh every frame. Both success paths set OilAdder's ad flag again and close through
 * OnClose, which re-arms the empty-tank notification before destroying the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class OilAddCanvas : SDKComponent
{
	public RewardWatchAdButton WatchReward;
    
    public GameObject watchADsMask;

    public GameObject buyButtonMask;

    public GameObject buyButton;

    public GameObject waitBuyButton;

    public Text remainTime_24Hour;
    
    public Text remainTime_OneLife;

    public Text watchAdAwardPesentText;
    
    public GameObject garageButton;

    public float watchAdAwardPesent = 50.00f;

    public string oilPrice = "$1.99";
    
    public string oilKey = "OilKey_2.99";

    public Text realMoneyText;

	void Start()
	{
		if(WatchReward!=null)
		{
			// The ad button calls back into this dialog: pressing it asks SDKManager to play the
			// ad, and a finished ad grants the reward.
			WatchReward.finishWatchAdAction = SuccessWatchADs;
			WatchReward.availableActionButton = OnClickWatchVideo;
		}
        CheckBuyState();
        
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        
        StartFreshData();
	}

    public void StartFreshData()
    {
        this.watchAdAwardPesentText.text = this.watchAdAwardPesent.ToString() + "%";

        this.realMoneyText.text = this.oilPrice.ToString();
    }

    public void CheckBuyState()
    {
        // While the paid period runs the wait button shows and the ad option is masked; with a
        // full tank both options are masked.
        if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1)
        {
            this.waitBuyButton.SetActive(true);
            this.watchADsMask.SetActive(true);
            this.buyButtonMask.SetActive(false);
        }
        else
        {
            if (OilAdder.GetSington().OilIsFull())
            {
                this.waitBuyButton.SetActive(false);
                this.watchADsMask.SetActive(true);
                this.buyButtonMask.SetActive(true);
            }
            else
            {
                this.waitBuyButton.SetActive(false);
                this.watchADsMask.SetActive(false);
                this.buyButtonMask.SetActive(false);
            }
        }
    
        if(Application.loadedLevelName == "ingame")
        {
            this.garageButton.SetActive(true);
        }
        else
        {
            this.garageButton.SetActive(false);
        }
    }

    public void Update()
    {
        FreshTime();
    }

    public void FreshTime()
    {
        if (!OilAdder.GetSington().OilIsFull())
        {
            // remainAddoilTime is OilAdder's computed refill figure; a full tank shows 00:00
            // instead.
            OilAdder.GetSington().SetTime(this.remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else
        {
            OilAdder.GetSington().SetTime(this.remainTime_OneLife, 0);
        }
        OilAdder.GetSington().SetTime(this.remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
      
    }

    public void OnRealMoneyBuy()
    {    
        SDKManager.Instance().BillItem(this, this.oilKey);
    }

    public override void BuySucceeded()
    {
        MasterAudio.PlaySound("Buy");
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        // Expiry on a day-of-year clock, checked in OilAdder.Update: day 10 at 06:00 gives
        // 10*86400+21600 = 885600, plus 86400 = 972000.
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, ((System.DateTime.Now.DayOfYear * 86400) + System.DateTime.Now.TimeOfDay.TotalSeconds + 24 * 60 * 60).ToString());

        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        OilAdder.GetSington().showADsFlag = true;
        OnClose();
    }
    
    void SuccessWatchADs()
    {
        MasterAudio.PlaySound("Buy");
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
        OilAdder.GetSington().showADsFlag = true;
        OnClose();
    }
    
    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void OnClose()
    {
        // Re-arms OilAdder so the next empty tank posts OnBuyOil again and reopens this dialog.
        OilAdder.GetSington().postOnBuyOil = true;
        GameObject.Destroy(this.gameObject);
    }

    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
