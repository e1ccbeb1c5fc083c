/*
 * Builds the garage, level select and page controls by hand and checks what they show and save.
 * The local Ui only adds the component, so each test wires every field itself. BuildGarage and
 * Shows are shared. The garage takes its vehicles from the user record, and Shows checks both the
 * garage's current car and that only the model with that key is active. Later tests cover the
 * turning car, level tiles laid out in pages, the level panel, the next-level marker, and a
 * scrollbar with page dots.
 */
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GarageLevelSelectTests : GameTest
{
    /// <summary>A plain UI object: the garage tests wire its fields themselves.</summary>
    new static T Ui<T>(string name, Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Unlike GameTest.Ui, this makes no child for empty fields.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A sprite with no texture; tests compare it by reference, and its size is what the page dots
    /// take on.
    /// </summary>
    static Sprite Dot(float size) { return Sprite.Create(null, new Rect(0, 0, size, size), Vector2.zero); }

    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    Garage garage;
    ThreeStateButton_CarChoose choose;

    /// <summary>
    /// The garage scene: the car-choose button with its three sprites, the garage, a model per vehicle, the paint
    /// row cloning its item template and the wheel row of five fixed buttons (gathered by its context menu).
    /// </summary>
    void BuildGarage()
    {
        Main.Sington();
        Engine.Build(() =>
        {
            choose = Ui<ThreeStateButton_CarChoose>("choose");
            choose.gameObject.AddComponent<Image>();
            choose.button = choose.gameObject.AddComponent<Button>();
            // Three states, each with its own sprite, so the shown state can be read from the
            // Image.
            choose.ButttonStates = new ThreeStateButton_CarChoose.ButttonState[3];
            for (int i = 0; i < 3; i++) choose.ButttonStates[i] = new ThreeStateButton_CarChoose.ButttonState { nowState = i, choosedImage = Dot(i) };
            garage = Ui<Garage>("Garage");
            garage.threeStateButton_CarChoose = choose;
            garage.carRoot = new GameObject("cars").transform;
            // One model per key; Shows matches their names against the current car's key.
            foreach (string key in new[] { "Truck1", "Loader1", "Loader3", "Dump1" }) new GameObject(key).transform.SetParent(garage.carRoot);
            garage.paintList = Ui<ItemListCtrl>("paints", garage);
            garage.paintList.plane = Ui<RectTransform>("plane", garage.paintList);
            // The paint row clones this template for each paint and keeps the template hidden.
            garage.paintList.copyobj = Item("item", garage.paintList.plane).gameObject;
            garage.wheelList = Ui<ItemListCtrl>("wheels", garage);
            for (int i = 0; i < 5; i++) Item("wheel" + i, garage.wheelList);
            // The wheel row clones nothing; it gathers the five fixed buttons already under it.
            garage.wheelList.GetChildrenItemList();
        });
        Engine.Frame();
    }

    void Shows(string key)
    {
        Assert.Equal(key, garage.GetNowCar().Key);
        foreach (Transform model in garage.carRoot.GetComponentsInChildren<Transform>(true))
            if (model != garage.carRoot) Assert.Equal(model.name == key, model.gameObject.activeSelf);
    }

    [Fact]
    public void TheGarageShowsTheUsersVehicleOfEachKindAndTheTipSwitchesKindThenGoes()
    {
        // The user's loader is Loader3, so switching to loaders must show that model.
        User.nowLoader = "Loader3";
        BuildGarage();
        Assert.Equal(21, garage.cars.Count);
        Shows("Truck1");
        Assert.Same(choose.ButttonStates[0].choosedImage, choose.GetComponent<Image>().sprite);

        GarageChangeCarTip tip = new GameObject("tip").AddComponent<GarageChangeCarTip>();
        // The tip moves to the loader state; the click then advances to state 2, and OnChangeCar
        // shows Dump1.
        tip.OnClick();
        Shows("Loader3");
        choose.button.onClick.Invoke();
        Assert.Same(choose.ButttonStates[2].choosedImage, choose.GetComponent<Image>().sprite);
        garage.OnChangeCar();
        Shows("Dump1");
        // From state 2, the next click wraps to 0.
        choose.button.onClick.Invoke();
        Assert.Equal(0, choose.nowButtonStateNumber);
        // The tip removes itself a frame after its click.
        Engine.Frame();
        Assert.True(tip == null);
    }

    [Fact]
    public void UnlockBadgesShowWhatTheCoinsHeldBuyForTheShownVehicle()
    {
        BuildGarage();
        GarageUnlockCheck check = new GameObject("check").AddComponent<GarageUnlockCheck>();
        check.targetGarage = garage;
        check.paintUnlockAvailable = new GameObject("paint");
        check.tyreUnlockAvailable = new GameObject("tyre");
        check.upgradeAvailable = new GameObject("upgrade");
        check.buyCarAvailable = new GameObject("buy");
        GameObject[] badges = { check.paintUnlockAvailable, check.tyreUnlockAvailable, check.upgradeAvailable, check.buyCarAvailable };
        // Sets the coins, runs just over a second, and compares the paint, tyre, upgrade and buy
        // badges.
        System.Action<int, bool[]> expect = (coins, shown) =>
        {
            User.money = coins;
            Engine.Step(1.05f);
            Assert.Equal(shown, System.Array.ConvertAll(badges, b => b.activeSelf));
        };
        // 1000 coins afford paint, tyre and upgrade but not a vehicle; 2000 coins afford all four;
        // 299 coins afford none.
        expect(1000, new[] { true, true, true, false });
        expect(2000, new[] { true, true, true, true });
        expect(299, new[] { false, false, false, false });
        // At level 5, the upgrade badge stays off even with 5000 coins.
        garage.GetNowCar().nowLevel = 5;
        expect(5000, new[] { true, true, false, true });

        // After switching to Loader2, only the buy badge shows.
        User.nowLoader = "Loader2";
        choose.button.onClick.Invoke();
        garage.OnChangeCar();
        expect(5000, new[] { false, false, false, true });
    }

    static ItemBuyButton Item(string name, Component parent)
    {
        ItemBuyButton item = Ui<ItemBuyButton>(name, parent);
        item.icon = Ui<Image>("icon", item);
        item.priceText = Ui<Text>("price", item);
        item.lockImage = Ui<RectTransform>("lock", item).gameObject;
        return item;
    }

    [Fact]
    public void TheRowsHoldTheShownVehiclesPaintsAndWheelsAndAButtonBuysItsLockedItemForItsPrice()
    {
        BuildGarage();
        ItemListCtrl row = garage.paintList;
        Assert.False(row.copyobj.activeSelf);
        // Before the switch, the rows hold the truck's items; index 2 holds Paint3 and index 1
        // holds Wheel2.
        Assert.Equal("truck1_Paint3", row.list[2].GetComponent<ItemBuyButton>().data.Key);
        Assert.Equal("truck1_Wheel2", garage.wheelList.itemButtonList[1].data.Key);

        // After the switch to the loader, the plane holds six children: five clones and the hidden
        // template.
        new GameObject("tip").AddComponent<GarageChangeCarTip>().OnClick();
        Engine.Frame();
        Assert.Equal(6, row.plane.childCount);
        Assert.Equal(new Vector2(500, 100), row.plane.sizeDelta);
        ItemBuyButton[] buttons = row.list.ConvertAll(b => b.GetComponent<ItemBuyButton>()).ToArray();
        // Prices rise by 300 from a free first paint, which is the only one unlocked.
        Assert.Equal(new[] { "0", "300", "600", "900", "1200" }, System.Array.ConvertAll(buttons, b => b.priceText.text));
        Near(new Vector3(50 + 2 * 63, 0, 0), buttons[2].transform.localPosition);
        Assert.Same(garage.GetNowCar().paint_list[2], buttons[2].data);
        Assert.Same(garage.GetNowCar().wheel_list[1], garage.wheelList.itemButtonList[1].data);
        Assert.False(buttons[0].lockImage.activeSelf);
        Assert.True(buttons[1].lockImage.activeSelf);

        // 1000 coins buy the 300 paint, leaving 700, which is short of 1200, so the second click
        // changes nothing.
        buttons[1].OnClick();
        buttons[4].OnClick();
        Assert.Equal(700, User.money);
        Assert.False(buttons[1].lockImage.activeSelf);
        Assert.True(buttons[4].lockImage.activeSelf);
        // The bought paint is stored in the game data under its key.
        Main.Sington().GetGameDate().TryGetCustom("loader1_Paint2", out GDEItemData saved);
        Assert.True(saved.isunlcok);
    }

    [Fact]
    public void TheGarageTipSelectsItsButtonOpensTheFirstPurchaseOfferAndGoes()
    {
        // The tween keyed SpecialPanel, with its show position at Vector3.one, stands for the
        // first purchase offer.
        UITween offer = Ui<UITween>("offer");
        offer.key = "SpecialPanel";
        offer.showPosition = Vector3.one;
        new GameObject("TopBar").AddComponent<TopBarW>();
        ThreeStateButton tab = Ui<ThreeStateButton>("tab");
        tab.gameObject.AddComponent<Button>();
        Ui<Image>("RedPoint", tab);
        Ui<RectTransform>("SelectedImage", tab);
        tab.Reset();
        GarageTip tip = new GameObject("tip").AddComponent<GarageTip>();
        tip.targetButton = tab;
        Engine.Frame();

        // Clicking the tab selects it, turns off its red point, slides the offer to its show
        // position and removes the tip.
        tab._button.onClick.Invoke();
        Engine.Step(0.5f);
        Assert.True(tab.choosed && tab.selectedObj.activeSelf && !tab.redPoint.enabled);
        Assert.Equal(Vector3.one, offer.transform.localPosition);
        Assert.True(tip == null);

        tab.SetChoosed(false);
        tab._button.onClick.Invoke();
        Assert.True(!tab.selectedObj.activeSelf && tab.redPoint.enabled);
        tab.SetLight(false);
        Assert.False(tab.redPoint.gameObject.activeSelf);
        tab.SetResPoint(true);
        Assert.True(tab.redPoint.gameObject.activeSelf);
    }

    [Fact]
    public void TheShownVehicleTurnsByItselfWhenIdleAndByTheTouchAxis()
    {
        CarTouchRota rota = new GameObject("car").AddComponent<CarTouchRota>();
        // Left alone, the angle turns -3 per second and the shown angle follows behind it; Unity
        // reports the negative yaw as 360 plus that angle.
        Engine.Step(1f);
        Assert.Equal(-3f, rota.angle.y, 3);
        Assert.InRange(rota.nowAngle.y, -3f, -1f);
        Assert.Equal(360f + rota.nowAngle.y, rota.transform.eulerAngles.y, 2);

        // TX at 100, with auto turning off, moves the angle from -3 to -53 in a second.
        Engine.SetAxis("TX", 100);
        rota.useAutoRota = false;
        Engine.Step(1f);
        Assert.Equal(-53f, rota.angle.y, 2);
        // With touch turning off, only the auto turn applies: -53 - 3 = -56.
        rota.canRota = false;
        rota.useAutoRota = true;
        Engine.Step(1f);
        Assert.Equal(-56f, rota.angle.y, 2);

        NotificationCenter.DefaultCenter.PostNotification(rota, "ResetCamera");
        Assert.Equal(Vector3.zero, rota.angle);
    }

    static LevelListMaker Levels(int number, bool useYDir)
    {
        LevelListMaker maker = null;
        Engine.Build(() =>
        {
            maker = Ui<LevelListMaker>("levels");
            maker.copyLevel = Ui<RectTransform>("level", maker).gameObject;
            maker.pagebg = Ui<RectTransform>("page", maker).gameObject;
            maker.makeNumber = number;
            maker.useYDir = useYDir;
            maker.autoMaker = true;
            maker.positionOffset = new Vector2(5, 5);
        });
        Engine.Frame();
        return maker;
    }

    static Vector3 At(LevelListMaker maker, string name) { return maker.transform.Find(name).localPosition; }

    [Fact]
    public void LevelTilesFillPagesOfTenWithABackgroundPerPageAlsoWhenTheLastPageIsPartFull()
    {
        LevelListMaker across = Levels(25, false);
        // 25 levels in pages of ten need three pages, so 25 tiles plus 3 backgrounds make 28
        // children; pages are 1280 apart.
        Assert.Equal(28, across.transform.childCount);
        Near(new Vector3(2560, 0, 0), At(across, "page_2"));
        Assert.Null(across.transform.Find("page_3"));
        // Tiles fit five columns ten apart after the (5, 5) offset: level_7 is column 2, row 1, at
        // (25, 15), and level_24 is column 4, row 0 of page 2.
        Near(new Vector3(25, 15, 0), At(across, "level_7"));
        Near(new Vector3(2560 + 45, 5, 0), At(across, "level_24"));
        // GetLevelPage counts levels from 1: level 10 closes page 0 and level 11 opens page 1.
        Assert.Equal(0, across.GetLevelPage(10));
        Assert.Equal(1, across.GetLevelPage(11));

        // Down the y axis, 20 levels fill two pages; level_19 is column 4, row 1 of page 1, at
        // 1280 + 15.
        LevelListMaker down = Levels(20, true);
        Assert.Equal(22, down.transform.childCount);
        Near(new Vector3(0, 1280, 0), At(down, "page_1"));
        Near(new Vector3(45, 1295, 0), At(down, "level_19"));
    }

    [Fact]
    public void TheLevelPanelShowsAndHidesByItsTweensOrByScale()
    {
        LevelAndScenePanelControl scaled = new GameObject("scaled").AddComponent<LevelAndScenePanelControl>();
        // An empty tween array makes the panel show and hide by scale.
        scaled.uitween = new UITween[0];
        LevelAndScenePanelControl tweened = new GameObject("tweened").AddComponent<LevelAndScenePanelControl>();
        // With a tween, the panel moves between the show position and the hide position, which is
        // zero here.
        tweened.uitween = new[] { Ui<UITween>("panel") };
        tweened.uitween[0].showPosition = Vector3.one;
        Engine.Frame();

        scaled.Hide();
        Assert.Equal(Vector3.zero, scaled.transform.localScale);
        scaled.Show();
        Assert.True(scaled.isShow);
        Assert.Equal(Vector3.one, scaled.transform.localScale);
        tweened.Show();
        Engine.Step(0.5f);
        Assert.Equal(Vector3.one, tweened.uitween[0].transform.localPosition);
        tweened.Hide();
        Engine.Step(0.5f);
        Assert.False(tweened.isShow);
        Assert.Equal(Vector3.zero, tweened.uitween[0].transform.localPosition);
    }

    [Fact]
    public void NextLevelIsUnlockHidesItsObjectOnceTheNextLevelIsUnlocked()
    {
        // With level 2 unlocked, the first marker hides; at level 40 the next level has no data,
        // so that marker stays.
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        GameObject second = new GameObject("next");
        second.AddComponent<NextLevelIsUnlock>();
        Engine.Frame();
        User.nowlevel = 40;
        GameObject last = new GameObject("last");
        last.AddComponent<NextLevelIsUnlock>();
        Engine.Frame();
        Assert.True(!second.activeSelf && last.activeSelf);
    }

    [Fact]
    public void TheScrollbarsCloneHandleFollowsItsValueAndADragSetsTheValueAndMovesThePageDot()
    {
        Scrollbar bar = Ui<Scrollbar>("bar");
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
        bar.handleRect = Ui<Image>("handle", Ui<RectTransform>("area", bar)).rectTransform;
        // A 400-wide bar with size 0.25 gives a 100-wide handle and 300 of travel, from -150 at
        // value 0 to +150 at value 1.
        bar.size = 0.25f;
        bar.value = 1;
        ScrollbarAdjust adjust = bar.gameObject.AddComponent<ScrollbarAdjust>();
        adjust.Reset();
        // The touch area is three times the bar's height of 40, which is 120.
        adjust.expandScrollBarAreaValue = 3;
        PageSelect pages = new GameObject("levels").AddComponent<PageSelect>();
        pages.maxPage = 3;
        pages.scrollbar = bar;
        PagePoint1 dots = Ui<PagePoint1>("dots");
        dots.selector = pages;
        dots.choosePoint = Dot(20);
        dots.noChoosePoint = Dot(10);
        dots.xDistance = 30;
        dots.positionOffset = new Vector2(-30, 0);
        Engine.Frame();
        // The real handle's image is hidden, and the clone is the bar's target graphic.
        Assert.False(bar.handleRect.GetComponent<Image>().enabled);
        Assert.Equal(new Vector2(400, 120), adjust.expandArea.sizeDelta);
        Assert.Same(adjust.targetCloneHandle.GetComponent<Image>(), bar.targetGraphic);
        Assert.Equal(new Vector2(100, 40), adjust.targetCloneHandle.sizeDelta);
        Near(new Vector3(150, 0, 0), adjust.targetCloneHandle.anchoredPosition);
        Assert.Empty(dots.points);

        // A press far left puts the clone at -150 at once, while the value follows over the step.
        adjust.OnPointerDown(new PointerEventData(null) { position = new Vector2(-1000, 7) });
        Near(new Vector3(-150, 0, 0), adjust.targetCloneHandle.anchoredPosition);
        Engine.Step(0.2f);
        Assert.Equal(0f, bar.value, 4);
        Assert.Equal(3, dots.points.Count);
        // Three dots 30 apart from -30 put the third at 30; page 0 is chosen, and unchosen dots
        // are 10 × 10.
        Near(new Vector3(30, 0, 0), dots.points[2].transform.localPosition);
        Assert.Same(dots.choosePoint, dots.points[0].sprite);
        Assert.Equal(new Vector2(10, 10), dots.points[2].rectTransform.sizeDelta);
        // Dragging to x 75 gives (75 + 150) / 300 = 0.75; x 1000 clamps to 1.
        adjust.OnDrag(new PointerEventData(null) { position = new Vector2(75, 0) });
        Engine.Frame();
        Assert.Equal(0.75f, bar.value, 4);
        adjust.OnDrag(new PointerEventData(null) { position = new Vector2(1000, 0) });
        Engine.Frame();
        Assert.Equal(1f, bar.value, 4);
        // Release puts the clone back at +150, and the last page's dot becomes the chosen one at
        // 20 × 20.
        adjust.OnPointerUp(new PointerEventData(null) { position = new Vector2(1000, 0) });
        Engine.Frame();
        Near(new Vector3(150, 0, 0), adjust.targetCloneHandle.anchoredPosition);
        Assert.Same(dots.noChoosePoint, dots.points[0].sprite);
        Assert.Equal(new Vector2(20, 20), dots.points[2].rectTransform.sizeDelta);

        // Calling Creat again still leaves three dots; a handle as wide as the bar has no travel,
        // so the press leaves the value at 1.
        dots.Creat();
        bar.size = 1;
        adjust.OnPointerDown(new PointerEventData(null) { position = new Vector2(75, 0) });
        Engine.Frame();
        Assert.Equal(3, dots.points.Count);
        Assert.Equal(1f, bar.value);
    }
}
