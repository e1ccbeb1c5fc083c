/*
 * Builds the five-day bonus window from saved PlayerPrefs, presses its claim and ad buttons, steps
 * time, and checks coins, the saved keys and which days show as taken. Window must run first: it
 * seeds the prefs and money, builds the scene and runs one frame, and it sets the control field
 * that Day and Taken read. Two more tests cover DayBonusData filling each day from its table, and
 * the older DailyBonusCtrl window, which keeps its own "DailyBouns" key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class DailyBonusTests : GameTest
{
    /// <summary>
    /// Read once when the class loads, then compared with the "NowDay" the control saves on a
    /// claim.
    /// </summary>
    static readonly int today = DateTime.Now.DayOfYear;
    DailyBonusControl control;

    /// <summary>
    /// The object is made with a RectTransform, so asking for a RectTransform returns that one; any
    /// other type is added.
    /// </summary>
    static T Child<T>(string name, Component parent) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The reward text gets a GetRewardAnim aimed at its own transform; the first claim test then
    /// looks for a clone named "nomalReward(Clone)".
    /// </summary>
    static Text Flying(string name, Component parent)
    {
        Text text = Child<Text>(name, parent);
        text.gameObject.AddComponent<GetRewardAnim>().targetText = text.transform;
        return text;
    }

    /// <summary>
    /// dayList is typed as OneDayItem, but Window only adds CoinItems, so the cast holds after
    /// Window has run.
    /// </summary>
    CoinItem Day(int i) { return (CoinItem)control.dayList[i]; }

    /// <summary>
    /// The five-day bonus window as the scene holds it, with the player's saved state; each day pays 100
    /// coins, and 200 more by ad, through RewardResponses. One frame runs its Start.
    /// </summary>
    void Window(int savedDay, int dayNumber, int got = 0, int gotAd = 0, DailyBonusControl.loopType loop = DailyBonusControl.loopType.restart)
    {
        // "NowDay" is a day of the year; tests pass today, an earlier day, or 0 for a player who
        // has never claimed.
        PlayerPrefs.SetInt("NowDay", savedDay);
        PlayerPrefs.SetInt("DayNumber", dayNumber);
        PlayerPrefs.SetInt("HasGotReward", got);
        PlayerPrefs.SetInt("HasGotADsReward", gotAd);
        // Money is reset on each build, so one claim reads 1100 and one ad reward reads 1200.
        Main.Sington().GetUserData().money = 1000;
        Engine.Build(() =>
        {
            RewardResponses reward = new GameObject("reward").AddComponent<RewardResponses>();
            control = new GameObject("bonus").AddComponent<DailyBonusControl>();
            control.dayLoop = loop;
            control.getRewardButton = Child<Button>("get", control);
            control.watchAdToGetMoreReward = Child<RewardWatchAdButtonItem>("watch", control);
            control.dayList = new List<OneDayItem>();
            for (int i = 0; i < 5; i++)
            {
                CoinItem day = Child<CoinItem>("day" + i, control);
                day.nomalRewardShow = Child<RectTransform>("nomal", day).gameObject;
                day.ADRewardShow = Child<RectTransform>("ad", day).gameObject;
                day.hasGotRewardShow = Child<RectTransform>("got", day).gameObject;
                day.nomalReward = Flying("nomalReward", day);
                day.ADReward = Flying("ADReward", day);
                day.icon = Child<Image>("icon", day);
                day.icon2 = Child<Image>("icon2", day);
                day.dayText = Child<Text>("dayText", day);
                day.todayReward = new UnityEvent();
                // Every day pays through the same RewardResponses; which day's event fires is up
                // to the control.
                day.todayReward.AddListener(() => reward.CoinReward(100));
                day.watchADsReward = new UnityEvent();
                day.watchADsReward.AddListener(() => reward.CoinReward(200));
                control.dayList.Add(day);
            }
        });
        Engine.Frame();
    }

    static int Money() { return Main.Sington().GetUserData().money; }

    string Taken()
    {
        string taken = "";
        // One character per day, e.g. "xx---" means days 0 and 1 show their got marker.
        for (int i = 0; i < 5; i++) taken += Day(i).hasGotRewardShow.activeSelf ? "x" : "-";
        return taken;
    }

    // ---- daily bonus ----

    [Fact]
    public void TheFirstDayClaimPaysTheDayAfterItsAnimationOnceAndOffersTheAd()
    {
        // A fresh player: DayNumber -1 becomes 0 when Start runs, and day 0 is labelled "Today".
        Window(0, -1);
        Assert.Equal(0, PlayerPrefs.GetInt("DayNumber"));
        Assert.Equal("Today", Day(0).dayText.text);
        Assert.Equal("-----", Taken());
        Near(Vector3.one, control.getRewardButton.transform.localScale);

        control.getRewardButton.onClick.Invoke();
        // One second in, the flying text exists but no coins are paid; the 100 arrives by 2.1 s.
        Engine.Step(1f);
        Assert.NotNull(GameObject.Find("nomalReward(Clone)"));
        Assert.Equal(1000, Money());
        Engine.Step(1.1f);
        Assert.Equal(1100, Money());
        Assert.Equal(1, PlayerPrefs.GetInt("HasGotReward"));
        Assert.Equal(today, PlayerPrefs.GetInt("NowDay"));
        Near(Vector3.zero, control.getRewardButton.transform.localScale);
        Near(Vector3.one, control.watchAdToGetMoreReward.transform.localScale);
        Assert.True(Day(0).ADRewardShow.activeSelf);
        Assert.True(Day(0).GetComponent<AudioSource>().isPlaying);

        // A second claim on the same day pays nothing: money stays 1100 after another 2.1 s.
        control.OnClickGetRewards();
        Engine.Step(2.1f);
        Assert.Equal(1100, Money());
    }

    [Fact]
    public void TheAdAfterTheClaimPaysTheAdRewardOnceAndHidesBothButtons()
    {
        // Claimed today on day 2, so days 0 and 1 show as taken, the claim button is hidden and
        // the ad is offered.
        Window(today, 2, 1);
        Assert.Equal("xx---", Taken());
        Assert.True(Day(2).ADRewardShow.activeSelf);
        Near(Vector3.zero, control.getRewardButton.transform.localScale);

        // The dialog prefab and its "FWindow" root are provided so the no-ad message can be shown
        // and read.
        new GameObject("FWindow", typeof(RectTransform));
        Engine.RegisterPrefab("Dialog", () => Ui<InfoWindowsCtrl>("Dialog").gameObject);
        // With no ad ready, pressing watch only opens the connection dialog and pays nothing.
        SDKManager.Instance().rewardAdReady = false;
        Engine.Frame();
        control.watchAdToGetMoreReward.OnClickWatchVideo();
        Assert.Equal("Please check your internet connection", Object.FindObjectOfType<InfoWindowsCtrl>().info.text);
        SDKManager.Instance().rewardAdReady = true;
        Engine.Frame();
        control.watchAdToGetMoreReward.OnClickWatchVideo();
        // Only the ad reward is paid: 1000 + 200 = 1200, and day 2 now shows as taken.
        Engine.Step(2.1f);
        Assert.Equal(1200, Money());
        Assert.Equal(1, PlayerPrefs.GetInt("HasGotADsReward"));
        Assert.Equal("xxx--", Taken());
        Near(Vector3.zero, control.getRewardButton.transform.localScale);
        Near(Vector3.zero, control.watchAdToGetMoreReward.transform.localScale);
    }

    /// <summary>
    /// Rows: a claim yesterday on day 2 moves to day 3; a skipped day resets to 0; yesterday on the
    /// last day (4) restarts at 0, or stays on 4 with continueLastDay.
    /// </summary>
    [Theory]
    [InlineData(1, 2, DailyBonusControl.loopType.restart, 3)]
    [InlineData(2, 2, DailyBonusControl.loopType.restart, 0)]
    [InlineData(1, 4, DailyBonusControl.loopType.restart, 0)]
    [InlineData(1, 4, DailyBonusControl.loopType.continueLastDay, 4)]
    public void ANewDayGoesOnAfterYesterdayRestartsAfterASkippedDayAndLoopsAfterTheLast(int daysAgo, int dayNumber, DailyBonusControl.loopType loop, int expected)
    {
        Window(DateTime.Now.AddDays(-daysAgo).DayOfYear, dayNumber, 1, 1, loop);
        Assert.Equal(expected, PlayerPrefs.GetInt("DayNumber"));
        // A second check after Start leaves the day and both claim flags unchanged.
        control.CheckIsNewDay();
        Assert.Equal(expected, PlayerPrefs.GetInt("DayNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("HasGotReward") + PlayerPrefs.GetInt("HasGotADsReward"));
        // E.g. expected 3 gives "xxx--": the days before today show as taken.
        Assert.Equal("xxxxx".Substring(0, expected).PadRight(5, '-'), Taken());
        Assert.Equal("Today", Day(expected).dayText.text);
        Near(Vector3.one, control.getRewardButton.transform.localScale);
    }

    [Fact]
    public void DayBonusDataFillsEachDayFromItsTable()
    {
        Window(today, 0, 1);
        DayBonusData data = new GameObject("data").AddComponent<DayBonusData>();
        // Day i pays 100·i and 200·i by ad, and its icon rect is (10 + i) by 20, so day 3 should
        // show "+300", "+600" and a 13 by 20 icon.
        data.datDatas = new DayBonusData.dayData[5];
        for (int i = 0; i < 5; i++)
            data.datDatas[i] = new DayBonusData.dayData { moneyicon = new Sprite { rect = new Rect(0, 0, 10 + i, 20) }, money = 100 * i, aDMoney = 200 * i, dayname = "DAY" + (i + 1) };
        Engine.Frame();
        data.FreshData();
        Assert.Same(data.datDatas[3].moneyicon, Day(3).icon2.sprite);
        Assert.Equal(new Vector2(13, 20), Day(3).icon.rectTransform.sizeDelta);
        Assert.Equal("+300", Day(3).nomalReward.text);
        Assert.Equal("+600", Day(3).ADReward.text);
        Assert.Equal("DAY4", Day(3).dayText.text);
    }

    /// <summary>
    /// Builds the older window with a close button and five day items whose got markers start
    /// hidden.
    /// </summary>
    DailyBonusCtrl OlderWindow()
    {
        DailyBonusCtrl window = null;
        Engine.Build(() =>
        {
            window = new GameObject("daily").AddComponent<DailyBonusCtrl>();
            window.closeButton = new GameObject("close");
            window.list = new DayItem[5];
            for (int i = 0; i < 5; i++)
            {
                window.list[i] = new GameObject("day" + i).AddComponent<DayItem>();
                window.list[i].hasGet = new GameObject("got");
                window.list[i].hasGet.SetActive(false);
            }
        });
        Engine.Frame();
        return window;
    }

    [Fact]
    public void TheOlderWindowShowsAfterASecondAdvancesANewDayAnimatesItAndCloses()
    {
        // Counter 1 and a visit yesterday, so opening should advance to 2 and stamp today.
        PlayerPrefs.SetInt("DailyBouns", 1);
        PlayerPrefs.SetInt("NowDay", DateTime.Now.AddDays(-1).DayOfYear);
        DailyBonusCtrl window = OlderWindow();
        // The window starts far off screen and slides in after one second.
        Near(new Vector3(0, -10000, 0), window.transform.localPosition);
        Engine.Step(1f);
        Near(Vector3.zero, window.transform.localPosition);
        Assert.Equal(2, PlayerPrefs.GetInt("DailyBouns"));
        Assert.Equal(today, PlayerPrefs.GetInt("NowDay"));
        Assert.True(window.list[1].hasGet.activeSelf);
        Assert.False(window.list[2].hasGet.activeSelf);
        // The newly reached day is still scaling up, and the close button waits until it reaches
        // full size.
        Assert.True(window.list[2].transform.localScale.x < 1);
        Assert.False(window.closeButton.activeSelf);
        Engine.Step(1f);
        Near(Vector3.one, window.list[2].transform.localScale);
        Assert.True(window.closeButton.activeSelf);
        window.Close();
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<DailyBonusCtrl>());

        // Reopening on the same day does not advance the counter; day 2 shows as got at once and
        // the close button is already active.
        window = OlderWindow();
        Engine.Step(1f);
        Assert.Equal(2, PlayerPrefs.GetInt("DailyBouns"));
        Assert.True(window.list[2].hasGet.activeSelf);
        Near(Vector3.one, window.list[2].transform.localScale);
        Assert.True(window.closeButton.activeSelf);
    }
}
