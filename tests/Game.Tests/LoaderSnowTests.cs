/*
 * Exercises the loader, snow plough and joint-item components through a shared fixture.
 * VehicleWorkTest's Level builds a game rule with UI sliders, three named camera views, a truck at
 * x 30 and a loader. It registers a listener that records five notification names into heard, then
 * runs the test's own build step inside the same Engine.Build. Helper factories create parented
 * children, joint items, sequences, AI conditions and a wired SnowClearer, while Post, Enter and
 * StepUntil drive notifications, trigger messages and frames. Each test builds its scene first,
 * then advances frames and checks positions, percentages, notifications and camera names.
 */
using System;
using System.Collections.Generic;
using JointItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level and the parts that the loader's and the digger's tests build.</summary>
public abstract class VehicleWorkTest : GameTest
{
    /// <summary>
    /// Reassigned by every Level call; the truck also becomes rule.userCar and the loader
    /// rule.userLoader.
    /// </summary>
    protected CarParkGameRule rule;
    protected RCCCarControllerV2 truck, loader;
    /// <summary>
    /// Static so the nested Listener can append to it without a reference to the test instance; it
    /// is shared by all tests and emptied only at the start of Level.
    /// </summary>
    protected static readonly List<string> heard = new List<string>();

    /// <summary>
    /// Each method is named after one of the notifications registered in Level and appends the
    /// received name, so heard keeps arrival order.
    /// </summary>
    class Listener : MonoBehaviour
    {
        void EndLoaderLoad(NotificationCenter.Notification n) { heard.Add(n.name); }
        void EndLoaderUnload(NotificationCenter.Notification n) { heard.Add(n.name); }
        void UnloadOres(NotificationCenter.Notification n) { heard.Add(n.name); }
        void LoaderBeginStone(NotificationCenter.Notification n) { heard.Add(n.name); }
        void LoaderBeginUnloadMission(NotificationCenter.Notification n) { heard.Add(n.name); }
    }

    /// <summary>The ingame scene's rule, UI, camera views, truck and loader, and what build adds.</summary>
    protected void Level(Action build)
    {
        // Cleared before building so order assertions, such as load, ores, unload, only see this
        // level's notifications.
        heard.Clear();
        Main.Sington();
        // The rule, vehicles and the test's own build step are all created inside one
        // Engine.Build, so every component exists before the first frame runs.
        Engine.Build(() =>
        {
            GameObject g = new GameObject("GameRule");
            rule = g.AddComponent<CarParkGameRule>();
            rule.ingameMission = g.AddComponent<InGameMission>();
            rule.uiCtrl = new GameObject("UI").AddComponent<InGameUICtrl>();
            rule.uiCtrl.crankSlider = new GameObject("Crank").AddComponent<Slider>();
            rule.uiCtrl.shovelSlider = new GameObject("ShovelSlider").AddComponent<Slider>();
            rule.uiCtrl.winPanel = new GameObject("Win");
            rule.followCamera = new GameObject("Camera").AddComponent<FollowCamera>();
            // The tests compare followCamera.cameraName against these three object names.
            rule.followCamera.cameras = new[] { new GameObject("Follow"), new GameObject("LoadObject"), new GameObject("UnLoadObject") };
            // The truck sits at x 30; the sand test's bed box therefore spans world x 29 to 31.
            truck = rule.userCar = Child("Truck1", null, V(30, 0, 0)).AddComponent<RCCCarControllerV2>();
            loader = rule.userLoader = new GameObject("Loader1").AddComponent<RCCCarControllerV2>();
            // One Listener per notification name is added to the rule object and registered for
            // that name.
            foreach (string name in new[] { "EndLoaderLoad", "EndLoaderUnload", "UnloadOres", "LoaderBeginStone", "LoaderBeginUnloadMission" })
                NotificationCenter.DefaultCenter.AddObserver(g.AddComponent<Listener>(), name);
            // Runs last, so build can read rule, truck and loader.
            build();
        });
    }

    protected static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>
    /// With worldPositionStays false and localPosition set afterwards, local is the offset from the
    /// parent; with a null parent it is the world position, e.g. Child("LoadAt", null, V(0, 0, 8))
    /// sits at world z 8.
    /// </summary>
    protected static GameObject Child(string name, Component parent, Vector3 local)
    {
        GameObject child = new GameObject(name);
        if (parent != null) child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = local;
        return child;
    }

