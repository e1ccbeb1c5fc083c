/*
 * Runs the coin shop. Editor context menus collect the buy buttons and copy keys, prices, coin
 * amounts and icons into them. At runtime it adds coins to the user's money, plays the "Buy" sound
 * and goes back to the previous scene.
 */
using UnityEngine;
using com.ootii.Messages;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
public class Shop : MonoBehaviour
{
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public int hotCount = 3;
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    void Start()
    {
    }
    #region 初始化 

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        // Cleared first so repeated runs do not duplicate entries.
        cashButtons.Clear();
        cashButtons.AddRange(this.gameObject.GetComponentsInChildren<BuyCashButton>());
        cashButtons.Sort((a, b) =>
        {
            // Sorting by sibling index puts the buttons in hierarchy order, which is the order the
            // parallel lists below are read in.
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }
    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        for (int i = 0; i < cashButtons.Count; i++)
        {
            // Each list needs at least as many entries as cashButtons, since entry i goes to
            // button i.
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin = itemsAddCoinCount[i];
            cashButtons[i].tempAddCoin = itemsTempAddCoinCount[i];
            cashButtons[i].FillInfo();
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            // The last hotCount buttons get the hot badge: with 6 buttons and hotCount 3, indices
            // 3 to 5 show it.
            if (i < cashButtons.Count - hotCount)
            {
                cashButtons[i].hotImage.gameObject.SetActive(false);
            }
            else
            {
                cashButtons[i].hotImage.gameObject.SetActive(true);
            }
        }
    }
    #endregion
    public void Back()
    {
        if (ChangeScene.lastSceneName == "Garage")
        {
            // Returning to the garage goes through the "Loading" scene, and any other scene uses
            // ChangeScene with 2f.
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName, 2f);
        }
    }
    void OnBuy1()
    {
    }
    void OnBuy2()
    {
    }
    void OnBuy3()
    {
    }
    void OnBuy4()
    {
    }
    void OnBuy5()
    {
    }
    void OnBuy6()
    {
    }

    public void ChangeCoin(int count)
    {
        // A negative count subtracts, and no bound is checked here.
        Main.Sington().GetUserData().money += count;

        MasterAudio.PlaySound("Buy");

    }
    public GameObject animoney;
    public void GainCount(int count)
    {
        animoney.SetActive(true);
        UITween.ShowTween("animoney");

        Main.Sington().GetUserData().money += count;

        MasterAudio.PlaySound("Buy");
        // Matched to hideAnimoney by name, which hides the animation after half a second.
        Invoke("hideAnimoney", 0.5f);
    }
    public void hideAnimoney()
    {
        UITween.HideTween("animoney");
        animoney.SetActive(false);
    }
}
