/*
 * One map tile on the scene selection page, driven by a GDESceneDataData entry loaded by key.
 * Tiles talk through the FreashSceneChoose notification: whenever the selected scene changes,
 * every tile refreshes. The selected tile highlights itself, shows its purchase buttons, fills the
 * map view and posts FreashInfo. A locked map can be unlocked with coins after a confirmation
 * dialog, with real money, or by watching an ad. All three routes end in the same unlock sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;
public class SceneButton1 : SDKComponent
{
    public Text sceneName;
    public Text needCoin;
	public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;
    public GameObject buyButton;
    public GameObject buyButton2;
	
	public List<Sprite> mapnames;
	public GameObject mapname;
	
	public GameObject buyPosition1;
	public GameObject buyPosition2;
	public GameObject tip;

    public GDESceneDataData data;

    public RewardWatchAdButton WatchADsReward;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");

        if (WatchADsReward != null)
        {
            // Hooks up the ad button: a finished ad unlocks this map, and pressing the button
            // requests the rewarded ad.
            WatchADsReward.finishWatchAdAction = SuccessUnlockScene;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }
    void SuccessUnlockScene()
    {
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    public void LoadData(String key)
    {
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        needCoin.text = "" + data.money;
        needMoney.text = "$" + data.usd;
        // Unlocked maps hide the lock and every buy button. Locked maps dim the picture to half,
        // and white times 0.5 also halves alpha. They show the coin button plus either the ad
        // button or the real-money button.
        if (data.isunlcok)
        {
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
            WatchADsReward.gameObject.SetActive(false);
        }
        else
        {
            view.color = Color.white * 0.5f;
            lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            // This usd text marks maps that are unlocked by watching an ad instead of paying.
            if (data.usd == "Watch Ad To Unlock")
            {
                buyButton2.SetActive(false);
                WatchADsReward.gameObject.SetActive(true);
            }
            else
            {
                buyButton2.SetActive(true);
                WatchADsReward.gameObject.SetActive(false);
            }
        }
       
        // After reparenting to the tile's parent, FreashSceneChoose moves these buttons to
        // buyPosition1 and buyPosition2 for the selected tile, or to y -100000 otherwise. That
        // hides them while they stay active.
        buyButton.transform.parent=transform.parent;
        buyButton2.transform.parent = transform.parent;
        WatchADsReward.gameObject.transform.parent = transform.parent;
    }
    private void FreashSceneChoose()
    {
		// Returns early while no data has been loaded.
		if(null == data){return;}
        if (Main.Sington().GetUserData().nowScene == data.Key)
        {
            outLine.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
            buyButton.transform.position = buyPosition1.transform.position;
            buyButton2.transform.position = buyPosition2.transform.position;
            WatchADsReward.gameObject.transform.position = buyPosition2.transform.position;
            Debug.Log(" if (Main.Sington().GetUserData().nowScene == data.Key)");
        }
        else
        {
            outLine.gameObject.SetActive(false);
            buyButton.transform.position = new Vector3(0, -100000, 0);
            buyButton2.transform.position = new Vector3(0, -100000, 0);
            WatchADsReward.gameObject.transform.position = new Vector3(0, -100000, 0);
        }

		if(Main.Sington().GetUserData().nowScene==data.Key)
		{

			FindObjectOfType<MapViewInfo>().Show(view.sprite, data.sceneShowName.ToUpper(), !data.isunlcok, Resources.Load<Sprite>("mapname/" + data.sceneShowName));
			if(data.isunlcok)
			{
				GameObject.Find ("Tip").transform.position = tip.transform.position;
                UITween.HideTween("LockMapButton");
            }
			else{
                UITween.ShowTween("LockMapButton");
            }
		}
		
    }
    public void OnClick()
    {
        // A first tap only selects the map; tapping the selected, unlocked map again loads the
        // garage.
        if (data.isunlcok&&Main.Sington().GetUserData().nowScene == data.Key)
        {
            Loading.LoadScene("Garage", "Loading");
        }
        Main.Sington().GetUserData().nowScene = data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
    public void OnBuy()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this MAP?", "BuyYes");
    }

    public void OnBuyByRealMoney()
    {
        Debug.Log(data.paykey);
        SDKManager.Instance().BillItem(this, data.paykey);
    }

    /// <summary>
    /// Applies the same unlock sequence as SuccessUnlockScene and BuyYes.
    /// </summary>
    public override void BuySucceeded()
    {
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    private void BuyYes()
    {
        // Coins are checked and spent here. With too few coins, a second dialog offers GoShop.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData(data.Key);
            MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }
    private void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }
	public void GoGarage()
	{
        ChangeScene.StartChange("Garage", 2f);
    }
}
