/*
 * Drives one entry in a map selection list. LoadData fills the entry from game data under a key
 * and shows its lock state. Every button observes the FreashSceneChoose notification. When it
 * arrives, the entry for the user's current scene highlights itself, raises FreashInfo and updates
 * the shared map view. It also places the coin, real-money or watch-ad unlock controls. Coin
 * unlocks go through a confirmation window. Real-money unlocks go through SDKManager and come back
 * through BuySucceeded.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class SceneButton : SDKComponent
{
	public Text sceneName;
	public Text needCoin;
	public Text needMoney;
	public Image view;
	public Image lockImage;
	public Image outLine;
    public GameObject buyButton;
    public GameObject buyButton2;
    public GDESceneDataData data;
	public GameObject tip;
    public GameObject watchButton;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this,"FreashSceneChoose");
	}
	public void LoadData(string key)
	{
		// Reads the scene record for this key. The FreashSceneChoose handler treats a null data as
		// an entry that was never loaded.
		Main.Sington().GetGameDate().TryGetCustom(key, out data);
		view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
		needCoin.text = "" + data.money;
		if(needMoney != null)
		{
			needMoney.text = "$" + data.usd;
		}
        if(data.isunlcok)
		{
			view.color = Color.white;
			lockImage.gameObject.SetActive (false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
		else
		{
			view.color = Color.white;
			lockImage.gameObject.SetActive (true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
        // The buy buttons are moved up to this button's parent. Their later world-position moves
        // then no longer follow this button.
        buyButton.transform.parent = transform.parent;
        buyButton2.transform.parent = transform.parent;
    }
	void FreashSceneChoose()
	{
        // The watch button is hidden before any other check. It is shown again only below, for the
        // selected scene when that scene is locked and unlocked by an ad.
        watchButton.SetActive(false);
        if (data == null)
		{
			return;
		}
		if(Main.Sington().GetUserData().nowScene == data.Key)
		{
			outLine.gameObject.SetActive(true);
			NotificationCenter.DefaultCenter.PostNotification(this,"FreashInfo");
		}
		else
		{
			outLine.gameObject.SetActive(false);
            // Unselected entries move their buy buttons to y = -100000, far below the view,
            // instead of disabling them.
            buyButton.transform.position = new Vector3(0, -100000, 0);
            buyButton2.transform.position = new Vector3(0, -100000, 0);
        }

		if(Main.Sington().GetUserData().nowScene == data.Key)
		{
			FindObjectOfType<MapViewInfo>().Show(view.sprite,data.sceneShowName.ToUpper(),!data.isunlcok,Resources.Load<Sprite>("mapname/" + data.sceneShowName));
			if(data.isunlcok)
			{
				tip.gameObject.SetActive(true);
				lockImage.gameObject.SetActive(false);
				GetComponent<UnlockAnimate>().tipShake();
				UITween.HideTween("LockMapButton");
			}
			else
			{
                // A locked scene whose usd text equals this exact string is unlocked by watching
                // an ad. The watch button takes the second buy slot at BuyPosition2.
                if (data.usd == "Watch Ad To Unlock")
                {
                    buyButton2.SetActive(false);
                    watchButton.SetActive(true);
                    buyButton.transform.position = GameObject.Find("BuyPosition1").transform.position;
                    watchButton.transform.position = GameObject.Find("BuyPosition2").transform.position;
                    GetComponent<UnlockAnimate>().watchADShake();
                }
                else
                {
                    buyButton2.SetActive(true);
                    watchButton.SetActive(false);
                    buyButton.transform.position = GameObject.Find("BuyPosition1").transform.position;
                    buyButton2.transform.position = GameObject.Find("BuyPosition2").transform.position;
                }
                tip.gameObject.SetActive(false);
				lockImage.gameObject.SetActive(true);
				UITween.ShowTween("LockMapButton");
			}	
		}
	}
	public void showTipAnimation()
	{
		// Turns off the tip's tween and resets its scale to one, so it stays still at full size
		// until hideTipAnimation turns the tween back on.
		tip.GetComponent<UITween>().enabled = false;
		tip.transform.localScale = Vector3.one;
	}
	public void hideTipAnimation()
	{
		tip.GetComponent<UITween>().enabled = true;
	}
	public void OnClick()
	{
		// Selecting this entry makes it the current scene. The broadcast lets every button,
		// including this one, update its highlight.
		Main.Sington().GetUserData().nowScene = data.Key;
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashSceneChoose");
	}
	public void OnBuy()
	{
		InfoWindowsCtrl.AddInfo(gameObject,"Do you wanna unlock this MAP?","BuyYes");
	}
    public void OnBuyByRealMoney()
    {
        Debug.Log(data.paykey);
        // After a successful purchase, SDKManager is given this component and the pay key so it
        // can call BuySucceeded.
        SDKManager.Instance().BillItem(this, data.paykey);
    }
    public override void BuySucceeded()
    {
        SuccessUnlockScene();
    }
    public void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Please check your internet connection", "", true);
    }
    /// <summary>
    /// Performs the same unlock as BuyYes but takes no coins, for purchases paid outside the coin
    /// balance.
    /// </summary>
    public void SuccessUnlockScene()
    {
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
	/// <summary>
	/// Callback named in OnBuy's confirmation window.
	/// </summary>
	void BuyYes()
	{
		// Coins are taken only when the balance covers the cost. For example, 500 coins and a cost
		// of 300 leave 200. Otherwise the window offers to go to the shop.
		if(Main.Sington().GetUserData().money >= data.money)
		{
			Main.Sington().GetUserData().money -= data.money;
			data.isunlcok = true;
			Main.Sington().GetUserData().nowScene = data.Key;
			LoadData(data.Key);
			DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
			NotificationCenter.DefaultCenter.PostNotification(this,"FreashSceneChoose");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop");
		}
	}
	void GoShop()
	{
		ChangeScene.StartChange("Shop");
	}

}
