/*
 * Plays whole levels of the car-park game inside a simulated engine. Play builds a scene holding
 * the rule, the UI, a camera, a truck and a loader, then runs each test's callback to add mission
 * nodes or triggers. Tests then move time with Engine.Frame and Engine.Step and assert the state
 * that results. Node appends to rule.missionNodes, so the order of Node calls is the order of the
 * chain. Trigger contacts are sent with SendMessage rather than coming from physics, so a contact
 * happens only where a test calls Enter or Exit.
 */
using System;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests : GameTest
{
    /// <summary>
    /// Set anew by every Play call, so a test that calls Play twice reads the second scene's rule
    /// afterwards.
    /// </summary>
    CarParkGameRule rule;
    RCCCarControllerV2 truck, loader;
    /// <summary>
    /// The truck's trigger child named ParkCube, which the tests move into triggers as the truck's
    /// contact.
    /// </summary>
    Transform cube;

    /// <summary>Builds what the ingame scene holds: the level rule with its mission chain, the UI, the camera, the truck and the loader.</summary>
    void Play(Action addNodes)
    {
        // Called before the build; tests that change user data such as nowlevel do so before this
        // call.
        Main.Sington();
        // addNodes runs last because Node needs rule to exist and the callbacks use cube, truck
        // and loader.
        Engine.Build(() =>
        {
            GameObject ruleObject = new GameObject("GameRule");
            rule = ruleObject.AddComponent<CarParkGameRule>();
            rule.ingameMission = ruleObject.AddComponent<InGameMission>();
            InGameUICtrl ui = rule.uiCtrl = new GameObject("UI").AddComponent<InGameUICtrl>();
            ui.crankSlider = new GameObject("CrankSlider").AddComponent<Slider>();
            ui.shovelSlider = new GameObject("ShovelSlider").AddComponent<Slider>();
            ui.winPanel = new GameObject("Win");
            ui.failPanel = new GameObject("Fail");
            // Both panels start hidden so a test can tell which one a win or a loss turns on.
            ui.winPanel.SetActive(false);
            ui.failPanel.SetActive(false);
            rule.followCamera = new GameObject("Camera").AddComponent<FollowCamera>();
            truck = rule.userCar = Car("Truck1", Vector3.zero);
            // The loader sits 10 units along x from the truck at the origin.
            loader = rule.userLoader = Car("Loader1", new Vector3(10, 0, 0));
            cube = truck.transform.Find("ParkCube");
            addNodes();
        });
    }

    /// <summary>
    /// Builds a car tagged Player with a solid collider and a ParkCube trigger child. SetParent
    /// with false keeps the child's local position at zero, so the cube starts where the car is.
    /// </summary>
    static RCCCarControllerV2 Car(string name, Vector3 position)
    {
        GameObject car = new GameObject(name) { tag = "Player" };
        car.transform.position = position;
        car.AddComponent<BoxCollider>();
        GameObject parkCube = new GameObject("ParkCube");
        parkCube.AddComponent<BoxCollider>().isTrigger = true;
        parkCube.transform.SetParent(car.transform, false);
        return car.AddComponent<RCCCarControllerV2>();
    }

    /// <summary>
    /// Adds the node to the end of the chain; for example Guide, Park, Success in the first test
    /// run in that order.
    /// </summary>
    T Node<T>(string name) where T : MissionNode
    {
        T node = new GameObject(name).AddComponent<T>();
        rule.missionNodes.Add(node);
        return node;
    }

    /// <summary>
    /// The Center child keeps local zero, so it sits at the area's position; tests either enter it
    /// or set succeed directly.
    /// </summary>
    static ParkArea Area(Vector3 position)
    {
        ParkArea area = new GameObject("ParkArea").AddComponent<ParkArea>();
        area.transform.position = position;
        area.center = new GameObject("Center").AddComponent<ParkTriger>();
        area.center.transform.SetParent(area.transform, false);
        return area;
    }

    /// <summary>
    /// The label's text is read through GetComponent&lt;Text&gt;, so the object must carry a Text
    /// once TextChangeAnimation is added.
    /// </summary>
    static TextChangeAnimation Label(string name, string text)
    {
        TextChangeAnimation label = new GameObject(name).AddComponent<TextChangeAnimation>();
        label.GetComponent<Text>().text = text;
        return label;
    }

    /// <summary>
    /// Calls OnTriggerEnter on every script of the trigger's object with other's Collider.
    /// DontRequireReceiver makes it do nothing when no script handles the message.
    /// </summary>
    static void Enter(Component trigger, Transform other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Same as Enter, but with OnTriggerExit.
    /// </summary>
    static void Exit(Component trigger, Transform other)
    {
        trigger.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void ALevelIsPlayedToTheWinThroughItsChain()
    {
        GuidePointNode guide = null;
        ParkNode park = null;
        SuccessNode success = null;
        RewardMoneyScript reward = null;
        Play(() =>
        {
            guide = Node<GuidePointNode>("Guide");
            guide.transform.position = new Vector3(0, 0, 20);
            guide.isOther = true;
            guide.view = new GameObject("GuideView");
            guide.view.AddComponent<MiniMapPoint>();
            guide.view.AddComponent<MeshRenderer>();
            guide.gameObject.AddComponent<GuideNodeReward>().eatEffect = new GameObject("Effect");
            park = Node<ParkNode>("Park");
            park.parkArea = Area(new Vector3(0, 0, 40));
            success = Node<SuccessNode>("Success");
            reward = rule.uiCtrl.winPanel.AddComponent<RewardMoneyScript>();
            reward.Oextrat = Label("Extra", "0");
            reward.Totaltext = Label("Total", "50");
        });
        // Full throttle is held, so the truck drives along +z toward the guide at z 20.
        Engine.SetAxis("Vertical", 1);
        Engine.Frame();
        Assert.True(guide.isActive && guide.view.activeSelf && !park.parkArea.gameObject.activeSelf);
        Assert.Equal(Color.red, guide.view.GetComponent<MiniMapPoint>().uiColor);
        Assert.Contains(guide.transform, rule.ingameMission.mainTarget);
        // Drives until the cube passes z 18, near the guide. The 1000-frame cap ends the loop if
        // the car stalls.
        for (int i = 0; i < 1000 && cube.position.z < 18; i++) Engine.Frame();
        // Eating the guide is expected to spawn the effect clone, set money to 1500 and hand over
        // to the park node.
        Enter(guide, cube);
        Assert.NotNull(GameObject.Find("Effect(Clone)"));
        Assert.Equal(1500, Main.Sington().GetUserData().money);
        Assert.False(guide.isActive || guide.view.activeSelf);
        Assert.True(park.isActive && park.parkArea.gameObject.activeSelf);
        // mainTarget now holds only the park node, so the guide's target was replaced, not kept
        // alongside it.
        Assert.Equal(new[] { park.transform }, rule.ingameMission.mainTarget);
        for (int i = 0; i < 1000 && cube.position.z < 35; i++) Engine.Frame();
        // The throttle is released after entry. The park is still active at 0.5 s and done by 3.5
        // s, so finishing takes time spent parked.
        Enter(park.parkArea.center, cube);
        Engine.SetAxis("Vertical", 0);
        Engine.Step(0.5f);
        Assert.True(park.isActive);
        Engine.Step(3f);
        Assert.False(park.isActive || park.parkArea.gameObject.activeSelf);
        Assert.True(success.isActive && rule.isGameOver && rule.uiCtrl.winPanel.activeSelf);
        // The range leaves room for the coasting the truck does after the throttle is released.
        Assert.InRange(cube.position.z, 35, 60);
        Assert.Equal(3, rule.stars);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(100, rule.uiCtrl.nowGameGetMoney);
        Assert.False(truck.canControl);
        // Just over a second later money is expected to rise by 100, from 1500 to 1600, and the
        // total label to read 150.
        reward.LevelRewardMultiply();
        Engine.Step(1.1f);
        Assert.Equal(1600, Main.Sington().GetUserData().money);
        Assert.Equal("150", reward.Totaltext.GetComponent<Text>().text);
    }

    [Fact]
    public void EachStepTypeCompletesInTurn()
    {
        TriggerTipNode triggerTip = null;
        TipNode tip = null;
        ChangeVehicle toLoader = null, toTruck = null;
        SetCarPositionNode place = null;
        Play(() =>
        {
            triggerTip = Node<TriggerTipNode>("TriggerTip");
            triggerTip.tip = new GameObject("TriggerTipView");
            triggerTip.areaTrigger = new GameObject("Area").AddComponent<ParkTriger>();
            // Never asserted on its own; the tip node is already active once the trigger tip
            // closes, so the chain has passed this node.
            Node<NoUseNode>("NoUse");
            tip = Node<TipNode>("Tip");
            tip.tip = new GameObject("TipView");
            tip.tip.transform.SetParent(tip.transform, false);
            toLoader = Node<ChangeVehicle>("ToLoader");
            toLoader.isLoader = true;
            toTruck = Node<ChangeVehicle>("ToTruck");
            toTruck.isTruck = true;
            Node<SuccessNode>("Success");
            // Not added to the chain. On the first frame it is still expected to move the truck to
            // (5,0,5), set truckIsFull and end up inactive.
            place = new GameObject("Place").AddComponent<SetCarPositionNode>();
            place.view = new GameObject("PlaceView");
            place.isTruck = place.truckValueIsFull = true;
            place.transform.position = new Vector3(5, 0, 5);
            place.transform.eulerAngles = new Vector3(0, 90, 0);
        });
        Engine.Frame();
        Enter(triggerTip.areaTrigger, cube);
        Engine.Frame();
        Near(new Vector3(5, 0, 5), truck.transform.position);
        Assert.True(rule.truckIsFull && !place.isActive);
        Engine.Step(1f);
        Assert.True(triggerTip.tip.activeSelf);
        // Time freezes while the tip shows, yet Engine.Step still advances the game. A tap just as
        // the tip appears keeps the node active; a tap a second later closes it and restores
        // timeScale 1.
        Assert.Equal(0, Time.timeScale);
        Tap(KeyCode.Mouse0);
        Assert.True(triggerTip.isActive);
        Engine.Step(1f);
        Tap(KeyCode.Mouse0);
        Assert.False(triggerTip.isActive || triggerTip.tip.activeSelf);
        Assert.True(tip.isActive);
        Assert.Equal(1, Time.timeScale);

        Engine.Step(1f);
        Assert.True(tip.tip.activeSelf);
        Engine.Step(1f);
        Tap(KeyCode.Mouse0);
        // After the tip closes, its view is still parented under the tip node.
        Assert.Same(tip.transform, tip.tip.transform.parent);
        Assert.True(toLoader.isActive && truck.canControl);

        Engine.Step(1f);
        // A second after ToLoader starts, control, the camera target and a FadeEffect object are
        // expected to move to the loader.
        Assert.True(loader.canControl && !truck.canControl && toTruck.isActive);
        Assert.Same(loader.transform, rule.followCamera.target);
        Assert.NotNull(GameObject.Find("FadeEffect"));
        Engine.SetAxis("Vertical", 1);
        Engine.Step(0.5f);
        // With throttle held, only the loader moves; the truck stays at the placed position.
        Near(new Vector3(5, 0, 5), truck.transform.position);
        Assert.True(loader.transform.position.z > 0.5f);
        Engine.Step(0.6f);
        // ToTruck finishes within the next 0.6 s, and Success then ends the game. The camera
        // returns to the truck and the crank slider is hidden.
        Assert.True(!loader.canControl && rule.isGameOver);
        Assert.Same(truck.transform, rule.followCamera.target);
        Assert.False(rule.uiCtrl.crankSlider.gameObject.activeSelf);
    }

    [Fact]
    public void ADeadTruckGoesBackToItsRecordedPlaceAndOnlyTheCountdownFails()
    {
        DeadZone zone = null, deep = null;
        RecordPosition record = null;
        EndTriger end = null;
        Transform dumpCube = null;
        Play(() =>
        {
            zone = new GameObject("Zone").AddComponent<DeadZone>();
            deep = new GameObject("Deep").AddComponent<DeadZone>();
            deep.isDeepDeadZone = true;
            dumpCube = Car("Dump1", new Vector3(0, 0, -10)).transform.Find("ParkCube");
            record = new GameObject("Record").AddComponent<RecordPosition>();
            record.transform.position = new Vector3(0, 0, 20);
            end = new GameObject("End").AddComponent<EndTriger>();
        });
        Engine.SetAxis("Vertical", 1);
        Engine.Frame();
        truck.transform.eulerAngles = new Vector3(0, 45, 0);
        // The record sits at z 20 and the truck is turned to yaw 45. After a respawn the truck is
        // expected at (0,2,20), 2 units up, with yaw 45 and zero velocity.
        record.RecordPos(truck.transform);
        Engine.Step(2f);
        // Another car's cube entering the zone leaves the truck where it is, past z 2.
        Enter(zone, dumpCube);
        Assert.True(truck.transform.position.z > 2);
        Enter(zone, cube);
        Near(new Vector3(0, 2, 20), truck.transform.position);
        Assert.Equal(45, truck.transform.eulerAngles.y, 3);
        Assert.Equal(Vector3.zero, truck.Rigidbody.velocity);
        Engine.Step(1f);
        // Leaving the zone keeps the truck in place and in control, with no loss and no fail
        // panel.
        Exit(zone, cube);
        Near(new Vector3(0, 2, 20), truck.transform.position);
        Assert.True(truck.canControl && !rule.isGameOver && !rule.uiCtrl.failPanel.activeSelf);
        Engine.Step(1f);
        // Unlike the plain zone, the deep zone sends the truck back even when another car's cube
        // enters it.
        Enter(deep, dumpCube);
        Near(new Vector3(0, 2, 20), truck.transform.position);
        Engine.Step(2f);
        Enter(end, truck.transform);
        Assert.True(rule.isGameOver && rule.uiCtrl.winPanel.activeSelf && !rule.uiCtrl.failPanel.activeSelf);
        Vector3 won = truck.transform.position;
        Assert.True(won.z > 22);
        // Once the game is won, the deep zone no longer moves the truck.
        Enter(deep, cube);
        Near(won, truck.transform.position);

        // A second scene on level 2 with an empty chain. Only the countdown can end it, between
        // 119.9 and 120.1 seconds.
        Main.Sington().GetUserData().nowlevel = 2;
        Play(() => { });
        Engine.Step(119.9f);
        Assert.False(rule.isGameOver);
        Engine.Step(0.2f);
        Assert.True(rule.isGameOver && rule.uiCtrl.failPanel.activeSelf && !truck.canControl);
        // time is expected at 0 when the countdown ends, and level 3 stays locked after this loss.
        Assert.Equal(0, rule.time);
        Assert.False(Main.Sington().GetNowLevelData(3).isunlcok);
    }

    [Fact]
    public void StarsFollowTheTimeLeftAndTheBestIsKept()
    {
        Main.Sington().GetUserData().nowlevel = 40;
        Main.Sington().GetNowLevelData(40).nowStars = 2;
        EndTriger end = null;
        Engine.RegisterPrefab("LevelTip40_1", () => new GameObject("LevelTip40_1"));
        Play(() => end = new GameObject("End").AddComponent<EndTriger>());
        Engine.Frame();
        // Each pair checks a boundary: 90 or more gives 3 stars, 60 or more gives 2, 30 or more
        // gives 1, and below 30 gives 0.
        float[] times = { 90, 89.9f, 60, 59.9f, 30, 29.9f };
        int[] stars = { 3, 2, 2, 1, 1, 0 };
        for (int i = 0; i < times.Length; i++)
        {
            rule.time = times[i];
            Assert.Equal(stars[i], rule.GetStars());
        }
        // With a 1 s delay, LevelTip40_1 is absent at 0.9 s and present at 1.1 s. The level-3 call
        // registers no prefab and is never asserted.
        rule.ShowLevelTip(40, 1, 1f);
        rule.ShowLevelTip(3, 1, 0f);
        Engine.Step(0.9f);
        Assert.Null(GameObject.Find("LevelTip40_1(Clone)"));
        Engine.Step(0.2f);
        Assert.NotNull(GameObject.Find("LevelTip40_1(Clone)"));

        rule.time = 50;
        // An untagged stone reaching the end leaves the game running; the Player-tagged truck ends
        // it.
        Enter(end, new GameObject("Stone").AddComponent<BoxCollider>().transform);
        Assert.False(rule.isGameOver);
        Enter(end, truck.transform);
        Assert.True(rule.isGameOver);
        Assert.Equal(1, rule.stars);
        // time 50 gives 1 star, but the saved best of 2 for level 40 is kept. Level 41 stays
        // locked, and the money shown equals level 40's money value.
        Assert.Equal(2, Main.Sington().GetNowLevelData(40).nowStars);
        Assert.False(Main.Sington().GetNowLevelData(41).isunlcok);
        Assert.Equal(Main.Sington().GetNowLevelData(40).money, rule.uiCtrl.nowGameGetMoney);
    }

    [Fact]
    public void AFinishedStepDoesNotFinishAgain()
    {
        ParkNode first = null, second = null;
        Play(() =>
        {
            first = Node<ParkNode>("First");
            first.parkArea = Area(new Vector3(0, 0, 10));
            Node<ChangeVehicle>("ToLoader").isLoader = true;
            second = Node<ParkNode>("Second");
            second.parkArea = Area(new Vector3(0, 0, 30));
            Node<SuccessNode>("Success");
        });
        Engine.Frame();
        // Setting succeed skips driving. After 1.1 s the chain has passed the ChangeVehicle node,
        // so second is active with the loader in control.
        first.parkArea.succeed = true;
        Engine.Step(1.1f);
        Assert.True(second.isActive && loader.canControl);
        rule.ChangeToTruck();
        // A second MissionComplete on the finished first node must not advance the chain: second
        // stays active and the game goes on.
        first.MissionComplete();
        Engine.Step(1.1f);
        Assert.True(truck.canControl && second.isActive && !rule.isGameOver);
        // This notification is what finishes the second park, after which Success ends the game.
        NotificationCenter.DefaultCenter.PostNotification(null, "completeDiggerAnimationToComplete");
        Engine.Step(1.1f);
        Assert.False(second.isActive || loader.canControl);
        Assert.True(rule.isGameOver);
    }

    [Fact]
    public void TheFinalParkWaitsForTheDumpTruckAndTheFactoryArrowsFollow()
    {
        ParkNode final = null;
        FactoryArrowNotification arrows = null;
        string heard = "";
        Play(() =>
        {
            final = Node<ParkNode>("Final");
            final.isFinalPoint = true;
            final.parkArea = Area(new Vector3(0, 0, 10));
            Node<SuccessNode>("Success");
            arrows = new GameObject("Arrows").AddComponent<FactoryArrowNotification>();
            UnityEvent[] events = { arrows.initEvent, arrows.loaderBeginClearMissionEvent, arrows.loaderClearMissionOverEvent,
                arrows.loaderUnloadMissionOverEvent, arrows.dumpTruckBeginUnloadMissionEvent, arrows.dumpTruckUnloadMissionOverEvent };
            for (int i = 0; i < events.Length; i++)
            {
                // n copies i so each listener keeps its own index. heard then records the order of
                // events by index, e.g. "0" for initEvent.
                int n = i;
                events[i].AddListener(() => heard += n);
            }
        });
        Engine.Frame();
        Assert.Equal("0", heard);
        rule.ChangeToLoader();
        final.parkArea.succeed = true;
        rule.followCamera.cameras = new[] { new GameObject("Follow"), new GameObject("UnLoadObject") };
        // With the loader active, the area succeeded and the camera switched to UnLoadObject,
        // event 4 (dump-truck begin-unload) fires. The final park then waits, with unLoadOver
        // still false.
        rule.followCamera.ChangeCameraByNameWithFade("UnLoadObject", 0.2f, 0.2f);
        Engine.Step(0.5f);
        Assert.Equal("04", heard);
        Assert.True(final.isActive && !rule.unLoadOver);
        Assert.True(rule.followCamera.cameras[1].activeSelf && !rule.followCamera.cameras[0].activeSelf);
        // This notification sets unLoadOver and ends the game, and the camera goes back to the
        // truck. Event 5 fires here as well.
        NotificationCenter.DefaultCenter.PostNotification(arrows, "DumpTruckUnloadMissionOver");
        Engine.Frame();
        Assert.True(rule.unLoadOver && rule.isGameOver && !loader.canControl);
        Assert.Same(truck.transform, rule.followCamera.target);
        // These two notifications and the direct call fire events 1, 2 and 3 in turn, giving
        // "045123".
        NotificationCenter.DefaultCenter.PostNotification(arrows, "LoaderBeginClearMission");
        NotificationCenter.DefaultCenter.PostNotification(arrows, "LoaderClearMissionOver");
        rule.LoaderUnloadMissionOver();
        Assert.Equal("045123", heard);
    }

    [Fact]
    public void TheStarBarShowsTheTimeOfEachStarAndPopsItWhenPassed()
    {
        ShowUIStarsContr bar = null;
        UITween[] pops = new UITween[3];
        Play(() =>
        {
            bar = new GameObject("StarBar").AddComponent<ShowUIStarsContr>();
            bar.carParkGameRule = rule;
            bar.StarText = new GameObject("StarText").AddComponent<Text>();
            for (int i = 0; i < 3; i++)
            {
                pops[i] = new GameObject("Star" + (i + 1)).AddComponent<UITween>();
                pops[i].key = "ShowStar" + (i + 1);
                pops[i].showPosition = Vector3.one;
            }
        });
        // The text shows the next star's time in mm:ss: 01:30 after 29.5 s, 01:00 after 31 s and
        // 00:30 after 91 s. Star3 reaches showPosition by 31 s and Star1 by 91 s.
        Engine.Step(29.5f);
        Assert.Equal("01:30", bar.StarText.text);
        Assert.Equal(Vector3.zero, pops[2].transform.localPosition);
        Engine.Step(1.5f);
        Assert.Equal("01:00", bar.StarText.text);
        Near(Vector3.one, pops[2].transform.localPosition);
        Assert.Equal(Vector3.zero, pops[1].transform.localPosition);
        Engine.Step(60f);
        Assert.Equal("00:30", bar.StarText.text);
        Near(Vector3.one, pops[0].transform.localPosition);
    }

    [Fact]
    public void AnAdSkipsToTheNextLevelButNotPastTheLast()
    {
        Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        // Loading the ingame scene first gives the skip a real scene to reload later.
        Engine.LoadScene("ingame");
        Main.Sington();
        RewardWatchAdButton button = new GameObject("Skip").AddComponent<RewardWatchAdButton>();
        WatchADsToSkipLevel skip = button.gameObject.AddComponent<WatchADsToSkipLevel>();
        skip.watchADToSkipLevel = button;
        Engine.Frame();
        // On level 1 the skip shows at full scale.
        Assert.Equal(Vector3.one, skip.transform.localScale);
        // The scale is zeroed before the click; afterwards Time.timeScale is expected back at 1,
        // with level 2 current and unlocked.
        TimeManager.scale = 0;
        button.OnClickWatchVideo();
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(1, Time.timeScale);
        Engine.Step(1.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks that the reload removed the old skip.
        Assert.True(skip == null);

        Main.Sington().GetUserData().nowlevel = 40;
        skip = new GameObject("Skip").AddComponent<WatchADsToSkipLevel>();
        Engine.Frame();
        // On level 40 the skip is scaled to zero, which hides it.
        Assert.Equal(Vector3.zero, skip.transform.localScale);
    }

    [Fact]
    public void TriggersAndTheTutorialSliderDoWhatTheirCodeSays()
    {
        TipSlider crank = null, shovel = null;
        int reached = 0;
        Play(() =>
        {
            crank = new GameObject("Tip").AddComponent<TipSlider>();
            crank.currentSlier = new GameObject("CrankSlider").AddComponent<Slider>();
            crank.requireValue = 1;
            crank.targetEvent.AddListener(() => reached++);
            shovel = new GameObject("Tip2").AddComponent<TipSlider>();
            shovel.currentSlier = new GameObject("ShovelTip").AddComponent<Slider>();
        });
        // On the first frame the shovel tip's own slider is expected to read 0.01 with the UI
        // shovel slider at 0. Each tip is matched to its UI slider.
        rule.uiCtrl.shovelSlider.value = 0;
        Engine.Frame();
        Assert.Same(rule.uiCtrl.crankSlider, crank.targetSlider);
        Assert.Same(rule.uiCtrl.shovelSlider, shovel.targetSlider);
        Assert.Equal(0.01f, shovel.currentSlier.value);
        crank.currentSlier.value = 0.5f;
        Engine.Frame();
        Assert.Equal(0.5f, rule.uiCtrl.crankSlider.value);
        Assert.Equal(0, reached);
        // The tip's value is copied to the UI crank slider, and targetEvent fires once, when the
        // value reaches requireValue 1.
        crank.currentSlier.value = 1;
        Engine.Frame();
        Assert.Equal(1, reached);

        GameObject roof = new GameObject("Roof");
        InhouseTrigger house = new GameObject("House").AddComponent<InhouseTrigger>();
        house.hideObject = roof;
        OutSideTriger outside = new GameObject("Outside").AddComponent<OutSideTriger>();
        VehicleEventTrigger gate = new GameObject("Gate").AddComponent<VehicleEventTrigger>();
        // The mask 1 << 8 selects layer 8 only, the layer given to the player below.
        gate.triggerLayers = 1 << 8;
        int entered = 0, exited = 0;
        gate.triggerEnterEvent.AddListener(() => entered++);
        gate.triggerExitEvent.AddListener(() => exited++);
        OutsideListener listener = new GameObject("Listener").AddComponent<OutsideListener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "OutSide");
        Transform player = new GameObject("Player") { tag = "Player", layer = 8 }.AddComponent<BoxCollider>().transform;
        Transform stone = new GameObject("Stone").AddComponent<BoxCollider>().transform;

        // The roof hides when the player enters and shows again only when the player leaves; the
        // stone's exit is ignored.
        Enter(house, player);
        Assert.False(roof.activeSelf);
        Exit(house, stone);
        Assert.False(roof.activeSelf);
        Exit(house, player);
        Assert.True(roof.activeSelf);
        // OutSide reaches the listener once, for the player only.
        Enter(outside, stone);
        Enter(outside, player);
        Assert.Equal(1, listener.calls);
        Enter(gate, stone);
        Enter(gate, player);
        // The disabled gate ignores the player's exit. The stone's entry was ignored by the layer
        // mask, so one entry and no exit are counted.
        gate.enabled = false;
        Exit(gate, player);
        Assert.Equal(1, entered);
        Assert.Equal(0, exited);
    }

    /// <summary>
    /// Counts the OutSide messages posted through NotificationCenter after it is registered as an
    /// observer.
    /// </summary>
    class OutsideListener : MonoBehaviour
    {
        public int calls;
        void OutSide() { calls++; }
    }
}
