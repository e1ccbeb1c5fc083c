/*
 * Checks the label, number and settings widgets and the pausing tips, driven by the test engine's
 * frames and steps, and reads sound calls from the engine's MasterAudio log lines. Coin labels
 * follow the user's money, either at once or by counting to it, and counting runs on while
 * TimeManager.scale is 0. The helpers build the pieces: MoneyLabel wires its label inside
 * Engine.Build, NumberFont gives each digit sprite its own width, and Chooser and Panel make
 * control choosers and tween panels. Tips pause the game and ignore clicks until their read time
 * has passed, then close and restore the time scale.
 */
using System.Collections.Generic;
using eeGames.Widget;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LabelsSettingsTipsTests : GameTest
{
    static Text Label(string text)
    {
        Text label = new GameObject("label").AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A moneyShow as the scene holds it: its label is set before it is enabled.</summary>
    static Text MoneyLabel()
    {
        Text label = null;
        Engine.Build(() =>
        {
            label = Label("");
            label.gameObject.AddComponent<moneyShow>().text = label;
        });
        return label;
    }

    // ---- coin labels and counting numbers ----

    [Fact]
    public void CoinLabelsShowTheMoneyAndCountToANewBalance()
    {
        Main.Sington().GetUserData().money = 100;
        // Coins shows the balance directly; the moneyShow counter starts at 100 and counts to each
        // new balance.
        Coins coins = new GameObject("coins").AddComponent<Coins>();
        coins.text = Label("");
        Text counter = MoneyLabel();
        Assert.Equal("100", counter.text);

        Main.Sington().GetUserData().money = 200;
        Engine.Step(0.5f);
        Assert.Equal("200", coins.text.text);
        // 0.73 seconds after the change, the counter is about a quarter of the way from 100 to
        // 200.
        Engine.Step(0.23f);
        Assert.InRange(int.Parse(counter.text), 124, 126);
        Engine.Step(0.8f);
        Assert.Equal("200", counter.text);
        // Reaching the balance plays the GetReward sound.
        Assert.Contains("Log: MasterAudio: play GetReward", Engine.Logs);
        Main.Sington().GetUserData().money = 300;
        Engine.Step(0.8f);
        // Disabling and enabling mid-count must not stop the counter from reaching later balances.
        counter.gameObject.SetActive(false);
        counter.gameObject.SetActive(true);
        Main.Sington().GetUserData().money = 400;
        Engine.Step(2f);
        Assert.Equal("400", counter.text);

        coins.OnShop();
        Engine.Step(1.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void WhilePausedTheCountRunsAndANewBalanceDuringItFollowsAfterIt()
    {
        Main.Sington().GetUserData().money = 100;
        // Game time is paused, yet the counter still counts.
        TimeManager.scale = 0;
        Text counter = MoneyLabel();
        Main.Sington().GetUserData().money = 200;
        Engine.Step(0.8f);
        Main.Sington().GetUserData().money = 300;
        Engine.Step(0.4f);
        // After 1.2 seconds the count is still on its way to 200; the 300 set during it is counted
        // to only after that.
        Assert.InRange(int.Parse(counter.text), 150, 199);
        Engine.Step(2f);
        Assert.Equal("300", counter.text);
    }

    [Fact]
    public void TextChangeAnimationCountsByTimeOrBySpeedAndEndsOnce()
    {
        Text label = Label("100");
        TextChangeAnimation anim = label.gameObject.AddComponent<TextChangeAnimation>();
        anim.soundName = "Count";
        int ends = 0;
        anim.ChangeNum(400, () => ends++);
        // Counting by time, 100 to 400 reaches the middle, 250, after half a second.
        Engine.Step(0.5f);
        Assert.InRange(int.Parse(label.text), 249, 250);
        // A new target takes over mid-count; afterwards the label reads 500, the end callback has
        // run once and the Count sound has stopped.
        anim.ChangeNum(500);
        Engine.Step(1.1f);
        Assert.Equal("500", label.text);
        Assert.Equal(1, ends);
        Assert.Contains("Log: MasterAudio: stop Count", Engine.Logs);

        // In speed mode the count runs with the time scale at 0, lands on 490 the next frame and
        // calls its end again.
        anim.isSpeedIncrease = true;
        anim.speed = 60;
        TimeManager.scale = 0;
        anim.ChangeNum(490, () => ends++);
        Engine.Step(0.06f);
        Assert.Equal("494", label.text);
        Engine.Frame();
        Assert.Equal("490", label.text);
        Assert.Equal(2, ends);

        anim.isSpeedIncrease = false;
        // With a prefix, the label reads x and the number; this end callback starts a second
        // count, so after both the label is x520 and ends is 3.
        anim.ChangeNum("x", 500, () => anim.ChangeNum("x", 520, () => ends++));
        Engine.Step(2.2f);
        Assert.Equal("x520", label.text);
        Assert.Equal(3, ends);
    }

    ImageNumberFont NumberFont(int slots)
    {
        ImageNumberFontData data = new GameObject("font data").AddComponent<ImageNumberFontData>();
        data.numberSpriteArray = new List<Sprite>();
        // Each digit sprite is named n plus its digit and is 20 + digit wide, so n7 is 27 wide.
        for (int i = 0; i < 10; i++) data.numberSpriteArray.Add(new Sprite { name = "n" + i, rect = new Rect(0, 0, 20 + i, 30) });
        data.dotSpriteArray = new List<Sprite> { new Sprite { name = "dot" } };
        data.dollarSpriteArray = new List<Sprite> { new Sprite { name = "dollar" } };
        ImageNumberFont font = new GameObject("font").AddComponent<ImageNumberFont>();
        font.fontData = data;
        for (int i = 0; i < slots; i++)
        {
            GameObject element = new GameObject("e");
            element.transform.SetParent(font.transform);
            // Every slot takes at least 50 of width.
            element.AddComponent<LayoutElement>().minWidth = 50;
            new GameObject("image").AddComponent<Image>().transform.SetParent(element.transform);
        }
        font.GetItems();
        return font;
    }

    static string Shown(ImageNumberFont font)
    {
        string shown = "";
        for (int i = 0; i < font.elements.Length; i++)
            shown += font.elements[i].activeSelf ? font.elementImages[i].sprite.name + " " : "_ ";
        return shown;
    }

    [Fact]
    public void ImageNumberFontLaysOutTheSpritesTrimsLeadingZerosAndFitsItsWidth()
    {
        ImageNumberFont font = NumberFont(5);
        // Filled from the right, leading zeros are dropped, so 007 is a lone n7 in the last slot,
        // sized to the sprite's 27 × 30.
        font.SetText("007");
        Assert.Equal("_ _ _ _ n7 ", Shown(font));
        Assert.Equal(new Vector2(27, 30), font.elementImages[4].rectTransform.sizeDelta);
        font.SetText("0");
        Assert.Equal("_ _ _ _ n0 ", Shown(font));

        font.fillinfoFromRight = false;
        font.limitWidth = 100;
        // From the left, $0.5x shows dollar, n0, dot and n5 and nothing for x; four slots × 50 =
        // 200 exceeds the 100 limit, so the scale is 100 / 200 = 0.5.
        font.SetText("$0.5x");
        Assert.Equal("dollar n0 dot n5 _ ", Shown(font));
        Near(Vector3.one * 0.5f, font.transform.localScale);
        // 09 keeps its zero's slot but hides it, and two slots fit the limit, so the scale is 1
        // again.
        font.SetText("09");
        Assert.Equal("_ n9 _ _ _ ", Shown(font));
        Near(Vector3.one, font.transform.localScale);
    }

    static Image Bar(string name) { return new GameObject(name).AddComponent<Image>(); }

    [Fact]
    public void ImageSlotShowsCurrentAndTargetOutOfMaxAndWarnsNearFull()
    {
        ImageSlot slot = new GameObject("slot").AddComponent<ImageSlot>();
        slot.integeter = true;
        slot.text = Label("");
        slot.currentImage = Bar("current");
        slot.targetImage = Bar("target");
        slot.currentPoleImage = Bar("current pole");
        slot.targetPoleImage = Bar("target pole");
        slot.colorChangeImage = Bar("colour");
        slot.normalColor = Color.green;
        slot.warningColor = Color.red;
        slot.targetPoleEndLocalPosition = new Vector3(400, 0, 0);
        slot.warningImage = Bar("warning");
        slot.warningFillValue = new Vector2(0.9f, 1f);
        slot.maxSlot = 1;

        // Init(120, 90) sets the target fill to 90 / 120 = 0.75 and puts its pole at 0.75 × 400 =
        // 300.
        slot.Init(120, 90);
        Assert.Equal(0.75f, slot.targetImage.fillAmount);
        Near(new Vector3(300, 0, 0), slot.targetPoleImage.transform.localPosition);
        Near(Vector3.zero, slot.currentPoleImage.transform.localPosition);
        // 60 of 120 fills half, moves the current pole to 200 and blends green and red halfway.
        slot.FreshInfo(60);
        Assert.Equal("60/90t", slot.text.text);
        Assert.Equal(0.5f, slot.currentImage.fillAmount);
        Near(new Vector3(200, 0, 0), slot.currentPoleImage.transform.localPosition);
        Near(new Color(0.5f, 0.5f, 0, 1), slot.colorChangeImage.color);
        // At half, the warning stays at scale zero; 150 over the 120 maximum fills to 1, inside
        // the 0.9 to 1 range, and the warning shows.
        Engine.Frame();
        Near(Vector3.zero, slot.warningImage.transform.localScale);
        slot.FreshInfo(150);
        Engine.Frame();
        Assert.Equal(1f, slot.currentImage.fillAmount);
        Near(Vector3.one, slot.warningImage.transform.localScale);
    }

    [Fact]
    public void FrameImageAnimationShowsOneFrameAtATime()
    {
        FrameImageAnimation anim = new GameObject("anim").AddComponent<FrameImageAnimation>();
        anim.framesParent = anim.transform;
        for (int i = 0; i < 3; i++) new GameObject("frame").transform.SetParent(anim.transform);
        anim.GetFrames();
        // Frames advance on unscaled time, so they run with the time scale at 0.
        anim.frameInterval = 0.09f;
        anim.ignoreTimeScale = true;
        TimeManager.scale = 0;
        Engine.Frame();
        Assert.Equal(0, anim.currentStateIndex);
        Engine.Step(0.08f);
        Assert.Equal(1, anim.currentStateIndex);
        // Only the current frame has scale one.
        Near(Vector3.zero, anim.frames[0].localScale);
        Near(Vector3.one, anim.frames[1].localScale);
        // With three frames, the index wraps back to 0.
        Engine.Step(0.2f);
        Assert.Equal(0, anim.currentStateIndex);
    }

    [Fact]
    public void RewardResponsesAddTheCoinsAndCountTheLabelsAfterTheFlyingPlus()
    {
        Main.Sington().GetUserData().money = 1000;
        RewardResponses reward = new GameObject("reward").AddComponent<RewardResponses>();
        // With no animation set, the coins are added at once.
        reward.CoinReward(50);
        Assert.Equal(1050, Main.Sington().GetUserData().money);

        reward.cashAnim = new GameObject("cash");
        reward.cashAnim.AddComponent<GetRewardAnim>().animTime = 1;
        reward.cashAnimText = Label("");
        reward.TargetText = Label("100");
        reward.TargetTotalText = Label("500");
        reward.TargetMultiText = Label("x1");
        Engine.Frame();
        // With the flying plus set, the label reads +20, and the money is 1070 once the 1-second
        // flight is done.
        reward.CoinReward(20);
        Assert.Equal("+20", reward.cashAnimText.text);
        Engine.Step(1.1f);
        Assert.Equal(1070, Main.Sington().GetUserData().money);

        // Adds 100, the value in TargetText, at once and shows +100.
        reward.CoinRewardWithAnim();
        Assert.Equal(1170, Main.Sington().GetUserData().money);
        Assert.Equal("+100", reward.cashAnimText.text);
        Engine.Step(1.5f);
        // After the flight the multiplier reads x2 and the total counts toward 600; by 2.2 seconds
        // the target shows 100 doubled, the total is 500 + 100, and the object is off.
        Assert.Equal("x2", reward.TargetMultiText.text);
        Assert.InRange(int.Parse(reward.TargetTotalText.text), 540, 560);
        Engine.Step(0.7f);
        Assert.Equal("200", reward.TargetText.text);
        Assert.Equal("600", reward.TargetTotalText.text);
        Assert.False(reward.gameObject.activeSelf);
    }

    // ---- settings ----

    [Fact]
    public void SettingsSwitchSoundAndMusicAndKeepTheScreenAwakeWhileFocused()
    {
        // A mixer volume of 0 turns the sound toggle off at start, though it was set on; music
        // stays on.
        PersistentAudioSettings.MixerVolume = 0;
        SoundSetting setting = new GameObject("settings").AddComponent<SoundSetting>();
        setting.sound = new GameObject("sound").AddComponent<Toggle>();
        setting.music = new GameObject("music").AddComponent<Toggle>();
        setting.sound.isOn = setting.music.isOn = true;
        setting.music.onValueChanged.AddListener(setting.OnMusic);
        setting.sound.onValueChanged.AddListener(setting.OnSound);
        Engine.Frame();
        Assert.False(setting.sound.isOn);
        Assert.True(setting.music.isOn);
        // Music off sets its volume to 0, and sound on sets the mixer to 1.
        setting.music.onValueChanged.Invoke(false);
        setting.sound.onValueChanged.Invoke(true);
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);

        MasterAudioPlaySound play = setting.gameObject.AddComponent<MasterAudioPlaySound>();
        play.audioGroupName = "Click";
        play.PlaySound();
        Assert.Contains("Log: MasterAudio: play Click", Engine.Logs);
        // ButtonSoundOnClick gives the AudioSource its clip without looping and plays it on a
        // press, again after a Stop.
        ButtonSoundOnClick click = setting.gameObject.AddComponent<ButtonSoundOnClick>();
        click.click = new AudioClip();
        Engine.Frame();
        Assert.Same(click.click, setting.GetComponent<AudioSource>().clip);
        Assert.False(setting.GetComponent<AudioSource>().loop);
        click.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
        Assert.True(setting.GetComponent<AudioSource>().isPlaying);
        setting.GetComponent<AudioSource>().Stop();
        click.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
        Assert.True(setting.GetComponent<AudioSource>().isPlaying);

        GameObject sleep = new GameObject("sleep");
        sleep.AddComponent<ScreenSleepManager>();
        GameObject copy = new GameObject("copy");
        copy.AddComponent<ScreenSleepManager>();
        Engine.Frame();
        // The second ScreenSleepManager is destroyed, leaving one.
        Assert.True(copy == null);
        // Focus and resume keep the screen awake; pause and quit hand it back to the system
        // setting.
        sleep.SendMessage("OnApplicationFocus", true);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        sleep.SendMessage("OnApplicationPause", true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        sleep.SendMessage("OnApplicationPause", false);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        sleep.SendMessage("OnApplicationQuit");
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

        SetScreen screen = null;
        Engine.Build(() =>
        {
            screen = new GameObject("screen").AddComponent<SetScreen>();
            screen.designedWidth = 640;
            screen.designedHight = 400;
        });
        // For a 640 × 400 design, the mobile scale keeps the 400 height and logs the 710 width it
        // picks; the design scale sets 640 × 400 exactly.
        Assert.Contains("Log: SetMobileResolutionScale:710:400", Engine.Logs);
        Assert.Equal(710, Screen.width);
        Assert.Equal(400, Screen.height);
        screen.setType = SetScreen.SetScreenType.SetDesignResolutionScale;
        screen.Set();
        Assert.Equal(640, Screen.width);
        Assert.Equal(400, Screen.height);
    }

    static CtrlChoose Chooser(string name, int schemes)
    {
        CtrlChoose choose = new GameObject(name).AddComponent<CtrlChoose>();
        choose.yess = new GameObject[0];
        choose.controlTypes = new GameObject[schemes];
        for (int i = 0; i < schemes; i++) choose.controlTypes[i] = new GameObject(name + i);
        return choose;
    }

    static string Active(GameObject[] objects)
    {
        string active = "";
        // Reads each object as 1 if active and 0 if not, so 100 means only the first of three is
        // active.
        foreach (GameObject go in objects) active += go.activeSelf ? "1" : "0";
        return active;
    }

    [Fact]
    public void CtrlChooseSavesTheSchemeAndEveryListenerShowsOnlyItsControls()
    {
        CtrlChoose menu = Chooser("menu", 3);
        menu.yess = new[] { new GameObject("yes0"), new GameObject("yes1"), new GameObject("yes2") };
        menu.firstSetControlType = new GameObject("first");
        menu.hasSetControlType = new GameObject("has");
        CtrlChoose car = Chooser("car", 3);
        Engine.Frame();
        // On first start type 0 is saved, the first-time object shows, and the car chooser shows
        // only its first scheme.
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType", -1));
        Assert.True(menu.firstSetControlType.activeSelf);
        Assert.False(menu.hasSetControlType.activeSelf);
        Assert.Equal("100", Active(car.controlTypes));

        // Choose3 saves type 2, and both choosers switch, the menu's ticks included.
        menu.Choose3();
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal("001", Active(menu.yess));
        Assert.Equal("001", Active(car.controlTypes));
        menu.Choose2();
        Assert.Equal("010", Active(menu.controlTypes));

        // A chooser made later reads the saved type 1 and shows its already-set object and its
        // second scheme.
        CtrlChoose next = Chooser("next", 3);
        next.hasSetControlType = new GameObject("has again");
        next.hasSetControlType.SetActive(false);
        Engine.Frame();
        Assert.True(next.hasSetControlType.activeSelf);
        Assert.Equal("010", Active(next.controlTypes));
    }

    // ---- tips ----

    [Fact]
    public void ATipPausesTheGameUntilAClickAfterItsReadTime()
    {
        Tip tip = new GameObject("tip").AddComponent<Tip>();
        Engine.Frame();
        // A tip stops the game's time at once.
        Assert.Equal(0f, Time.timeScale);
        // A click before the read time is ignored; one after a second closes the tip and time runs
        // again.
        Tap(KeyCode.Mouse0);
        Assert.False(tip == null);
        Engine.Step(1f);
        Tap(KeyCode.Mouse0);
        Assert.True(tip == null);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Counts the TipRead messages that the notification centre posts to it by name.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public int calls;
        void TipRead() { calls++; }
    }

    [Fact]
    public void ATipThatNeedsItsButtonPostsItsMessageOnlyAfterTheReadTime()
    {
        Listener listener = new GameObject("listener").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "TipRead");
        Tip tip = new GameObject("tip").AddComponent<Tip>();
        // With its button required, the button's message goes out only after the 0.5-second read
        // time, and screen clicks do not close the tip.
        tip.requireClickButton = true;
        tip.clickSendMessage = "TipRead";
        tip.readTime = 0.5f;
        Engine.Frame();
        tip.OnClickSendMessage();
        Assert.Equal(0, listener.calls);
        Engine.Step(0.5f);
        Tap(KeyCode.Mouse0);
        Assert.False(tip == null);
        tip.OnClickSendMessage();
        // The message reaches the listener once, the tip closes and TimeManager's scale is back to
        // 1.
        Engine.Frame();
        Assert.Equal(1, listener.calls);
        Assert.True(tip == null);
        Assert.Equal(1f, TimeManager.scale);
    }

    [Fact]
    public void DelayShowTipShowsItsTipAfterTheDelayAndPausesUntilAClick()
    {
        GameObject level = new GameObject("level");
        DelayShowTip delay = new GameObject("delay").AddComponent<DelayShowTip>();
        delay.transform.SetParent(level.transform);
        delay.tip = new GameObject("tip");
        delay.tip.transform.SetParent(delay.transform);
        delay.delayTime = 2;
        Engine.Step(1.9f);
        Assert.False(delay.tip.activeSelf);
        Engine.Step(0.2f);
        // The tip appears between 1.9 and 2.1 seconds and sets TimeManager's scale to 0.
        Assert.True(delay.tip.activeSelf);
        Assert.Equal(0f, TimeManager.scale);
        // As with Tip, an early click is ignored and one after a second hides the tip, which stays
        // under its delay object.
        Tap(KeyCode.Mouse0);
        Assert.True(delay.tip.activeSelf);
        Engine.Step(1f);
        Tap(KeyCode.Mouse0);
        Assert.False(delay.tip.activeSelf);
        Assert.Same(delay.transform, delay.tip.transform.parent);
        Assert.Equal(1f, TimeManager.scale);
    }

    static UITween Panel(string key)
    {
        UITween tween = new GameObject(key).AddComponent<UITween>();
        tween.key = key;
        tween.hidePosition = new Vector3(0, -500, 0);
        // Panels start at their hide position, 500 below, so a shown panel is at zero.
        tween.transform.localPosition = tween.hidePosition;
        return tween;
    }

    [Fact]
    public void TipCtrlAlternatesItsTwoTipsAndHelpGoesBackToTheCover()
    {
        UITween tip1 = Panel("Tip1"), tip2 = Panel("Tip2");
        new GameObject("tips").AddComponent<TipCtrl>();
        Engine.Step(0.5f);
        // Which tip shows first is not fixed, so the one at zero is taken as the first.
        UITween first = tip1.transform.localPosition == Vector3.zero ? tip1 : tip2;
        UITween second = first == tip1 ? tip2 : tip1;
        Near(second.hidePosition, second.transform.localPosition);
        // Every 4 seconds the other tip takes the shown place.
        Engine.Step(4f);
        Near(Vector3.zero, second.transform.localPosition);
        Near(first.hidePosition, first.transform.localPosition);
        Engine.Step(4f);
        Near(Vector3.zero, first.transform.localPosition);

        UITween help = Panel("Help");
        HelpCtrl helpCtrl = help.gameObject.AddComponent<HelpCtrl>();
        Engine.Step(0.5f);
        Near(Vector3.zero, help.transform.localPosition);
        // HelpCtrl shows its panel on start, and OnBack loads the Cover scene within 1.1 seconds.
        helpCtrl.OnBack();
        Engine.Step(1.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}