    /// <summary>
    /// The item moves within 0..max of its own root with an empty sub-item list; for the loader
    /// arm, max 90 on X means 50 percent is 45°.
    /// </summary>
    protected static T Item<T>(string name, Component parent, float max, bool xAxis = false) where T : JointItem
    {
        T item = Child(name, parent, Vector3.zero).AddComponent<T>();
        item.itemRoot = item.transform;
        item.actionLimit = new Vector2(0, max);
        item.xAxis = xAxis;
        item.subJointItem = new List<JointItemConfigure>();
        return item;
    }

    /// <summary>RotationItem keeps its own root, speed and lists.</summary>
    protected static RotationItem Rotation(string name, Component parent, float min, float max, float speed)
    {
        // Item sets the range 0..max with xAxis true; min then overwrites the lower end, e.g.
        // Rotation("Bucket", loader, -30, 0, 1) ranges -30..0.
        RotationItem item = Item<RotationItem>(name, parent, max, true);
        item.actionLimit.x = min;
        item.itemRoot = item.transform;
        item.subJointItem = new List<JointItemConfigure>();
        item.connectedItems = new JointItem[0];
        item.actionSpeed = speed;
        return item;
    }

    /// <summary>
    /// Steps are added in argument order, each with a fixed 0.5 s targetTime and one empty parallel
    /// action, so both lists are built with equal lengths.
    /// </summary>
    protected static JointItemSequenceAction Sequence(Component parent, params (JointItem item, float percent)[] steps)
    {
        JointItemSequenceAction sequence = parent.gameObject.AddComponent<JointItemSequenceAction>();
        foreach (var step in steps)
        {
            sequence.sequenceAction.Add(new JointItemConfigure { item = step.item, targetPercent = step.percent, targetTime = 0.5f });
            sequence.sequenceActionSynchronization.Add(new JointItemParallelAction());
        }
        return sequence;
    }

    protected static AiPointCondition Condition(bool backward)
    {
        // Only backwardEnable varies; the motor, slow-down, brake and stop values are the same for
        // every condition built here.
        return new AiPointCondition { backwardEnable = backward, maxMotorInput = 0.3f, speedDownDistacne = 4, brakeDistacne = 2, stopMaxSpeed = 1.5f };
    }

    /// <summary>
    /// Wires a SnowClearer onto the car with a NowGoods component, a road root 2 ahead, centre and
    /// edge points, a plough particle and a run particle; the snow and skid prefabs are registered
    /// by name.
    /// </summary>
    protected static SnowClearer Clearer(RCCCarControllerV2 car, CarParkGameRule rule)
    {
        SnowClearer clearer = car.gameObject.AddComponent<SnowClearer>();
        car.gameObject.AddComponent<NowGoods>();
        clearer.gameRule = rule;
        clearer.userCar = car;
        clearer.targetRigidbody = car.Rigidbody;
        clearer.roadCenterRoot = Child("RoadRoot", car, V(0, 0, 2)).transform;
        clearer.roadCenter = Child("RoadCenter", car, Vector3.zero).transform;
        clearer.snowRoadLeftPoint = Child("Left", car, Vector3.zero).transform;
        clearer.snowRoadRightPoint = Child("Right", car, Vector3.zero).transform;
        clearer.particles = new[] { Child("Plough", car, Vector3.zero).AddComponent<ParticleSystem>() };
        clearer.runPartical = Child("Run", car, Vector3.zero).AddComponent<ParticleSystem>();
        // Starts inactive; the plough test expects it on while the blade is down and off again
        // after GoUp.
        clearer.runPartical.gameObject.SetActive(false);
        clearer.snowParticlePrefab = Engine.RegisterPrefab("Snow", () => new GameObject("Snow")).AddComponent<ParticleSystem>();
        clearer.snowRoadSkidmarksPrefab = Engine.RegisterPrefab("Skid", () => new GameObject("Skid")).AddComponent<RCCSkidmarks>();
        return clearer;
    }

    /// <summary>
    /// Calls the trigger's OnTriggerEnter through SendMessage with the other object's collider,
    /// without running physics.
    /// </summary>
    protected static void Enter(Component trigger, Component other) { trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); }

    /// <summary>
    /// Posts with a null sender to the default center.
    /// </summary>
    protected static void Post(string name) { NotificationCenter.DefaultCenter.PostNotification(null, name); }

    /// <summary>
    /// Advances at most 3000 frames and stops as soon as done is true; on timeout it returns
    /// quietly, so the following assertions report the stall.
    /// </summary>
    protected static void StepUntil(Func<bool> done) { for (int i = 0; i < 3000 && !done(); i++) Engine.Frame(); }

}

