/*
 * Popup for buying free mode. On Start it shows either the locked or the normal image and fills in
 * star progress and price labels. OnRealMoneyBuy passes freeModeKey to SDK billing with this
 * component as the receiver. On the BuySucceeded callback it saves the unlock flag, hides the
 * panel, refreshes the images and turns off interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModePopPanel : SDKComponent
{
    public Text destStar;
    public Text nowStar;

    public Text destStar2;
    public Text nowStar2;
    public Image ProsessSliderImage;

    public Text destStar3;

    public Text freeModeFriceText;

    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;

    public Text priceText;

    public string freeModePrice = "$3.99";

    public string freeModeKey = "FreeModeKey_6";

    void Awake()
    {
        // Runs the first-launch PlayerPrefs setup in Awake, before Start reads those keys.
        ModeInfo.GetSington().GameStartSet();
    }

    public void CheckFreeModeIsUnlock()
    {
        if (!ModeInfo.GetSington().UnlockFreeMode())
        {
            LockFreemodeImage.SetActive(true);
            nomalFreemodeImage.SetActive(false);
        }
        else
        {
            LockFreemodeImage.SetActive(false);
            nomalFreemodeImage.SetActive(true);
        }
    }

	void Start ()
    {
        CheckFreeModeIsUnlock();

        FreshStarNumber();		
	}

    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }

    public void FreshStarNumber()
    {
        int unlockStars = Main.Sington().GetUserData().FreeModeUnockStarNumber;
        int nowStars = ModeInfo.GetSington().NowStarNumber();

        destStar.text = unlockStars.ToString();
        destStar2.text = unlockStars.ToString();
        destStar3.text = unlockStars.ToString();
        nowStar.text = nowStars.ToString();
        nowStar2.text = nowStars.ToString();
        // The float cast avoids integer division; e.g. 12 of 40 stars gives 0.3, while an integer
        // result would be 0.
        ProsessSliderImage.fillAmount = (float)nowStars / unlockStars;

        priceText.text = freeModePrice;
        freeModeFriceText.text = freeModePrice;
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, freeModeKey);
    }

    public override void BuySucceeded()	
	{
        // Writes the same key UnlockFreeMode reads, so the CheckFreeModeIsUnlock call below
        // switches to the unlocked image.
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        HideFreePanel();
        CheckFreeModeIsUnlock();
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
	}

}
