/*
 * Checks scene switching: a change covered by a fade that still completes with TimeManager.scale
 * at 0, and a load that passes through a registered "Loading" scene to its target. That load logs
 * an interstitial request only when it starts from a scene listed on the loading screen.
 */
using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTest
{
    [Fact]
    public void ChangeSceneGoesOnBehindAFadeAlsoWhilePaused()
    {
        Engine.LoadScene("Cover");
        TimeManager.scale = 0;
        // With a 2 s change the scene swaps between 0.9 and 1.1 s, and the previous name is kept
        // in lastSceneName.
        ChangeScene.StartChange("Shop", 2f);
        Engine.Step(0.9f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Engine.Step(0.2f);
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal("Cover", ChangeScene.lastSceneName);
        Engine.Step(1f);
        Assert.Null(GameObject.Find("FadeEffect"));
    }

    [Fact]
    public void LoadingPassesThroughTheLoadingSceneToTheTarget()
    {
        Engine.RegisterScene("Loading", () =>
        {
            GameObject screen = new GameObject("Loading");
            screen.AddComponent<LoadingAnimate>().loading = screen.AddComponent<Loading>();
            // Only "Shop" is listed, so the second load from "Cover" adds no further interstitial
            // log and the count stays at one.
            screen.AddComponent<LoadAD>().loadAdSceneNames = new[] { "Shop" };
        });
        Engine.LoadScene("Shop");
        Loading.LoadScene("Garage", "Loading");
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Shop", ChangeScene.lastSceneName);
        Engine.Step(1.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal("Garage", Loading.loadName);
        Assert.Single(Engine.Logs.FindAll(l => l.Contains("SDK: interstitial")));

        Engine.LoadScene("Cover");
        Loading.LoadScene("Garage", "Loading");
        Engine.Step(1.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Single(Engine.Logs.FindAll(l => l.Contains("SDK: interstitial")));
    }
}