public class LoaderSnowTests : VehicleWorkTest
{
    [Fact]
    public void TheLoaderLoadsAndUnloadsByItself()
    {
        // Assigned inside the build callback and read after Level returns.
        LoaderJointAnimator joint = null;
        RotateLocalItem arm = null;
        StartPointStockHeap heap = null;
        Level(() =>
        {
            GameObject shovel = Child("Shovel", loader, V(0, 1, 2));
            joint = shovel.AddComponent<LoaderJointAnimator>();
            // The arm ranges 0..90° on X, so the sequence targets 0, 50, 100 and 80 percent are
            // 0°, 45°, 90° and 72°.
            arm = Item<RotateLocalItem>("Arm", shovel.transform, 90, true);
            joint.downShovelToBottomSequence = Sequence(arm, (arm, 0));
            // Both hold sequences share one object that drives the arm to 50 percent.
            joint.upShovelToHoldSequence = joint.downShovelToHoldSequence = Sequence(arm, (arm, 50));
            joint.upShovelToTopSequence = Sequence(arm, (arm, 100));
            joint.upShovelToUnloadSequence = Sequence(arm, (arm, 80));
            joint.tempOres = Child("Ores", loader, Vector3.zero);
            joint.shovelAirCollider = Child("AirCollider", loader, Vector3.zero).transform;
            joint.carsMoveOffsetValue = new float[] { 2 };
            joint.keepUnloadStateDuration = 0.5f;
            joint.targetLoadPosition = Child("LoadAt", null, V(0, 0, 8)).transform;
            joint.targetUnloadPosition = Child("UnloadAt", null, V(0, 0, 20)).transform;
            // The AI control drives the loader with forward-only conditions, while the
            // LoaderAnimator gets backward-enabled ones.
            VehiclePositionAiControl ai = joint.aiControl = shovel.AddComponent<VehiclePositionAiControl>();
            ai.carTarget = loader;
            ai.anchorPosition = loader.transform;
            ai.pointCondition = Condition(false);
            joint.carTarget = shovel.AddComponent<LoaderAnimator>();
            joint.carTarget.loaderJointAnimator = joint;
            joint.carTarget.targetAiPosition = new GameObject("AiTarget").transform;
            joint.carTarget.forwardAndBackwardPointCondition = Condition(true);
            heap = new GameObject("Heap").AddComponent<StartPointStockHeap>();
            // Six ore transforms at z 12 to 17; after one load, five are expected to be scaled to
            // zero.
            for (int i = 0; i < 6; i++) heap.oreList.Add(Child("Ore", heap, V(0, 0, 12 + i)).transform);
            heap.stockHeapMeshColliderList.Add(heap.gameObject.AddComponent<MeshCollider>());
        });
        // One frame lets start-up run; tempOres must begin hidden.
        Engine.Frame();
        Assert.False(joint.tempOres.activeSelf);
        Post("LoadObject");
        // While loading, both player control and the heap's mesh collider are expected off.
        Assert.False(loader.canControl || heap.stockHeapMeshColliderList[0].enabled);
        Assert.Equal("LoadObject", rule.followCamera.cameraName);
        // Waits for the EndLoaderLoad notification rather than a fixed time.
        StepUntil(() => heard.Contains("EndLoaderLoad"));
        // 45° is 50 percent of the arm's 90, the hold pose.
        Near(V(45, 0, 0), arm.transform.localEulerAngles);
        // The loader should stop near LoadAt at z 8.
        Assert.InRange(loader.transform.position.z, 5, 9);
        Assert.True(joint.tempOres.activeSelf && loader.canControl && heap.stockHeapMeshColliderList[0].enabled);
        Assert.Equal(5, heap.oreList.FindAll(o => o.localScale == Vector3.zero).Count);
        Assert.Equal("Follow", rule.followCamera.cameraName);

        Post("UnloadObject");
        Assert.Equal("UnLoadObject", rule.followCamera.cameraName);
        StepUntil(() => heard.Contains("EndLoaderUnload"));
        // UnloadOres is expected between the two end notifications, with nothing else heard.
        Assert.Equal(new[] { "EndLoaderLoad", "UnloadOres", "EndLoaderUnload" }, heard);
        Assert.Equal(80, arm.GetPercentValue());
        // Near UnloadAt at z 20, with the arm at the unload sequence's 80 percent.
        Assert.InRange(loader.transform.position.z, 16, 21);
        Assert.True(loader.canControl && !joint.shovelAirCollider.gameObject.activeSelf);

        // DestroyOreInstances hides tempOres again; moving the load target to z 26 then checks a
        // second load starting from the unloading spot.
        Post("DestroyOreInstances");
        Assert.False(joint.tempOres.activeSelf);
        joint.targetLoadPosition.position = V(0, 0, 26);
        Post("LoadObject");
        // A count of 4 means one more EndLoaderLoad after the first three notifications.
        StepUntil(() => heard.Count == 4);
        Assert.True(joint.tempOres.activeSelf);
        heap.loadPositionList.Add(Child("Near", loader, Vector3.zero).transform);
        heap.loadPositionList.Add(Child("Far", null, V(0, 0, 100)).transform);
        Post("CheckLoadPosition");
        // For this call with true, the expected result is the far transform at z 100, not the one
        // on the loader.
        Assert.Same(heap.loadPositionList[1], heap.getCloseTransform(heap.loadPositionList, loader.transform, true));
    }

