using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin pack button of the shop. Shop.FillInfos gives it its key, price and coins; a click bills the
/// key, and a finished purchase adds the coins through the shop with the money animation.
/// </summary>
public class BuyCashButton : SDKComponent
{
    public string key;
    public float price;
    public int AddCoin;
    public int tempAddCoin;
    public Image icon;
    public Image hotImage;
    public Text coinText;
    public Text tempCoinText;
    public Text priceText;

    public void FillInfo()
    {
        coinText.text = "" + AddCoin;
        tempCoinText.text = "" + tempAddCoin;
        priceText.text = "$" + price;
    }

    public void OnClick()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        GetComponentInParent<Shop>().GainCount(AddCoin);
    }
}
