/*
 * Exercises the game's map select screens, coin shop, reward-ad buttons, special offer and store
 * purchases by building their UI objects in code, stepping the engine frame by frame and checking
 * texts, active states, positions, balances and log lines. Each test builds its objects with Ui,
 * Engine.Build or registered prefabs, then drives them with the calls a player's clicks would
 * make. Ad outcomes are forced through SDKManager's rewardAdReady flag, and store outcomes through
 * the BuySucceeded callbacks, so each purchase is checked both before and after the store
 * completes it. Side effects such as the "play Buy" line, analytics and SDK calls are read back
 * from Engine.Logs.
 */
using System;
using System.Collections.Generic;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AdsAndPurchasesTests : GameTest
{
    /// <summary>
    /// Matches any log line that contains the text anywhere, so the text must be specific enough
    /// not to match other messages; gives 0 when nothing matches.
    /// </summary>
    static int Count(string log) { return Engine.Logs.FindAll(l => l.Contains(log)).Count; }

    /// <summary>The "Dialog" prefab and the "FWindow" it opens under, as the scene and its assets hold them.</summary>
    static void Dialogs()
    {
        new GameObject("FWindow", typeof(RectTransform));
        Engine.RegisterPrefab("Dialog", () => Ui<InfoWindowsCtrl>("Dialog").gameObject);
    }

    /// <summary>The open dialog, a frame after it was asked for (the one it replaced is gone by then).</summary>
    static InfoWindowsCtrl Dialog()
    {
        Engine.Frame();
        // Returns null when no dialog is open, so callers that go on to .info or .OnYes need a
        // dialog to have been asked for.
        return Object.FindObjectOfType<InfoWindowsCtrl>();
    }

    static UITween Tween(string key)
    {
        UITween t = Ui<UITween>(key);
        // The key lets the static ShowTween and HideTween lookups find this tween; with the shown
        // position at (1,1,1) and the hidden one left at zero, tests tell shown from hidden by a
        // localPosition of one or zero.
        t.key = key;
        t.showPosition = Vector3.one;
        return t;
    }

    /// <summary>
    /// xUnit makes a new instance of the class for each test, so select and maps start empty in
    /// each one.
    /// </summary>
    SceneSelect1 select;
    List<SceneButton1> maps = new List<SceneButton1>();

    void MapSelect()
    {
        Dialogs();
        Engine.Build(() =>
        {
            Ui<MapViewInfo>("MapViewInfo");
            new GameObject("Tip");
            select = Ui<SceneSelect1>("SceneSelect");
            select.buttons = new List<Button>();
            for (int i = 0; i < 4; i++)
            {
                SceneButton1 b = Ui<SceneButton1>("map" + i, select);
                // Map i's buy position is at (i, 1, 0), so a moved buy button can be checked
                // against that point.
                b.buyPosition1.transform.position = new Vector3(i, 1, 0);
                b.WatchADsReward = Ui<RewardWatchAdButton>("watch", b);
                select.buttons.Add(b.gameObject.AddComponent<Button>());
                maps.Add(b);
            }
        });
        // One frame lets the screen's start-up run, after which the tests read back prices, locks
        // and the selected map.
        Engine.Frame();
    }

    [Fact]
    public void MapSelectLoadsEachMapSelectingOneRefreshesThemAndAPurchaseUnlocksOnlyOnceTheStoreCompletesIt()
    {
        MapSelect();
        // Map 3 shows 0 coins, no buy button and an active watch-ad button, so it is the one
        // unlocked by an ad; map 0 is selected at start.
        Assert.Equal(new[] { "0", "3000", "6000", "0" }, maps.ConvertAll(m => m.needCoin.text));
        Assert.True(maps[1].buyButton2.activeSelf);
        Assert.False(maps[3].buyButton2.activeSelf);
        Assert.True(maps[3].WatchADsReward.gameObject.activeSelf);
        Assert.Same(maps[0], select.nowButton);
        Assert.Equal("Levels 1 to 10: City.", select.info.text);

        // Selecting map 2 makes scene3 the current scene, moves its buy button to its buy position
        // (2, 1, 0) and parks map 0's at y = -100000.
        maps[2].OnClick();
        Assert.Equal("scene3", Main.Sington().GetUserData().nowScene);
        Assert.Equal("Levels 21 to 30: Mountain.", select.info.text);
        Assert.False(maps[0].outLine.gameObject.activeSelf);
        MapViewInfo view = Object.FindObjectOfType<MapViewInfo>();
        Assert.Equal("MOUNTAIN", view.name.text);
        Assert.True(view.lockImage.enabled);
        Near(new Vector3(2, 1, 0), maps[2].buyButton.transform.position);
        Near(new Vector3(0, -100000, 0), maps[0].buyButton.transform.position);

        // A real-money purchase stays locked after a second; only the store's BuySucceeded unlocks
        // it and clears the lock image, with one "play Buy" line logged.
        maps[2].OnBuyByRealMoney();
        Engine.Step(1f);
        Assert.False(maps[2].data.isunlcok);
        maps[2].BuySucceeded();
        Assert.True(maps[2].data.isunlcok);
        Assert.False(view.lockImage.enabled);
        Assert.Equal(1, Count("play Buy"));

        // Going on loads the Loading scene, which is told to load Garage next.
        select.OnNext();
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Garage", Loading.loadName);
    }

    [Fact]
    public void AMapIsBoughtWithAnEqualBalanceAndTooFewCoinsOfferTheShop()
    {
        MapSelect();
        maps[1].OnClick();
        // 2999 is one coin short of map 1's price of 3000: confirming the buy replaces the
        // question with the not-enough-cash offer and the map stays locked.
        Main.Sington().GetUserData().money = 2999;
        maps[1].OnBuy();
        Dialog().OnYes();
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Dialog().info.text);
        Assert.False(maps[1].data.isunlcok);

        // An exactly equal balance is enough: 3000 − 3000 leaves 0, and the unlock is saved in the
        // game data under scene2.
        Main.Sington().GetUserData().money = 3000;
        maps[1].OnBuy();
        Dialog().OnYes();
        Assert.Equal(0, Main.Sington().GetUserData().money);
        Assert.True(Main.Sington().GetGameDate().TryGetCustom("scene2", out GDESceneDataData saved) && saved.isunlcok);
        Assert.False(Object.FindObjectOfType<MapViewInfo>().lockImage.enabled);

        // Map 2 costs 6000 with a balance of 0: the first Yes confirms the buy, the second accepts
        // the shop offer, and stepping 1.1 seconds ends with the Shop scene loaded.
        maps[2].OnBuy();
        Dialog().OnYes();
        Dialog().OnYes();
        Engine.Step(1.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void AnAdUnlockMapUnlocksAfterTheAdAndWithNoAdShowsTheDialog()
    {
        MapSelect();
        maps[3].OnClick();
        // With no reward ad ready, the watch button opens a dialog whose yes button is scaled to
        // zero, and the map stays locked.
        SDKManager.Instance().rewardAdReady = false;
        Engine.Frame();
        maps[3].WatchADsReward.OnClickWatchVideo();
        Assert.Equal("Please check your internet connection", Dialog().info.text);
        Assert.Equal(Vector3.zero, Dialog().yes.transform.localScale);
        Assert.False(maps[3].data.isunlcok);

        // Once an ad is ready, watching it unlocks map 3 at once and hides its watch button;
        // selecting the map again then goes on to Loading.
        SDKManager.Instance().rewardAdReady = true;
        Engine.Frame();
        maps[3].WatchADsReward.OnClickWatchVideo();
        Assert.True(maps[3].data.isunlcok);
        Assert.False(maps[3].WatchADsReward.gameObject.activeSelf);
        maps[3].OnClick();
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void TheOlderMapSelectMakesAButtonPerMapThatSelectsItsMapAndGoesOnOnlyWhenUnlocked()
    {
        Dialogs();
        SceneSelect old = null;
        Engine.Build(() =>
        {
            Ui<MapViewInfo>("MapViewInfo");
            Go("BuyPosition1", null);
            // The older screen finds its two buy positions by name; BuyPosition2 at (5, 0, 0) is
            // where the ad-unlocked map's watch button ends up.
            Go("BuyPosition2", null).transform.position = new Vector3(5, 0, 0);
            old = Ui<SceneSelect>("SceneSelect");
            old.sceneCreator = new GameObject("maps", typeof(RectTransform)).AddComponent<LevelListMaker>();
            SceneButton b = Ui<SceneButton>("map", old.sceneCreator);
            b.gameObject.AddComponent<UnlockAnimate>().list = new[] { b.transform, b.transform, b.tip.transform, b.watchButton.transform };
            // The built button is the template: the list maker copies it once per map, giving four
            // buttons keyed scene1 to scene4.
            old.sceneCreator.copyLevel = b.gameObject;
        });
        Engine.Frame();
        SceneButton[] buttons = old.sceneCreator.GetComponentsInChildren<SceneButton>();
        Assert.Equal(new[] { "scene1", "scene2", "scene3", "scene4" }, Array.ConvertAll(buttons, b => b.data.Key));
        Assert.Same(buttons[0], old.nowButton);

        buttons[3].OnClick();
        Assert.Same(buttons[3], old.nowButton);
        Assert.Equal("Levels 31 to 40: Snowfield.", old.info.text);
        Assert.False(buttons[3].buyButton2.activeSelf);
        Near(new Vector3(5, 0, 0), buttons[3].watchButton.transform.position);
        // Map 4 is locked, so going on loads nothing and the loaded scene name stays empty.
        old.OnNext();
        Engine.Frame();
        Assert.Equal("", Application.loadedLevelName);

        // After map 2 is bought for exactly 3000, going on loads Loading.
        buttons[1].OnClick();
        Main.Sington().GetUserData().money = 3000;
        buttons[1].OnBuy();
        Dialog().OnYes();
        Assert.True(buttons[1].data.isunlcok);
        Assert.Equal(0, Main.Sington().GetUserData().money);
        old.OnNext();
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void TheShopFillsItsButtonsAndAPurchaseTheStoreCompletesAddsItsCoins()
    {
        Shop shop = null;
        List<Sprite> icons = new List<Sprite>();
        Engine.Build(() =>
        {
            shop = Ui<Shop>("Shop");
            shop.animoney = Tween("animoney").gameObject;
            shop.animoney.SetActive(false);
            // Product i has key coins_i, price i + 0.99, 1000·(i+1) coins, a temporary count of
            // 500·(i+1) and an icon 10·(i+1) wide; for i = 3 that is $3.99, 4000 coins and a 40 ×
            // 20 icon.
            for (int i = 0; i < 4; i++)
            {
                Ui<BuyCashButton>("cash" + i, shop);
                shop.itemsPurchaseKey.Add("coins_" + i);
                shop.itemsPurchasePrice.Add(i + 0.99f);
                shop.itemsAddCoinCount.Add(1000 * (i + 1));
                shop.itemsTempAddCoinCount.Add(500 * (i + 1));
                icons.Add(new Sprite { rect = new Rect(0, 0, 10 * (i + 1), 20) });
            }
            shop.cashButtonsIcons = icons;
        });
        shop.GetCashButtons();
        shop.FillInfos();
        BuyCashButton last = shop.cashButtons[3];
        // Only the first button is without the hot badge.
        Assert.Equal(new[] { false, true, true, true }, shop.cashButtons.ConvertAll(b => b.hotImage.gameObject.activeSelf));
        Assert.Equal("4000", last.coinText.text);
        Assert.Equal("$3.99", last.priceText.text);
        Assert.Equal(new Vector2(40, 20), last.icon.rectTransform.sizeDelta);

        // Clicking alone leaves the balance at 1000; the completed purchase adds 4000 to give 5000
        // and shows the coin animation, which is hidden again 0.6 seconds later.
        last.OnClick();
        Engine.Step(1f);
        Assert.Equal(1000, Main.Sington().GetUserData().money);
        last.BuySucceeded();
        Assert.Equal(5000, Main.Sington().GetUserData().money);
        Assert.True(shop.animoney.activeSelf);
        Engine.Step(0.6f);
        Assert.False(shop.animoney.activeSelf);
        shop.ChangeCoin(100);
        Assert.Equal(5100, Main.Sington().GetUserData().money);
        Assert.Equal(2, Count("play Buy"));

        // Back returns to the last scene: Garage goes through Loading after one frame, while Cover
        // is loaded directly once 1.1 seconds have passed.
        ChangeScene.lastSceneName = "Garage";
        shop.Back();
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        ChangeScene.lastSceneName = "Cover";
        Ui<Shop>("Shop").Back();
        Engine.Step(1.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void TheShopAdGivesCoinsPerViewAndAfterTheThirdWaitsTenMinutes()
    {
        UITween watch = Tween("WatchAd"), noAd = Tween("NoAdToWatch"), wait = Tween("Wait");
        // With no ad ready at start, NoAdToWatch is shown and WatchAd stays at zero; a frame after
        // an ad becomes ready WatchAd is shown.
        SDKManager.Instance().rewardAdReady = false;
        ShopWacthAd ad = Ui<ShopWacthAd>("FreeCoins");
        Engine.Frame();
        Near(Vector3.one, noAd.transform.localPosition);
        Near(Vector3.zero, watch.transform.localPosition);
        SDKManager.Instance().rewardAdReady = true;
        Engine.Frame();
        Near(Vector3.one, watch.transform.localPosition);

        // Three views take 1000 coins to 4000, so each pays 1000; after the third, Wait replaces
        // WatchAd and the text shows 10.
        for (int i = 0; i < 3; i++)
        {
            ad.OnWatchVideo();
            Engine.Frame();
        }
        Assert.Equal(4000, Main.Sington().GetUserData().money);
        Near(Vector3.one, wait.transform.localPosition);
        Near(Vector3.zero, watch.transform.localPosition);
        Assert.Equal("10", ad.text.text);

        // The shop opens again during the wait, and the ten minutes pass.
        Object.Destroy(ad.gameObject);
        ad = Ui<ShopWacthAd>("FreeCoins");
        Engine.Frame();
        // The fresh component restores the wait and its 10 from stored state instead of starting
        // over.
        Assert.True(ad.wait);
        Assert.Equal("10", ad.text.text);
        // Moving lastTime 600 seconds back makes the ten minutes pass at the next frame, which
        // stores CanWatch = 1 and swaps Wait back for WatchAd.
        ad.lastTime -= 600;
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("CanWatch"));
        Near(Vector3.one, watch.transform.localPosition);
        Near(Vector3.zero, wait.transform.localPosition);
    }

    /// <summary>A time stamp on the offer's scale (day of year × 86400 + seconds of the day), seconds from now.</summary>
    static string Stamp(double seconds)
    {
        DateTime now = DateTime.Now;
        // For example, on day 2 at 00:00:10, Stamp(5) gives 2 × 86400 + 10 + 5 = 172815.
        return (now.DayOfYear * 86400.0 + now.TimeOfDay.TotalSeconds + seconds).ToString();
    }

    static SpecialOfferTime Offer()
    {
        SpecialOfferTime offer = Ui<SpecialOfferTime>("SpecialOffer");
        // One frame lets the offer read its stored times before the test looks at it.
        Engine.Frame();
        return offer;
    }

    [Fact]
    public void TheSpecialOfferHidesForTheWaitThenShowsForTheShowTimeWithACountdown()
    {
        SpecialOfferTime offer = Offer();
        Assert.Equal(Vector3.zero, offer.transform.localScale);
        // A fresh offer starts hidden at scale zero with about an hour to wait; both texts are
        // accepted because the frame may cross a whole second.
        Assert.Contains(offer.remainShowTime.text, new[] { "59:59", "01:00:00" });

        // The hour passes and the menu opens again.
        PlayerPrefs.SetString("lastRemainTime", Stamp(-1));
        Object.Destroy(offer.gameObject);
        offer = Offer();
        Engine.Frame();
        // After the wait the offer is shown at scale one with a run of about 30 minutes.
        Assert.Equal(Vector3.one, offer.transform.localScale);
        Assert.Contains(offer.remainTime.text, new[] { "29:59", "30:00" });
        PlayerPrefs.SetString("futureTime_30min", Stamp(90.5));
        Engine.Frame();
        // An end 90.5 seconds ahead reads 01:30 on both countdowns, so the half second is dropped.
        Assert.Equal("01:30", offer.remainTime.text);
        Assert.Equal("01:30", offer.remainTime2.text);

        PlayerPrefs.SetString("futureTime_30min", Stamp(-1));
        Engine.Frame();
        // An end one second past hides the offer again, and the next frame starts the next wait,
        // now about 90 minutes.
        Assert.Equal(Vector3.zero, offer.transform.localScale);
        Engine.Frame();
        Assert.Contains(offer.remainShowTime.text, new[] { "01:29:59", "01:30:00" });
    }

    [Fact]
    public void TheOfferItemIsPlacedOverItsLoaderAndItsPurchaseStaysUnpaidUntilTheStoreCompletesIt()
    {
        UITween panel = Tween("SpecialPanel");
        // The SpecialPanel tween starts at its shown position (1,1,1) and must end at zero,
        // hidden, after the completed purchase.
        panel.transform.localPosition = Vector3.one;
        Engine.RegisterPrefab("SpecialOfferItem", () =>
        {
            SpecialOffer item = Ui<SpecialOffer>("SpecialOfferItem");
            item.key = "special_offer";
            item.AddCoin = 5000;
            item.removeAd = true;
            return item.gameObject;
        });
        RectTransform area = Ui<RectTransform>("area");
        Image frame = Ui<Image>("loader", area);
        frame.rectTransform.sizeDelta = new Vector2(300, 200);
        frame.rectTransform.anchoredPosition = new Vector2(40, 30);
        // A 300 × 200 loader frame at anchored (40, 30): the item Init makes must be its child,
        // with the same size and world position.
        SpecialOfferLoader loader = frame.gameObject.AddComponent<SpecialOfferLoader>();
        loader.specialOfferStoreItemPrefab = Resources.Load<GameObject>("SpecialOfferItem");
        Engine.Frame();
        loader.Init();
        SpecialOffer offer = Assert.Single(loader.GetComponentsInChildren<SpecialOffer>());
        RectTransform placed = (RectTransform)offer.transform;
        Assert.Same(loader.transform, placed.parent);
        Assert.Equal(frame.rectTransform.rect.size, placed.rect.size);
        Near(frame.transform.position, placed.position);

        // ClickBuy alone leaves 1000 coins; BuySucceeded adds the item's 5000 for 6000 and, as
        // removeAd is set, turns interstitials off.
        offer.ClickBuy();
        Engine.Step(1f);
        Assert.Equal(1000, Main.Sington().GetUserData().money);
        offer.BuySucceeded();
        Engine.Step(0.5f);
        Assert.Equal(6000, Main.Sington().GetUserData().money);
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
        Near(Vector3.zero, panel.transform.localPosition);
    }

    [Fact]
    public void RemoveAdsOpensTheShopWhileInterstitialsAreOnAndTheRateAndMoreGamesButtonsOpenTheirPages()
    {
        // The shop widget is pushed under the name ShopPanle, so a prefab of that name must exist
        // for GameObject.Find to see it.
        Engine.RegisterPrefab("ShopPanle", () => new GameObject("panel"));
        Engine.LoadScene("ingame1");
        UITween move = Tween("Shopmove");
        RemoveAdButton button = Ui<Image>("RemoveAds").gameObject.AddComponent<RemoveAdButton>();
        Engine.Frame();
        // In ingame1, with interstitials on, the button is white and opens the shop, logging one
        // analytics line with the scene name.
        Near(Color.white, button.GetComponent<Image>().color);
        button.OnPointerUp(new PointerEventData(null));
        Engine.Step(0.5f);
        Assert.NotNull(GameObject.Find("ShopPanle"));
        Near(Vector3.one, move.transform.localPosition);
        Assert.Equal(1, Count("Analytics: >>Scene:ingame1>>RemoveAds"));

        Engine.LoadScene("Garage");
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        button = Ui<Image>("RemoveAds").gameObject.AddComponent<RemoveAdButton>();
        Engine.Frame();
        // In Garage, once interstitials are closed for good, the button is grey (0.5) and opens
        // nothing.
        Near(new Color(0.5f, 0.5f, 0.5f, 1f), button.GetComponent<Image>().color);
        button.OnPointerUp(new PointerEventData(null));
        Assert.Null(GameObject.Find("ShopPanle"));

        button.gameObject.AddComponent<RateShowScrpit>().OnPointerUp(new PointerEventData(null));
        button.gameObject.AddComponent<NewSDKShow>().showMoreGame();
        // The rate and more-games buttons only call the SDK, seen as one log line each.
        Assert.Equal(1, Count("SDK: rate page"));
        Assert.Equal(1, Count("SDK: more games"));
    }

    [Fact]
    public void TheMoreGamesIconShowsWithAPromotionAndReplaysItsAnimation()
    {
        UITween shake = Tween("yojoShake");
        List<Sprite> frames = new List<Sprite> { new Sprite(), new Sprite() };
        MoreGameAnimation more = Ui<MoreGameAnimation>("MoreGame");
        more.timeDuration = 1f;
        more.yoAnimation = Ui<UiAnimation>("yo", more.hasObject.transform);
        more.yoAnimation.sprites = frames;
        more.yoAnimation.frameInterval = 0.5f;
        // With timeDuration 1 and a frame every 0.5 seconds: at 0.3 s frame 0 shows, at 0.8 s
        // frame 1, by 1.4 s the shake tween has shown, and at 2.4 s the animation is back at frame
        // 0.
        Engine.Step(0.3f);
        Assert.True(more.hasObject.activeSelf);
        Assert.False(more.noObject.activeSelf);
        Assert.Same(frames[0], more.yoAnimation.image.sprite);
        Engine.Step(0.5f);
        Assert.Same(frames[1], more.yoAnimation.image.sprite);
        Engine.Step(0.6f);
        Near(Vector3.one, shake.transform.localPosition);
        Engine.Step(1f);
        Assert.Same(frames[0], more.yoAnimation.image.sprite);

        // Turning promotion off swaps hasObject for noObject at the next frame.
        PromotSystem.PromotSystemManagers.Instance().enablePromot = false;
        Engine.Frame();
        Assert.False(more.hasObject.activeSelf);
        Assert.True(more.noObject.activeSelf);
    }

    [Fact]
    public void TheRewardAdButtonItemShowsWhetherAnAdIsReadyAndRunsItsActions()
    {
        RewardWatchAdButtonItem item = null;
        Engine.Build(() => item = Ui<RewardWatchAdButtonItem>("item"));
        List<string> calls = new List<string>();
        item.availableActionButton = b => SDKManager.Instance().WatchRewardAd(b);
        item.finishWatchAdAction = () => calls.Add("finished");
        item.noAvailableAction = () => calls.Add("no ad");
        // Built inside Engine.Build, the item still shows the no-ad text before its first frame;
        // the frame switches it to the available text.
        Assert.True(item.adStateNoAvailableText.gameObject.activeSelf);
        Engine.Frame();
        Assert.True(item.adStateAvailableText.gameObject.activeSelf);
        item.OnClickWatchVideo();

        SDKManager.Instance().rewardAdReady = false;
        Engine.Frame();
        Assert.True(item.adStateNoAvailableText.gameObject.activeSelf);
        // With showNoVailableAdDialog off, the no-ad click runs noAvailableAction but opens no
        // dialog, while the earlier click with an ad ready ran the finished action.
        item.showNoVailableAdDialog = false;
        item.OnClickWatchVideo();
        Assert.Equal(new[] { "finished", "no ad" }, calls);
        Assert.Null(Object.FindObjectOfType<InfoWindowsCtrl>());
    }

    [Fact]
    public void TheNoWaitAdButtonPaysOnRewardOnceAndSwapsToTheNoAdButtonUntilTheNextAd()
    {
        WatchADsGetRewardNoWait reward = Ui<WatchADsGetRewardNoWait>("reward");
        int paid = 0;
        reward.OnReward.AddListener(() => paid++);
        Engine.Frame();
        Assert.True(reward.watchAdButton.gameObject.activeSelf);
        Assert.False(reward.noAdButton.GetComponent<WatchAdGetRewardButtonEffect>().IsAnimate);

        // The click and OnRewardAdCompleted pay once and swap to the no-ad button; 0.3 seconds
        // later the watch button is back and scaled above 1.05, and the no-ad button's scale is
        // back to one.
        reward.watchAdButton.onClick.Invoke();
        reward.OnRewardAdCompleted();
        Assert.Equal(1, paid);
        Assert.False(reward.watchAdButton.gameObject.activeSelf);
        Assert.True(reward.noAdButton.gameObject.activeSelf);
        Engine.Step(0.3f);
        Assert.True(reward.watchAdButton.gameObject.activeSelf);
        Assert.True(reward.watchAdButton.transform.localScale.x > 1.05f);
        Assert.Equal(Vector3.one, reward.noAdButton.transform.localScale);
    }

    /// <summary>
    /// Receives the dialog's answers as messages by method name, which reach Bought and Watched
    /// although they are private.
    /// </summary>
    class Caller : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void Bought() { got.Add("Bought"); }
        void Watched() { got.Add("Watched"); }
    }

    [Fact]
    public void TheBuyOrWatchDialogReportsToItsCallerByMessage()
    {
        Dialogs();
        Tween("WatchAdToUnlockItem");
        WatchAdToUnlockItem dialog = Ui<WatchAdToUnlockItem>("WatchAdToUnlockItem");
        dialog.havead = new Sprite();
        dialog.noad = new Sprite();
        Caller caller = new GameObject("caller").AddComponent<Caller>();
        WatchAdToUnlockItem.AddInfo(caller.gameObject, "Unlock this truck?", "3000", "Bought", "Watched");
        Engine.Frame();
        Assert.Equal("3000", dialog.itembuyText.text);
        Assert.Same(dialog.havead, dialog.buttonimage.sprite);
        dialog.OnWatchAd();
        WatchAdToUnlockItem.AddInfo(caller.gameObject, "Unlock this truck?", "3000", "Bought", "Watched");
        dialog.OnBuy();

        SDKManager.Instance().rewardAdReady = false;
        Engine.Frame();
        Assert.Same(dialog.noad, dialog.buttonimage.sprite);
        // Without an ad, the watch answer sends no message, so got holds only the two earlier
        // ones, and the no-ad dialog opens instead.
        dialog.OnWatchAd();
        Assert.Equal(new[] { "Watched", "Bought" }, caller.got);
        Assert.Equal("No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", Dialog().info.text);
    }

    [Fact]
    public void UnibillDemoStartsTheBillerOnceAndForwardsRestoresAndPurchasesToTheSdk()
    {
        UnibillDemo demo = new GameObject("Unibill").AddComponent<UnibillDemo>();
        UnibillDemo second = new GameObject("Unibill").AddComponent<UnibillDemo>();
        // After one frame the second UnibillDemo is destroyed, the first is the instance, and the
        // biller reports ready once.
        Engine.Frame();
        Assert.Same(demo, UnibillDemo.Instance);
        Assert.True(second == null);
        Assert.Equal(1, Count("onBillerReady:SUCCESS"));

        // The instance survives the scene load, and the purchase and restore events sent through
        // Unibiller's delegates each reach the SDK once.
        Engine.LoadScene("Cover");
        Assert.True(demo != null);
        Unibiller.onPurchaseCompleteEvent(new PurchaseEvent(new PurchasableItem { Id = "unlock_scene2", name = "Unlock Harbor" }, "receipt"));
        Unibiller.onTransactionsRestored(true);
        Assert.Equal(1, Count("Purchase OK: unlock_scene2"));
        Assert.Equal(1, Count("SDK: purchase reported"));
        Assert.Equal(1, Count("SDK: transactions restored True"));
    }
}