    [Fact]
    public void TheLoaderMissionClearsThePileThenTipsTheShovelIntoTheTruck()
    {
        SandMissionNode sand = null;
        LoaderArea shovel = null;
        DumpTruckArea bed = null;
        // Registered before the level so finishing the mission can spawn LevelTip1_6(Clone).
        Engine.RegisterPrefab("LevelTip1_6", () => new GameObject("LevelTip1_6"));
        Level(() =>
        {
            rule.loaderSnowClearer = Clearer(loader, rule);
            // The loader starts with a full shovel, so emptying it into the bed is what ends the
            // mission.
            rule.loaderSnowClearer.shovelFull = true;
            sand = new GameObject("Sand").AddComponent<SandMissionNode>();
            rule.missionNodes.Add(sand);
            rule.missionNodes.Add(new GameObject("Success").AddComponent<SuccessNode>());
            sand.clearMission = new GameObject("Pile").AddComponent<ClearMission>();
            // A single SubOne finishes the pile.
            sand.clearMission.triggerNumber = 1;
            shovel = Child("Bucket", loader, V(0, 1, 3)).AddComponent<LoaderArea>();
            // Pitched -90° on X; later set to 30° to tip the load.
            shovel.transform.localEulerAngles = V(-90, 0, 0);
            shovel.shovelPlane = shovel.transform;
            shovel.valueDownSpeedRange = new Vector2(0, 0.5f);
            shovel.pitArea = shovel.gameObject.AddComponent<PitArea>();
            shovel.pitArea.snowPlane = Child("Snow", shovel, Vector3.zero).transform;
            shovel.pitArea.value = 1;
            // The two limit points start at x ±0.5 near the loader, outside the bed's box.
            shovel.loaderLimitPoints.Add(Child("L", null, V(-0.5f, 1, 3)).transform);
            shovel.loaderLimitPoints.Add(Child("R", null, V(0.5f, 1, 3)).transform);
            bed = Child("Bed", truck, Vector3.zero).AddComponent<DumpTruckArea>();
            // With the truck at x 30, board points A and B put the bed's box corners at world (31,
            // 2, 2) and (29, 0, -2).
            bed.boardPointPairs.Add(Child("A", bed, V(1, 2, 2)).transform);
            bed.boardPointPairs.Add(Child("B", bed, V(-1, 0, -2)).transform);
            bed.pitArea = bed.gameObject.AddComponent<PitArea>();
            bed.pitArea.snowPlane = Child("Snow", bed, Vector3.zero).transform;
            // The bed's snow plane is expected at value times up.
            bed.pitArea.localPositionFull = Vector3.up;
            bed.transfer = Child("Transfer", bed, Vector3.zero).transform;
        });
        Engine.Frame();
        Assert.True(sand.isActive && sand.clearMission.gameObject.activeSelf && rule.uiCtrl.crankSlider.gameObject.activeSelf);
        Assert.Equal(new[] { sand.clearMission.transform }, rule.ingameMission.mainTarget);
        sand.clearMission.SendMessage("SubOne");
        // After the pile's SubOne, the mission target switches from the pile to the bed's transfer
        // point.
        Engine.Step(1);
        Assert.Equal(new[] { bed.transfer }, rule.ingameMission.mainTarget);
        Assert.True(shovel.pitArea.value == 1 && !shovel.inDumpArea);

        // One limit point inside the box is not enough; both must be inside.
        shovel.loaderLimitPoints[0].position = V(30, 1, 1);
        Engine.Frame();
        Assert.False(shovel.inDumpArea);
        shovel.loaderLimitPoints[1].position = V(30.5f, 1, 1);
        Engine.Frame();
        // Entering the dump area switches the slider state and posts LoaderBeginUnloadMission
        // once.
        Assert.True(shovel.inDumpArea && rule.uiCtrl.currentSliderControlState);
        Assert.Equal(new[] { "LoaderBeginUnloadMission" }, heard);
        // Moving a point back out to x 40 keeps inDumpArea true.
        shovel.loaderLimitPoints[0].position = V(40, 1, 1);
        Engine.Frame();
        Assert.True(shovel.inDumpArea);
        shovel.transform.localEulerAngles = V(30, 0, 0);
        // With the shovel tipped to 30°, one second moves about half the load: shovel near 0.5,
        // bed above 0.4.
        Engine.Step(1);
        Assert.InRange(shovel.pitArea.value, 0.4f, 0.6f);
        Near(Vector3.up * bed.pitArea.value, bed.pitArea.snowPlane.localPosition);
        Assert.True(sand.isActive && bed.pitArea.value > 0.4f);
        // A further 1.2 s empties the shovel, fills the bed to at least 0.95, ends the sand node
        // and the game, hides the shovel slider, clears the targets and spawns the tip.
        Engine.Step(1.2f);
        Assert.False(sand.isActive);
        Assert.Equal(0, shovel.pitArea.value);
        Assert.InRange(bed.pitArea.value, 0.95f, 1);
        Assert.True(rule.isGameOver && !rule.uiCtrl.shovelSlider.gameObject.activeSelf);
        Assert.Empty(rule.ingameMission.mainTarget);
        Assert.NotNull(GameObject.Find("LevelTip1_6(Clone)"));
    }

