/*
 * In-app purchase offer: ClickBuy bills key through SDKManager with this component as the
 * receiver, and on success adds AddCoin, optionally turns off interstitials, and hides
 * "SpecialPanel".
 */
using UnityEngine;

public class SpecialOffer : SDKComponent
{

    public string key;
    public int AddCoin;
    public bool removeAd;


    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }


    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        UITween.HideTween("SpecialPanel");
    }

}
