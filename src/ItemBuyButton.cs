using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;

/// <summary>
/// One button of a paint or wheel row in the garage. LoadData shows the item's icon, price and lock; a
/// click on a locked item buys it for its price in coins when the user holds enough.
/// </summary>
public class ItemBuyButton : MonoBehaviour
{
    public Image icon;
    public Text priceText;
    public GameObject lockImage;
    public GDEItemData data;

    public void LoadData(GDEItemData itemData)
    {
        data = itemData;
        icon.sprite = Resources.Load<Sprite>(data.icon);
        priceText.text = "" + data.money;
        lockImage.SetActive(!data.isunlcok);
    }

    public void OnClick()
    {
        if (!data.isunlcok && Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            LoadData(data);
            MasterAudio.PlaySound("Buy");
        }
    }
}