    [Fact]
    public void ThePloughLaysItsTrackAndClearsThePileOfGarbage()
    {
        SnowClearer clearer = null;
        LoaderAutoLoad auto = null;
        ClearMission pile = null;
        GarbageCleator blade = null;
        HydraulicItem hydraulic = null;
        // LevelTip1_3 is expected after the loader stops at the stones.
        foreach (string tip in new[] { "LevelTip1_2", "LevelTip1_3" }) Engine.RegisterPrefab(tip, () => new GameObject(tip));
        Level(() =>
        {
            clearer = Clearer(loader, rule);
            blade = Child("Blade", loader, V(0, 0, 2)).AddComponent<GarbageCleator>();
            pile = new GameObject("Pile").AddComponent<ClearMission>();
            // Two blade hits are needed; three colliders tagged Garbage sit at z 5 to 7.
            pile.triggerNumber = 2;
            for (int i = 0; i < 3; i++) Child("Garbage", pile, V(0, 0, 5 + i)).AddComponent<BoxCollider>().tag = "Garbage";
            auto = loader.gameObject.AddComponent<LoaderAutoLoad>();
            auto.snowClearer = clearer;
            // The crank ranges 0..30 and the bucket -30..0, both at speed 1.
            auto.crankRotationItems = new[] { Rotation("Crank", loader, 0, 30, 1) };
            hydraulic = Item<HydraulicItem>("Hydraulic", loader, 0);
            hydraulic.itemSupportRoot = hydraulic.transform;
            // The support target is 2 ahead on the crank, so the hydraulic aims at a point that
            // moves with the crank.
            hydraulic.itemSupportTarget = Child("Target", auto.crankRotationItems[0], V(0, 0, 2)).transform;
            hydraulic.itemSupportRotationTarget = auto.crankRotationItems;
            hydraulic.itemSupportRotationTargetCurrentValue = new float[1];
            hydraulic.connectedItems = new JointItem[0];
            hydraulic.transform.localPosition = V(0, 0, -2);
            hydraulic.zAxis = true;
            hydraulic.actionDirection = 1;
            auto.shovelRotationItems = new[] { Rotation("Bucket", loader, -30, 0, 1) };
        });
        Engine.Frame();
        // Control switches to the loader before the blade is lowered.
        rule.ChangeToLoader();
        // Lowering at full throttle for 2.5 s drives the crank to 30 and the bucket to -30.
        auto.GoDown();
        Engine.SetAxis("Vertical", 1);
        Engine.Step(2.5f);
        Assert.Equal(30, auto.crankRotationItems[0].GetCurrentValue());
        Assert.Equal(-30, auto.shovelRotationItems[0].GetCurrentValue());
        // The hydraulic's forward is expected to point at its support target, tilted downward once
        // the crank has turned.
        Near((hydraulic.itemSupportTarget.position - hydraulic.transform.position).normalized, hydraulic.transform.forward);
        Assert.True(hydraulic.transform.forward.y < -0.2f);
        Assert.True(clearer.playParticlesFlag && clearer.particles[0].gameObject.activeSelf && clearer.runPartical.gameObject.activeSelf);
        // Speed while clearing is expected between 9 and clearingSpeed.
        Assert.InRange(loader.speed, 9, clearer.clearingSpeed + 0.01f);
        RCCSkidmarks track = clearer.snowRoadSkidmarks;
        // Ten to fourteen marks in 2.5 s, each linked to the previous by lastIndex (the first has
        // -1), 3 wide and laid at height minus detectDistance.
        Assert.InRange(track.marks.Count, 10, 14);
        Assert.True(track.marks[0].lastIndex == -1 && track.marks[5].lastIndex == 4);
        Assert.Equal(3, (track.marks[5].right - track.marks[5].left).magnitude, 3);
        Assert.Equal(-clearer.detectDistance, track.marks[5].left.y);

        // First hit: the garbage child is gone after one frame, but the pile is not yet clear.
        Enter(blade, pile.transform.GetChild(0));
        Engine.Frame();
        Assert.Equal(2, pile.transform.childCount);
        Assert.False(pile.clearOver);
        // The second hit meets triggerNumber 2 and sets clearOver without a frame.
        Enter(blade, pile.transform.GetChild(0));
        Assert.True(pile.clearOver);

        // A MissionPointAreaTrigger area and then two cubes entering a CubeTrriger each post
        // LoaderBeginStone.
        Enter(clearer, new GameObject("Area") { tag = "MissionPointAreaTrigger" }.AddComponent<BoxCollider>());
        CubeTrriger cube = new GameObject("Stones").AddComponent<CubeTrriger>();
        Enter(cube, new GameObject("Cube 1").AddComponent<BoxCollider>());
        Enter(cube, new GameObject("Cube 2").AddComponent<BoxCollider>());
        Assert.Equal(new[] { "LoaderBeginStone", "LoaderBeginStone" }, heard);
        Engine.SetAxis("Vertical", 0);
        // With the throttle released, 2.1 s later LevelTip1_3 appears and the loader is at rest.
        Engine.Step(2.1f);
        Assert.NotNull(GameObject.Find("LevelTip1_3(Clone)"));
        Assert.Equal(0, loader.speed);

        Engine.SetAxis("Vertical", 1);
        // Raising at full throttle for 3.1 s returns both items to 0, stops all particles and lets
        // speed exceed 20.
        auto.GoUp();
        Engine.Step(3.1f);
        Assert.Equal(0, auto.crankRotationItems[0].GetCurrentValue());
        Assert.Equal(0, auto.shovelRotationItems[0].GetCurrentValue());
        Assert.False(clearer.playParticlesFlag || clearer.particles[0].gameObject.activeSelf || clearer.runPartical.gameObject.activeSelf);
        Assert.True(loader.speed > 20);
        // While raised, no new marks are laid, but a blade hit still removes a garbage child.
        int marks = track.marks.Count;
        Enter(blade, pile.transform.GetChild(0));
        Engine.Step(1);
        Assert.Equal(marks, track.marks.Count);
        Assert.Equal(1, pile.transform.childCount);
        // Word3D with direction -1 and a support value of 1 is expected to leave zero local
        // rotation after Init.
        hydraulic.hydraulicType = HydraulicType.Word3D;
        hydraulic.actionDirection = -1;
        hydraulic.itemSupportRotationTargetCurrentValue[0] = 1;
        hydraulic.Init();
        Near(Vector3.zero, hydraulic.transform.localEulerAngles);
    }

