/*
 * Checks Main, the singleton that serves the game's data records, against the shipped data: the
 * user's defaults, forty levels with ordered star times, four scenes, and the cars with their
 * paint and wheel lists. Values changed through the records are saved, so a new Main built after
 * the old one is destroyed reads them back. Reset_ methods restore the data file's value. Main
 * also opens a single exit prompt on escape outside the loading and ingame scenes.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameDataTests : GameTest
{
    [Fact]
    public void MainLoadsTheUserLevelSceneAndCarRecords()
    {
        Main main = Main.Sington();
        GDEUserDataData user = main.GetUserData();
        Assert.Equal(1000, user.money);
        Assert.Equal("scene1", user.nowScene);
        Assert.Equal(0, main.GetUserCarIndex());
        GDELevelDataData level = main.GetNowLevelData(user.nowlevel);
        Assert.True(level.isunlcok);
        // Each level's star times rise from g1st to g3st and stay under its Time.
        Assert.True(level.Time > level.g3st && level.g3st > level.g2st && level.g2st > level.g1st && level.g1st > 0);

        List<GDELevelDataData> levels = main.GetAnyData<GDELevelDataData>("LevelData");
        Assert.Equal(40, levels.Count);
        Assert.Equal("level1", levels[0].Key);
        Assert.Equal("level40", levels[39].Key);
        Assert.False(levels[1].isunlcok);
        Assert.Equal(new[] { "scene1", "scene2", "scene3", "scene4" }, main.GetKeysBySchema("SceneData"));

        GDECarData truck = main.GetAnyData<GDECarData>("Car")[0];
        Assert.Equal("Truck1", truck.Key);
        Assert.Equal(5, truck.paint_list.Count);
        Assert.True(truck.paint_list[0].isunlcok);
        Assert.False(truck.wheel_list[1].isunlcok);
    }

    [Fact]
    public void ChangedValuesAreReadBackByAFreshMain()
    {
        Main main = Main.Sington();
        main.GetUserData().money = 250;
        main.GetNowLevelData(1).nowStars = 3;
        // Destroying Main's object makes the next Main.Sington() build a new instance, which must
        // read the saved values.
        Object.DestroyImmediate(main.gameObject);

        Assert.NotSame(main, Main.Sington());
        Assert.Equal(250, Main.Sington().GetUserData().money);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
    }

    [Fact]
    public void ResetBringsBackTheDataFileValue()
    {
        GDEUserDataData user = Main.Sington().GetUserData();
        user.money = 5;
        user.Reset_money();
        Assert.Equal(1000, user.money);
        Assert.Equal(1000, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void ALevelMissingFromTheDataIsReadFromSavedDataOnly()
    {
        // Level 41 is beyond the forty in the data; its stars come only from this PlayerPrefs key.
        PlayerPrefs.SetInt("level41_nowStars", 2);
        GDELevelDataData level = Main.Sington().GetNowLevelData(41);
        Assert.Equal("level41", level.Key);
        Assert.Equal(2, level.nowStars);
        Assert.False(level.isunlcok);
    }

    [Fact]
    public void EscapeOpensOneExitPromptOutsideTheLoadingAndIngameScenes()
    {
        Engine.RegisterPrefab("ExitGame", () => new GameObject("ExitGame"));
        Engine.LoadScene("Cover");
        Main.Sington();
        Tap(KeyCode.Escape);
        // A second tap while the prompt is open adds neither a second prompt nor a second
        // interstitial.
        Tap(KeyCode.Escape);
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "ExitGame"));
        Assert.Single(Engine.Logs.FindAll(l => l.Contains("interstitial")));

        Engine.LoadScene("ingame");
        Tap(KeyCode.Escape);
        Assert.Null(GameObject.Find("ExitGame"));
    }
}
