/*
 * Exercises the screenshot feature end to end on the real persistent data folder. It covers taking
 * a shot, the preview that saves or discards it, the browser that pages through and deletes shots,
 * and the one-shot-a-second limit per camera. xUnit builds a new instance for each test, so the
 * constructor re-registers the manager's prefab factory and rebuilds the browser button and the
 * demo with one camera each time. Tests reach the manager through Instance() and check files in
 * Folder, the preview, Time.timeScale and text fields.
 */
using System.IO;
using MobileScreenshot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenshotTests : GameTest
{
    MobileScreenshotBrowerButton browser;
    MobileScreenshotDemo demo;

    /// <summary>
    /// Shots are counted here as files in the product-named folder under the persistent data path.
    /// </summary>
    static string Folder { get { return Path.Combine(Application.persistentDataPath, Application.productName); } }

    static MobileScreenshotElement Element(string name, Transform parent)
    {
        Image image = Ui<Image>(name, parent);
        // 640 by 360, the size the browsed texture is later expected to have.
        image.rectTransform.sizeDelta = new Vector2(640, 360);
        MobileScreenshotElement element = image.gameObject.AddComponent<MobileScreenshotElement>();
        element.image = image;
        return element;
    }

    /// <summary>The manager's prefab and the game's screen with the browser button and the demo's buttons.</summary>
    public ScreenshotTests()
    {
        Engine.RegisterPrefab("MobileScreenshotManager", () =>
        {
            MobileScreenshotManager manager = new GameObject("MobileScreenshotManager").AddComponent<MobileScreenshotManager>();
            manager.screenshotTargetSize = new Vector2(640, 480);
            manager.screenshotLogo = new Texture2D(40, 20, TextureFormat.RGB24, false);
            // Fills all 800 pixels of the 40 by 20 logo red: i % 40 is the column and i / 40 the
            // row, so i = 45 sets (5, 1).
            for (int i = 0; i < 800; i++) manager.screenshotLogo.SetPixel(i % 40, i / 40, Color.red);
            MobileScreenshotScrollView view = manager.scrollViewCanvas = Ui<MobileScreenshotScrollView>("View", manager.transform);
            view.pageRoot = Ui<RectTransform>("Pages", view.transform);
            view.elementPrefab = Element("Element", view.pageRoot);
            view.loadingFlag = Ui<RectTransform>("Loading", view.transform);
            view.leftButton = Ui<Button>("Left", view.transform);
            view.rightButton = Ui<Button>("Right", view.transform);
            view.emptyListTip = Ui<Text>("Empty", view.transform).gameObject;
            view.pageIndexText = Ui<Text>("Index", view.transform);
            view.preLoadDataLimit = 5;
            MobileScreenshotAutoShow show = manager.screenshotAutoShow = Ui<MobileScreenshotAutoShow>("Show", manager.transform);
            show.canvasGroup = show.gameObject.AddComponent<CanvasGroup>();
            show.animationRoot = Ui<RectTransform>("Root", show.transform);
            show.showElement = Element("Shot", show.animationRoot);
            // Hide, save and initial positions share one target, so each animation ends at the
            // same spot.
            show.animationHidePosition = show.animationSavePosition = show.animationSaveInitPosition = Ui<RectTransform>("To", show.transform);
            show.buttons = new[] { Ui<Button>("Save", show.animationRoot).gameObject, Ui<Button>("Discard", show.animationRoot).gameObject };
            show.bgMask = Ui<Image>("Mask", show.transform);
            return manager.gameObject;
        });
        Engine.Build(() =>
        {
            browser = Ui<Button>("Browser", null).gameObject.AddComponent<MobileScreenshotBrowerButton>();
            browser.targetElementCountText = Ui<Text>("Count", browser.transform);
            demo = new GameObject("Demo").AddComponent<MobileScreenshotDemo>();
            demo.cameraList.Add(new GameObject("Camera").AddComponent<Camera>());
        });
        // One frame lets the newly built button and demo run their start-up before any test acts.
        Engine.Frame();
    }

    [Fact]
    public void AShotOfTheScreenIsSavedListedBrowsedAndDeleted()
    {
        demo.GetScreenshot();
        Engine.Frame();
        MobileScreenshotManager manager = MobileScreenshotManager.Instance();
        MobileScreenshotAutoShow show = manager.screenshotAutoShow;
        Assert.EndsWith(".jpg", Assert.Single(Directory.GetFiles(Folder)));
        Assert.True(show.gameObject.activeSelf && show.showElement.image.sprite != null);
        // Showing the preview stops time until it is closed.
        Assert.Equal(0f, Time.timeScale);

        show.SaveCurrentScreenshot();
        Engine.Step(1.5f);
        Assert.False(show.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The browser button counts shots not yet viewed, so the saved one shows as "1".
        Assert.Equal("1", browser.targetElementCountText.text);

        browser.GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        // Opening the browser resets that count to "0".
        Assert.Equal("0", browser.targetElementCountText.text);
        Assert.Equal("1 / 1", manager.scrollViewCanvas.pageIndexText.text);
        Texture2D read = manager.scrollViewCanvas.currentElement.image.sprite.texture;
        Assert.Equal(new Vector2(640, 360), new Vector2(read.width, read.height));
        // Texture rows count from the bottom, so (630, 10) is near the bottom-right corner. The
        // shot is expected to be red there, where the red logo lands, and to have almost no red at
        // the top-left.
        Assert.InRange(read.GetPixel(630, 10).r - read.GetPixel(630, 10).g, 0.9f, 1f);
        Assert.InRange(read.GetPixel(10, 350).r, 0f, 0.05f);

        demo.ClearAllScreenshots();
        Assert.Empty(Directory.GetFiles(Folder));
        Assert.True(manager.scrollViewCanvas.emptyListTip.activeSelf);
        manager.Hide();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CamerasTakeAtMostOneShotASecond()
    {
        MobileScreenshotManager manager = MobileScreenshotManager.Instance();
        Camera camera = demo.cameraList[0];
        Assert.Equal(640, manager.GetScreenshot(camera).tex.width);
        // A list holding the same camera gets nothing back, since that camera has just taken a
        // shot.
        Assert.Null(manager.GetScreenshot(demo.cameraList));
        // After a shot the camera's target texture and the active render texture are both back to
        // null.
        Assert.True(camera.targetTexture == null && RenderTexture.active == null);
        Engine.Step(0.98f);
        Assert.Null(manager.GetScreenshot(camera));
        Engine.Step(0.04f);
        // At 1.02 s since the last shot the camera may shoot again, while 0.98 s was still too
        // soon.
        Assert.NotNull(manager.GetScreenshot(camera));
    }

    [Fact]
    public void ADiscardedShotIsDeletedAndLeavesTheGameRunningWhenItMayNotPause()
    {
        MobileScreenshotAutoShow show = MobileScreenshotManager.Instance().screenshotAutoShow;
        // With setTimeScale off, the preview leaves Time.timeScale at 1.
        show.setTimeScale = false;
        demo.GetScreenshotWithSingleCamera(0);
        Engine.Frame();
        Assert.True(show.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        show.DiscardCurrentScreenshot();
        // Discarding deletes the file at once, before the preview has finished hiding.
        Assert.Empty(Directory.GetFiles(Folder));
        Engine.Step(1.1f);
        Assert.False(show.gameObject.activeSelf);
        Assert.Equal("0", browser.targetElementCountText.text);
    }

    [Fact]
    public void TheBrowserPagesRoundBothEndsAndByDragLoadingOnlyTheNearPages()
    {
        MobileScreenshotManager manager = MobileScreenshotManager.Instance();
        string shot = manager.GetScreenshot(demo.cameraList[0]).path;
        // Five copies of the new shot with names ending 1 to 5 make six entries. The checks below
        // expect the new shot first and the copy ending in 1 last.
        for (int i = 1; i <= 5; i++) File.Copy(shot, Path.Combine(Folder, "2000010100000" + i + ".jpg"));
        manager.screenshotAutoShow.Hide(true);
        manager.Show(0);
        MobileScreenshotScrollView view = manager.scrollViewCanvas;
        Engine.Frame();
        Assert.Equal(shot, view.currentData.path);
        // Only the pages near the current one have textures loaded, so entry 3 is still empty at
        // the start.
        Assert.True(manager.dataList[0].tex != null && manager.dataList[3].tex == null);

        // Stepping back from the first page wraps to the last, and stepping forward from the last
        // wraps to the first.
        view.PageStep(-1);
        Engine.Step(1.1f);
        Assert.Equal("6 / 6", view.pageIndexText.text);
        Assert.Equal("20000101000001.jpg", view.currentData.shotFileName);
        view.PageStep(1);
        Engine.Step(1.1f);
        Assert.Equal("1 / 6", view.pageIndexText.text);

        MobileScreenshotScrollRect drag = view.gameObject.AddComponent<MobileScreenshotScrollRect>();
        drag.onBeginDragEvent.AddListener(view.OnBeginDrag);
        drag.onEndDragEvent.AddListener(view.OnEndDrag);
        drag.OnBeginDrag(new PointerEventData(null));
        // Dragging to -0.7 of a 640-wide page, -448, is past halfway, so ending the drag settles
        // on the next page, 2 / 6.
        view.PagePosition = -0.7f * 640;
        Engine.Frame();
        drag.OnEndDrag(new PointerEventData(null));
        Engine.Step(1.1f);
        Assert.Equal("2 / 6", view.pageIndexText.text);
        view.PageStep(1);
        Engine.Step(1.1f);
        view.PageStep(1);
        Engine.Step(1.1f);
        Assert.Equal("4 / 6", view.pageIndexText.text);
        // By page 4 the first entry's texture has been unloaded while the current page still shows
        // its image.
        Assert.True(manager.dataList[0].tex == null && view.currentElement.image.sprite != null);
    }
}