    [Fact]
    public void JointItemsMoveInTheirLimitsDriveTheirConnectedItemsAndRunInSequence()
    {
        MoveLocalItem slide = null, piston = null;
        LineItem line = null;
        RotateLocalItem arm = null;
        JointItemSequenceAction sequence = null;
        GameObject done = null;
        int finished = 0;
        Engine.Build(() =>
        {
            slide = Item<MoveLocalItem>("Slide", null, 2);
            piston = Item<MoveLocalItem>("Piston", null, 2);
            line = Item<LineItem>("Line", null, 0);
            // The line sits at z -2 with initial length 2 toward the slide at z 0; the slide
            // drives the line and the line drives the piston.
            line.transform.position = V(0, 0, -2);
            line.initLength = 2;
            line.targetConnect = slide.transform;
            line.connectedItems.Add(piston);
            slide.connectedItems.Add(line);
            arm = Item<RotateLocalItem>("Arm", null, 90, true);
            // Arm to 100 percent, then slide to 0, each over 0.5 s.
            sequence = Sequence(arm, (arm, 100), (slide, 0));
            sequence.finishEvent.AddListener(() => finished++);
        });
        Engine.Frame();
        slide.RecaculateActionSpeed(1);
        // Moving to 50 percent (z 1) reaches 0.4..0.6 at 0.26 s and completes by 0.56 s, then
        // calls back with the slide's GameObject.
        slide.BeginAction(50, g => done = g);
        Engine.Step(0.26f);
        Assert.InRange(slide.transform.localPosition.z, 0.4f, 0.6f);
        Assert.Null(done);
        Engine.Step(0.3f);
        Assert.Same(slide.gameObject, done);
        Assert.Equal(1, slide.transform.localPosition.z);
        // With the slide at z 1 the line reads 50 percent and puts the piston at z 1; at z 2 the
        // piston reaches 100.
        Assert.Equal(50, line.GetPercentValue());
        Assert.Equal(1, piston.transform.localPosition.z, 3);
        // Direction 1 with no time limit drives the slide to its top.
        slide.SetActionDirection(1, float.MaxValue);
        Engine.Step(1);
        Assert.Equal(2, slide.transform.localPosition.z);
        Assert.Equal(100, piston.GetPercentValue());

        // At 0.3 s only the first step, the arm, is moving and the slide is still at 100; by 1.3 s
        // the arm is at 100, the slide at 0 and the finish event has fired once.
        sequence.BeginSequenceAction();
        Engine.Step(0.3f);
        Assert.InRange(arm.GetPercentValue(), 30, 90);
        Assert.Equal(100, slide.GetPercentValue());
        Engine.Step(1);
        Assert.True(arm.GetPercentValue() == 100 && slide.GetPercentValue() == 0 && finished == 1);
        arm.SetPercentValue(0);
        slide.SetPercentValue(100);
        // With the second synchronization entry removed and the order reversed, the slide moves
        // first (10..70 at 0.3 s, arm untouched) and the arm reaches 100 afterwards, firing finish
        // a second time.
        sequence.sequenceActionSynchronization.RemoveAt(1);
        sequence.ReverseSequence();
        sequence.BeginSequenceAction();
        Engine.Step(0.3f);
        Assert.InRange(slide.GetPercentValue(), 10, 70);
        Assert.Equal(0, arm.GetPercentValue());
        Engine.Step(1);
        Assert.True(arm.GetPercentValue() == 100 && finished == 2);

        JointItemTargetPercentControl control = new GameObject("Control").AddComponent<JointItemTargetPercentControl>();
        control.itemList.Add(arm);
        // With reverseSliderValue, a slider at 25 of 100 targets 75 percent; the arm passes 20..70
        // at 0.2 s and reaches 75 by 0.7 s.
        control.reverseSliderValue = true;
        Engine.Frame();
        control.OnSliderValueControl(new Slider { maxValue = 100, value = 25 });
        Engine.Step(0.2f);
        Assert.InRange(arm.GetPercentValue(), 20, 70);
        Engine.Step(0.5f);
        Assert.Equal(75, arm.GetPercentValue());
        TowardSupportItem support = new GameObject("Support").AddComponent<TowardSupportItem>();
        // Reset is expected to set itemRoot to the item's own transform.
        support.Reset();
        Assert.Same(support.transform, support.itemRoot);
    }
}
