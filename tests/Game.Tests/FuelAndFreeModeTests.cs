/*
 * Drives the fuel ("oil") system and free mode through the test engine's frames and steps, then
 * checks the saved data, the panels and the logged ad calls. Fuel writes the amount and the
 * next-unit time before a scene loads, so the game finds them when it starts. Stamp writes times
 * on the day-of-year clock that the 24-hour purchase is compared against. Each call to
 * FreeModeMenu rebuilds the menu's lock and panel into the lockInfo and pop fields, so a test can
 * change the stars between calls and read the new state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class FuelAndFreeModeTests : GameTest
{
    /// <summary>A time stamp on the 24-hour fuel purchase's scale (day of year × 86400 + seconds of the day), seconds from now.</summary>
    static string Stamp(double seconds)
    {
        // DateTime.Now is read once, so the day and the time of day come from the same instant;
        // reading it twice could straddle midnight.
        DateTime now = DateTime.Now;
        return (now.DayOfYear * 86400.0 + now.TimeOfDay.TotalSeconds + seconds).ToString();
    }

    /// <summary>Saved fuel as a player's would be: the amount and when the next unit was due, seconds from now.</summary>
    static void Fuel(float oil, double nextUnitIn)
    {
        Main.Sington().GetUserData().gameOil = oil;
        // With this flag set, the tests read back the seeded amount, as the first test's change
        // from 2 to 1.703 shows.
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        // This is seconds since 1970-01-01 in local time, plus the offset; a negative offset means
        // the unit was already due, so -60.5 is sixty and a half seconds overdue.
        PlayerPrefs.SetString("lastRemainTime_Oil", ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + nextUnitIn).ToString());
    }

    static float Oil() { return Main.Sington().GetUserData().gameOil; }

    static void OilAddCanvasPrefab()
    {
        // Registered as a factory, so canvas.WatchReward is wired whenever the game makes the
        // refill window.
        Engine.RegisterPrefab("OilAddCanvas", () =>
        {
            OilAddCanvas canvas = Ui<OilAddCanvas>("OilAddCanvas");
            canvas.WatchReward = Ui<RewardWatchAdButton>("WatchAd", canvas);
            return canvas.gameObject;
        });
    }

    [Fact]
    public void DrivingInFreeModeUsesFuelAndOnceItIsOutTheRefillWindowOpensAndAnAdRefillsItSoThePedalDrivesAgain()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        // Two units of fuel, with the next unit six seconds away, so no refill lands during the
        // first second of driving.
        Fuel(2, 6);
        OilAddCanvasPrefab();
        Engine.LoadScene("ingame");
        OiShowlPanel panel = null;
        AxisTouchButton pedal = null;
        Engine.Build(() =>
        {
            panel = Ui<OiShowlPanel>("OilPanel");
            pedal = new GameObject("Gas").AddComponent<AxisTouchButton>();
            pedal.axisName = "Vertical";
            pedal.gameObject.AddComponent<OilUseCheck>();
        });
        Engine.Frame();
        // The pointer is never released, so the pedal stays held for the rest of the test, also
        // after the refill.
        pedal.OnPointerDown(new PointerEventData(null));
        Engine.Step(1f);
        // 0.033 for each tenth of a second that the pedal was down (nine so far).
        Assert.Equal(1.703f, Oil(), 4);
        // The 1.703 left shows as a whole percent, 1%, while the fill is 1.703 / 100 = 0.01703.
        Assert.Equal("1%", panel.pesentText.text);
        Assert.Equal(0.01703f, panel.pesentImage.fillAmount, 5);
        Assert.Equal(0, Engine.Logs.FindAll(l => l.Contains("SDK: interstitial")).Count);

        // At 0.033 per tenth of a second, the remaining 1.703 lasts about 5.2 seconds, so six more
        // seconds empty the tank and log one interstitial.
        Engine.Step(6f);
        Assert.Equal(0f, Oil());
        Assert.Equal(1, Engine.Logs.FindAll(l => l.Contains("SDK: interstitial")).Count);
        // An empty tank zeroes the Vertical axis while the pointer is still down, and it clears
        // the drain flag.
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.False(OilAdder.GetSington().decreaseOil);
        OilAddCanvas canvas = Object.FindObjectOfType<OilAddCanvas>();
        Assert.True(canvas.garageButton.activeSelf);
        Assert.False(canvas.watchADsMask.activeSelf);

        // The reward ad destroys the window, which Unity's null check then reports, and sets the
        // fuel to 50.
        canvas.WatchReward.OnClickWatchVideo();
        Engine.Frame();
        Assert.True(canvas == null);
        Assert.Equal(50f, Oil());
        Engine.Step(1f);
        // The pedal is still held, so it drives again and draws from the 50.
        Assert.True(CrossPlatformInputManager.GetAxis("Vertical") > 0);
        Assert.True(Oil() < 50f);
    }

    [Fact]
    public void FuelRefillsForTheTimeTheGameWasClosedThenOneUnitWhenDueUpToTheMaximum()
    {
        // With 95 held and the next unit 60.5 seconds overdue, one step brings the fuel to the 100
        // cap with the clock at 00:00.
        Fuel(95, -60.5);
        Engine.LoadScene("LevelSelect");
        OiShowlPanel panel = Ui<OiShowlPanel>("OilPanel");
        Engine.Step(0.1f);
        Assert.Equal(100f, Oil());
        Assert.Equal("00:00", panel.remainText.text);

        // The game is closed and started again once the next unit is due.
        Object.DestroyImmediate(OilAdder.GetSington().gameObject);
        Fuel(40, -3);
        Engine.Step(0.1f);
        // Three seconds overdue adds one unit: 40 becomes 41, shown as 41%.
        Assert.Equal(41f, Oil());
        Assert.Equal("41%", panel.pesentText.text);
        // The clock for the following unit may lose a second during the step, so both readings
        // pass.
        Assert.Contains(panel.remainText.text, new[] { "05:59", "06:00" });

        // In a level the clock runs on but adds no fuel.
        Engine.LoadScene("ingame");
        Object.DestroyImmediate(OilAdder.GetSington().gameObject);
        // The same 60.5 seconds overdue that filled the tank in the menu adds nothing in the
        // ingame scene.
        Fuel(40, -60.5);
        Engine.Step(0.1f);
        Assert.Equal(40f, Oil());
    }

    [Fact]
    public void TheDayOfFuelIsUnpaidUntilTheStoreCompletesItThenNoFuelIsUsedUntilItsDayHasPassed()
    {
        OilAddCanvasPrefab();
        // 30 fuel, with the next unit six seconds off, so no timed refill reaches 100 before the
        // purchase.
        Fuel(30, 6);
        Engine.LoadScene("LevelSelect");
        OiShowlPanel panel = Ui<OiShowlPanel>("OilPanel");
        Engine.Frame();
        panel.OnBuyOil();
        Engine.Step(0.2f);
        OilAddCanvas canvas = Object.FindObjectOfType<OilAddCanvas>();
        // Opened from the menu, the window hides the garage choice and the waiting state, and
        // shows the ad reward and the day's price.
        Assert.False(canvas.garageButton.activeSelf);
        Assert.False(canvas.waitBuyButton.activeSelf);
        Assert.Equal("50%", canvas.watchAdAwardPesentText.text);
        Assert.Equal("$1.99", canvas.realMoneyText.text);

        // Starting the store purchase changes nothing; the fuel stays at 30 until BuySucceeded
        // reports completion.
        canvas.OnRealMoneyBuy();
        Engine.Step(1f);
        Assert.Equal(30f, Oil());
        canvas.BuySucceeded();
        Engine.Frame();
        Assert.True(canvas == null);
        // Completion fills the tank to 100, opens no interstitial and starts the 86400-second day,
        // of which a few seconds may pass before it is read.
        Assert.Equal(100f, Oil());
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
        Assert.InRange(OilAdder.GetSington().RemainTime_24Hour, 86390f, 86400f);

        // The drain flag is forced on to show that driving uses no fuel inside the bought day.
        OilAdder.GetSington().decreaseOil = true;
        Engine.Step(1f);
        Assert.Equal(100f, Oil());
        panel.OnBuyOil();
        Engine.Step(0.2f);
        canvas = Object.FindObjectOfType<OilAddCanvas>();
        // Reopened during the bought day, the window shows its waiting state instead of another
        // purchase.
        Assert.True(canvas.waitBuyButton.activeSelf);
        canvas.OnGarage();

        // Moving the end of the day to one second ago lets the next step expire the purchase: its
        // saved flag returns to 0 and fuel drains again.
        PlayerPrefs.SetString("futureTime_24Hour_Oil", Stamp(-1));
        Engine.Step(1f);
        Assert.Equal(0, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        // By now the earlier OnGarage call has gone to the Loading scene with Garage as the scene
        // to load.
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Garage", Loading.loadName);
        Assert.True(Oil() < 100f);
    }

    FreeModeLockInfo lockInfo;
    FreeModePopPanel pop;

    /// <summary>The menu's free-mode button with its lock, stars and tip, and the free-mode panel.</summary>
    void FreeModeMenu()
    {
        Engine.LoadScene("LevelSelect");
        // The wiring is done inside Engine.Build so the components find their fields already set.
        Engine.Build(() =>
        {
            lockInfo = Ui<FreeModeLockInfo>("FreeMode");
            lockInfo.destStarNumber = new[] { Ui<Text>("dest", lockInfo) };
            lockInfo.nowStarNumber = new[] { Ui<Text>("now", lockInfo) };
            lockInfo.freeModeObj = new[] { new GameObject("Lock") };
            pop = Ui<FreeModePopPanel>("FreeModePanel");
            // The tween's hide position of Vector3.one lets a test tell that the panel is hidden
            // from its position.
            eeGames.Widget.UITween tween = pop.gameObject.AddComponent<eeGames.Widget.UITween>();
            tween.key = "FreeModePanel";
            tween.hidePosition = Vector3.one;
            foreach (GameObject g in new[] { lockInfo.tip, pop.LockFreemodeImage, pop.nomalFreemodeImage }) g.SetActive(false);
        });
        Engine.Frame();
    }

    static void Stars(int levels)
    {
        // Gives levels 1 to levels three stars each, so Stars(19) totals 57 and Stars(20) totals
        // 60.
        for (int i = 1; i <= levels; i++) Main.Sington().GetNowLevelData(i).nowStars = 3;
    }

    [Fact]
    public void FreeModeStaysLockedShowingTheStarsUntilTheyReachTheNeededNumberThenUnlocksWithItsTip()
    {
        Stars(19);
        FreeModeMenu();
        // A locked start saves both flags as 0; the -1 default proves they were written.
        Assert.Equal(0, PlayerPrefs.GetInt("FreeModeIsUnLock", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode", -1));
        Assert.Equal("60", lockInfo.destStarNumber[0].text);
        Assert.Equal("57", lockInfo.nowStarNumber[0].text);
        Assert.Equal("60", pop.destStar3.text);
        Assert.Equal("57", pop.nowStar2.text);
        // The progress fill is 57 / 60 = 0.95.
        Assert.Equal(0.95f, pop.ProsessSliderImage.fillAmount, 4);
        Assert.Equal("$3.99", pop.freeModeFriceText.text);
        Assert.True(lockInfo.freeModeObj[0].activeSelf);
        Assert.False(lockInfo.tip.activeSelf);
        Assert.True(pop.LockFreemodeImage.activeSelf);
        Assert.False(pop.nomalFreemodeImage.activeSelf);

        // Twenty levels reach the 60 stars, so the rebuilt menu drops the lock, shows the tip and
        // saves the unlock.
        Stars(20);
        FreeModeMenu();
        Assert.False(lockInfo.freeModeObj[0].activeSelf);
        Assert.True(lockInfo.tip.activeSelf);
        Assert.True(pop.nomalFreemodeImage.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeModeIsUnLock"));
    }

    [Fact]
    public void TheFreeModePurchaseIsUnpaidUntilTheStoreCompletesItThenUnlocksWithoutTheStarTip()
    {
        FreeModeMenu();
        // With no stars, the mode can only be bought, and the lock image stays until BuySucceeded.
        pop.OnRealMoneyBuy();
        Engine.Step(1f);
        Assert.True(pop.LockFreemodeImage.activeSelf);
        pop.BuySucceeded();
        Engine.Step(0.5f);
        Assert.True(pop.nomalFreemodeImage.activeSelf);
        Assert.False(pop.LockFreemodeImage.activeSelf);
        // Vector3.one is the panel's hide position from FreeModeMenu, so the panel has closed
        // after the purchase.
        Near(Vector3.one, pop.transform.localPosition);
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);

        // A rebuilt menu reads the bought unlock: it shows no lock and no star tip.
        FreeModeMenu();
        Assert.False(lockInfo.freeModeObj[0].activeSelf);
        Assert.False(lockInfo.tip.activeSelf);
    }

    [Fact]
    public void TheSavedModeFlagPicksTheUiAndOnlyFreeModeUsesFuel()
    {
        FreeModeUI ui = null;
        Engine.Build(() =>
        {
            ui = new GameObject("ModeUI").AddComponent<FreeModeUI>();
            ui.freeModeUI = new[] { new GameObject("Free") };
            ui.nomalModeUI = new[] { new GameObject("Normal") };
            new GameObject("Gas").AddComponent<OilUseCheck>();
        });
        // Full throttle for a second in the default normal mode shows the normal UI and leaves the
        // fuel at 100.
        Engine.SetAxis("Vertical", 1);
        Engine.Step(1f);
        Assert.False(ui.freeModeUI[0].activeSelf);
        Assert.True(ui.nomalModeUI[0].activeSelf);
        Assert.Equal(100f, Oil());

        PlayerPrefs.SetInt("IsFreeMode", 1);
        // With the flag saved, the scene is reloaded and the objects are rebuilt, so they read the
        // flag afresh.
        Engine.LoadScene("ingame");
        ui = new GameObject("ModeUI").AddComponent<FreeModeUI>();
        ui.freeModeUI = new[] { new GameObject("Free") };
        ui.nomalModeUI = new[] { new GameObject("Normal") };
        new GameObject("Gas").AddComponent<OilUseCheck>();
        Engine.Step(1f);
        Assert.True(ui.freeModeUI[0].activeSelf);
        Assert.False(ui.nomalModeUI[0].activeSelf);
        Assert.True(Oil() < 100f);
    }

    [Fact]
    public void HintsShowOneAfterAnotherAndATextAlreadyQueuedIsIgnored()
    {
        // Hints are queued before any FreeModHit exists; the third call repeats the first text and
        // is dropped despite its longer time.
        FreeModHit.ShowHit("Free mode unlocked!", 1);
        FreeModHit.ShowHit("Drive anywhere");
        FreeModHit.ShowHit("Free mode unlocked!", 5);
        FreeModHit hit = Ui<FreeModHit>("Hit");
        hit.gameObject.AddComponent<eeGames.Widget.UITween>().showPosition = Vector3.one;
        Text text = Ui<Text>("Text", hit);
        Engine.Step(1f);
        Assert.Equal("Free mode unlocked!", text.text);
        Near(Vector3.one, hit.transform.localPosition);
        Engine.Step(0.8f);
        Assert.Equal("Drive anywhere", text.text);
        // By 4.8 seconds the hint is back at zero; the 5-second duplicate could not have started
        // before 1.8 seconds, so it would still be showing if it had been queued.
        Engine.Step(3f);
        Near(Vector3.zero, hit.transform.localPosition);
    }

    [Fact]
    public void TheConfigurationCountsTheStarsOfUnlockedLevelsAndKeepsTheModeUnlock()
    {
        // Levels 1 to 3 get three stars each, but only two of them count, level 2 among them since
        // it is unlocked here: 2 × 3 = 6.
        Stars(3);
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Assert.Equal(6, GameConfiguration.GetNowUnLockStar());
        Assert.False(GameConfiguration.GetModeUnlockState());
        GameConfiguration.SetUnlockMode();
        Assert.True(GameConfiguration.GetModeUnlockState());
    }
}
