/*
 * Drives the car-park level's digger, dump truck, position AI, spline driver, tracks and stone
 * mission, and checks the level rule's state as each runs. Park adds a ParkNode followed by a
 * SuccessNode to the rule's mission nodes, so finishing that park ends the level. Ai attaches
 * position AI that steers a car toward a target, and Spline builds a CurvySpline from control
 * points. Each test wires its parts inside Level, steps frames, and checks the rule, the vehicles
 * and the animated parts.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using JointItems;
using UnityEngine;
using Xunit;

public class DiggerDumpAiTests : VehicleWorkTest
{
    /// <summary>
    /// The SuccessNode after the park node is what lets the tests expect isGameOver once the park
    /// completes.
    /// </summary>
    static ParkNode Park(CarParkGameRule rule, bool final)
    {
        ParkNode node = new GameObject("Park").AddComponent<ParkNode>();
        node.isFinalPoint = final;
        node.parkArea = new GameObject("Area").AddComponent<ParkArea>();
        node.parkArea.center = Child("Center", node.parkArea, Vector3.zero).AddComponent<ParkTriger>();
        rule.missionNodes.Add(node);
        rule.missionNodes.Add(new GameObject("Success").AddComponent<SuccessNode>());
        return node;
    }

    /// <summary>
    /// The car is both the driven target and its own anchor; the backward flag goes to Condition,
    /// and the dump truck passes true.
    /// </summary>
    static VehiclePositionAiControl Ai(RCCCarControllerV2 car, bool backward)
    {
        VehiclePositionAiControl ai = car.gameObject.AddComponent<VehiclePositionAiControl>();
        ai.carTarget = car;
        ai.anchorPosition = car.transform;
        ai.pointCondition = Condition(backward);
        return ai;
    }

    static CurvySpline Spline(params Vector3[] points)
    {
        CurvySpline spline = new GameObject("Spline").AddComponent<CurvySpline>();
        // Each point becomes a CurvySplineSegment child, in the order given, which sets the
        // spline's direction.
        foreach (Vector3 p in points) Child("CP", spline, p).AddComponent<CurvySplineSegment>();
        return spline;
    }

    [Fact]
    public void TheDiggerScoopsFillsTheTruckAndCompletesItsParkNode()
    {
        ParkNode park = null;
        DiggerControl digger = null;
        RotateLocalItem arm = null, bucket = null;
        FullTruckAnimation load = null;
        Level(() =>
        {
            park = Park(rule, false);
            // A digger park that swaps in the full truck: completing it should fill the truck and
            // empty the pile.
            park.isDigger = park.isChangeFullTruck = true;
            park.effect = new GameObject("Effect").transform;
            rule.uiCtrl.controlRoots = new GameObject("Controls");
            rule.userDigger = new GameObject("Digger").AddComponent<RCCCarControllerV2>();
            digger = rule.userDigger.gameObject.AddComponent<DiggerControl>();
            arm = Item<RotateLocalItem>("Arm", digger, 60, true);
            bucket = Item<RotateLocalItem>("Bucket", digger, 90, true);
            // Two arm steps, up to 100 then back to 0; the bucket sequence hangs on step 1, so the
            // bucket tips while the arm returns.
            digger.sequenceAction = Sequence(arm, (arm, 100), (arm, 0));
            JointItemSequenceAction dump = Sequence(bucket, (bucket, 100));
            digger.sequenceAction.sequenceActionSynchronization[1].sequenceAction = dump;
            // The sequence's begin and finish events are what lock and release the digger's
            // controls and the camera view.
            digger.sequenceAction.begineEvent.AddListener(digger.animationStart);
            digger.sequenceAction.finishEvent.AddListener(digger.animationComplete);
            // Dust plays only while the bucket sequence runs.
            dump.begineEvent.AddListener(digger.startParti);
            dump.finishEvent.AddListener(digger.endParti);
            digger.particle = new GameObject("Dust");
            digger.groundArea = new GameObject("Ground").AddComponent<PitArea_Dump>();
            digger.groundArea.snowPlane = Child("Pile", digger.groundArea, Vector3.zero).transform;
            digger.groundArea.localScaleFull = Vector3.one;
            load = truck.gameObject.AddComponent<FullTruckAnimation>();
            load.snowPlane = Child("Load", truck, Vector3.zero).transform;
            load.localScaleFull = Vector3.one;
            load.localScaleLittle = V(1, 0.3f, 1);
        });
        Engine.Frame();
        Assert.True(park.isActive && rule.isChangeFullTruck);
        // Marking the area succeeded starts the scoop: controls are hidden and the camera switches
        // to "UnLoadObject".
        park.parkArea.succeed = true;
        Engine.Frame();
        Assert.True(rule.isDiggerAnimationing && !rule.userDigger.canControl && !rule.uiCtrl.controlRoots.activeSelf);
        Assert.Equal("UnLoadObject", rule.followCamera.cameraName);
        // At 0.3 s the arm is part way up and the bucket has not moved; by 0.6 s dust is on and
        // the bucket is tipping.
        Engine.Step(0.3f);
        Assert.InRange(arm.GetPercentValue(), 30, 90);
        Assert.Equal(0, bucket.GetPercentValue());
        Engine.Step(0.3f);
        Assert.True(digger.particle.activeSelf && bucket.GetPercentValue() > 0);
        Engine.Step(1f);
        Assert.True(arm.GetPercentValue() == 0 && bucket.GetPercentValue() == 100);
        Assert.False(rule.isDiggerAnimationing || park.isActive || digger.particle.activeSelf);
        Assert.True(rule.userDigger.canControl && rule.uiCtrl.controlRoots.activeSelf && rule.isGameOver);
        // After the scoop, the ground pile is scaled to zero and the truck load to full scale.
        Near(Vector3.zero, digger.groundArea.snowPlane.localScale);
        Near(Vector3.one, load.snowPlane.localScale);
    }

    [Fact]
    public void TheDumpTruckBacksUpTipsItsBedEmptyAndReportsTheUnload()
    {
        ParkNode final = null;
        TruckAni dumper = null;
        VehicleAirCollider air = null;
        StockHeapCollider heap = null;
        ParticleSystem snow = null;
        Level(() =>
        {
            final = Park(rule, true);
            FactoryArrowNotification arrows = new GameObject("Arrows").AddComponent<FactoryArrowNotification>();
            dumper = truck.gameObject.AddComponent<TruckAni>();
            // The dump truck only opens when the arrows' begin-unload event fires.
            arrows.dumpTruckBeginUnloadMissionEvent.AddListener(dumper.Open);
            dumper.aiControl = Ai(truck, true);
            dumper.container = Child("Container", truck, Vector3.zero).transform;
            dumper.backCover = Child("BackCover", dumper.container, Vector3.zero).transform;
            dumper.containerTargetRotation = V(-50, 0, 0);
            dumper.targetPosition = new GameObject("AiTarget").transform;
            // After tipping, the truck drives forward by this much; the test expects its z to rise
            // by 2 to 4.
            dumper.moveForwardOffset = 3;
            dumper.icePhysicMaterial = new PhysicMaterial();
            dumper.containerCollider.Add(dumper.container.gameObject.AddComponent<BoxCollider>());
            DumpTruckArea bed = rule.userDumpArea = Child("Bed", truck, Vector3.zero).AddComponent<DumpTruckArea>();
            bed.pitArea = bed.gameObject.AddComponent<PitArea>();
            bed.pitArea.snowPlane = Child("Snow", bed, Vector3.zero).transform;
            bed.pitArea.localPositionFull = Vector3.up;
            // A bed value of 1 is a full load; the unload must bring it to 0.
            bed.pitArea.value = 1;
            bed.shovelSnowParticleSystem.Add(snow = Child("Fall", bed, Vector3.zero).AddComponent<ParticleSystem>());
            // Each list holds one range for the single fall particle system; mid-unload the test
            // expects it emitting above 10, and 0 at the end.
            bed.shovelSnowSpeedRanges.Add(new Vector2(0, 4));
            bed.shovelSnowSizeRanges.Add(new Vector2(0, 1));
            bed.shovelSnowEmittionRange.Add(new Vector2(0, 50));
            air = new GameObject("Air").AddComponent<VehicleAirCollider>();
            air.carTarget = truck;
            air.truckAni = dumper;
            air.airCollideRoot = Child("Walls", air, Vector3.zero).transform;
            heap = new GameObject("Heap").AddComponent<StockHeapCollider>();
            heap.stockHeapColliderList.Add(heap.gameObject.AddComponent<BoxCollider>());
        });
        Engine.Frame();
        // The air collider renames itself when it starts.
        Assert.Equal("Truck1AirCollider", air.name);
        // Switching to the loader shows the air walls and puts them at the truck's position.
        rule.ChangeToLoader();
        Engine.Frame();
        Assert.True(air.airCollideRoot.gameObject.activeSelf);
        Near(truck.transform.position, air.transform.position);
        final.parkArea.succeed = true;
        Engine.Frame();
        // Reaching the final park turns off the stock heap colliders and hands the truck to the
        // AI.
        Assert.False(heap.stockHeapColliderList[0].enabled);
        Assert.True(truck.controlByOther);
        // The truck first reverses to z between -3 and -1, then opens: ice material on the
        // container and back cover hidden.
        StepUntil(() => dumper.isOpen);
        Assert.InRange(truck.transform.position.z, -3, -1);
        Assert.Same(dumper.icePhysicMaterial, dumper.containerCollider[0].material);
        Assert.False(dumper.backCover.gameObject.activeSelf);
        float z = truck.transform.position.z;
        // Mid-tip the container is at -50 degrees, the bed is part empty, snow falls and the air
        // walls are off.
        Engine.Step(1.5f);
        Near(Quaternion.Euler(-50, 0, 0) * Vector3.forward, dumper.container.localRotation * Vector3.forward);
        Assert.InRange(rule.userDumpArea.pitArea.value, 0.2f, 0.8f);
        Assert.True(snow.isPlaying && snow.emissionRate > 10 && !air.airCollideRoot.gameObject.activeSelf);
        // At the end the truck has moved forward, the bed is empty and reset, and the container is
        // level and closed.
        StepUntil(() => rule.unLoadOver);
        Assert.InRange(truck.transform.position.z, z + 2, z + 4);
        Assert.Equal(0, rule.userDumpArea.pitArea.value);
        Near(Vector3.zero, rule.userDumpArea.pitArea.snowPlane.localPosition);
        Assert.Equal(0, snow.emissionRate);
        Near(Vector3.forward, dumper.container.localRotation * Vector3.forward);
        Assert.False(dumper.isOpen);
        Engine.Frame();
        // The rule sees the game over only on the frame after the unload, and the camera then
        // follows the truck.
        Assert.True(rule.isGameOver && !final.isActive);
        Assert.Same(truck.transform, rule.followCamera.target);
    }

    [Fact]
    public void TheAiDrivesForwardOrReversesStopsCloseAndSlowAndKeepsItsPathOrder()
    {
        VehiclePositionAiControl ai = null;
        VehiclePositionAiPathControl path = null;
        Level(() =>
        {
            ai = Ai(loader, false);
            path = loader.gameObject.AddComponent<VehiclePositionAiPathControl>();
            path.aiControl = ai;
            path.middlePointCondition = Condition(false);
            path.finalPointCondition = Condition(true);
            // P3 at z 14 lies behind P2 at z 20, so the last leg should be driven in reverse.
            path.pathPoint = new List<Transform> { Child("P1", null, V(0, 0, 10)).transform, Child("P2", null, V(0, 0, 20)).transform, Child("P3", null, V(0, 0, 14)).transform };
        });
        Engine.Frame();
        int done = 0;
        // Starting the path takes control from the player until the callback runs.
        path.BeginAiPathControl(() => done++);
        Assert.True(loader.controlByOther && !loader.canControl);
        Engine.Step(1);
        Assert.True(loader.motorInput > 0 && loader.forwardSpeed > 0);
        StepUntil(() => path.currentPointIndex == 1);
        Assert.InRange(loader.transform.position.z, 9, 11);
        StepUntil(() => path.currentPointIndex == 2);
        Assert.InRange(loader.transform.position.z, 19, 21);
        Engine.Step(0.5f);
        // Heading for P3 behind it, the loader reverses: negative motor input and speed.
        Assert.True(loader.motorInput < 0 && loader.forwardSpeed < 0);
        StepUntil(() => done > 0);
        Assert.InRange(loader.transform.position.z, 13, 15);
        // At the end the loader is stopped, the player has control back and the AI is off.
        Assert.True(loader.Rigidbody.velocity == Vector3.zero && loader.canControl && !loader.controlByOther && !ai.enabled);

        ai.pointCondition = Condition(false);
        // With the forward condition and a target behind it, the loader drives forward and steers
        // instead of reversing.
        ai.BeginMoveTargetPosition(path.pathPoint[0], ai.pointCondition, () => done++);
        Engine.Step(1);
        Assert.True(loader.motorInput > 0 && Mathf.Abs(loader.steerInput) > 0.1f);
    }

    [Fact]
    public void TheSplinesMeasureThemselvesAndTheLoaderFollowsThemToTheEnd()
    {
        // Two 10-unit legs with a bend at (0, 0, 10): the curved length is between 20 and 21, and
        // the middle control point sits at TF 0.5.
        CurvySpline bend = Spline(V(0, 0, 0), V(0, 0, 10), V(10, 0, 10));
        Assert.InRange(bend.Length, 20, 21);
        Near(V(0, 0, 10), bend.Interpolate(0.5f));
        Near(V(0, 0, 10), bend.InterpolateByDistance(bend.ControlPoints[0].Length));
        Assert.Equal(0.5f, bend.DistanceToTF(bend.ControlPoints[0].Length), 3);
        Assert.True(bend.GetTangent(0.1f).z > 0.95f && bend.GetTangent(0.9f).x > 0.95f);
        Assert.Same(bend.ControlPoints[1], bend.FirstVisibleControlPoint.NextControlPoint);
        Assert.True(bend.LastVisibleControlPoint.IsLastControlPoint);
        // A straight line to z 20 measures exactly 20, so distance 5 lands at z 5; the end is put
        // back before the driver uses it.
        bend.LastVisibleControlPoint.Position = V(0, 0, 20);
        Assert.Equal(20, bend.Length, 2);
        Near(V(0, 0, 5), bend.InterpolateByDistance(5));
        bend.LastVisibleControlPoint.Position = V(10, 0, 10);

        VehiclePathAI driver = null;
        WheelRotationAdjust wheel = null;
        // Listed from z 30 down to z 5; the driver runs it from its last point back to its first.
        CurvySpline back = Spline(V(10, 0, 30), V(10, 0, 20), V(10, 0, 5));
        Engine.Build(() =>
        {
            RCCCarControllerV2 car = Child("Loader2", null, V(0, 0, -1)).AddComponent<RCCCarControllerV2>();
            driver = car.gameObject.AddComponent<VehiclePathAI>();
            driver.carTarget = car.gameObject.AddComponent<LoaderAnimator>();
            wheel = Child("Wheel", car, Vector3.zero).AddComponent<WheelRotationAdjust>();
            wheel.CorrespondingCollider = wheel.gameObject.AddComponent<WheelCollider>();
            driver.pathSplines.AddRange(new[] { bend, back });
            // The second spline is driven backward, so its move speed is negative.
            driver.backwardFlagList.AddRange(new[] { false, true });
            // A high value makes the loader turn almost at once to the path heading.
            driver.rotationLerpValue = 50;
        });
        Main.Sington();
        // Main's singleton is created before the loader animator's Init runs.
        driver.carTarget.Init();
        Engine.Frame();
        bool ended = false;
        driver.BeginAction(() => ended = true);
        // Starting the action moves the first spline's start to the car at (0, 0, -1) and joins
        // the second spline's end to the first's end.
        Near(V(0, 0, -1), bend.FirstVisibleControlPoint.Position);
        Near(V(10, 0, 10), back.LastVisibleControlPoint.Position);
        Assert.Equal(bend.Length + back.Length, driver.totalPathLength);
        StepUntil(() => driver.totalCurrentPathLength > 4);
        Assert.True(driver.carTarget.targetCar.controlByOther && wheel.rotationAdjustSpeed > 0);
        Assert.True(driver.transform.forward.z > 0.95f);
        // Five units into the second spline, reversing from z 10 toward z 30 puts the loader near
        // z 15.
        StepUntil(() => driver.totalCurrentPathLength > bend.Length + 5);
        Assert.True(driver.maxMoveSpeed < 0 && driver.currentIndex == 1);
        Assert.InRange(driver.transform.position.z, 14, 16);
        StepUntil(() => ended);
        // The run ends at the second spline's first point, z 30, with control and wheel spin
        // handed back.
        Assert.InRange(driver.transform.position.z, 29.9f, 30);
        Assert.False(driver.inAction || driver.carTarget.targetCar.controlByOther);
        Assert.Equal(0, wheel.rotationAdjustSpeed);
        // At three quarters of the bend the path already points along +x.
        Assert.True(driver.GetForDirectionInSplineByPercent(bend, 0.75f).x > 0.9f);
    }

    [Fact]
    public void TracksScrollAndSplashInWaterAndAStoneLeavingEndsItsMission()
    {
        DiggerWheelContral tracks = null;
        WaterTrigger water = null;
        GetStoneArea stone = null;
        Level(() =>
        {
            tracks = truck.gameObject.AddComponent<DiggerWheelContral>();
            tracks.leftLvdais = new Material(new Shader());
            tracks.rightLvdais = new Material(new Shader());
            truck.FrontLeftWheelCollider = truck.gameObject.AddComponent<WheelCollider>();
            water = Child("Track", truck, Vector3.zero).AddComponent<WaterTrigger>();
            water.waterWave = water.gameObject.AddComponent<ParticleSystem>();
            tracks.particles = new List<ParticleSystem> { Child("Splash", water, Vector3.zero).AddComponent<ParticleSystem>() };
            stone = new GameObject("StoneArea").AddComponent<GetStoneArea>();
            rule.missionNodes.Add(stone);
            rule.missionNodes.Add(new GameObject("Success").AddComponent<SuccessNode>());
            stone.stoneTrigger = new GameObject("StoneTrigger");
            stone.stoneTrigger.AddComponent<Stonetrigger>().area = stone;
        });
        // With forward input alone, both track textures scroll by the same negative offset and no
        // splash plays.
        Engine.SetAxis("Vertical", 1);
        Engine.Step(1);
        float offset = tracks.leftLvdais.GetTextureOffset("_MainTex").y;
        Assert.True(offset < 0 && offset == tracks.rightLvdais.GetTextureOffset("_MainTex").y);
        Assert.False(tracks.particles[0].isPlaying);
        // Entering a collider tagged "Water" with a left turn starts the wave and splash, scrolls
        // the right track further and gives the left the opposite offset.
        Enter(water, new GameObject("Lake") { tag = "Water" }.AddComponent<BoxCollider>());
        Engine.SetAxis("Horizontal", -1);
        Engine.Frame();
        Assert.True(water.isInWater && water.waterWave.isPlaying && tracks.particles[0].isPlaying);
        Assert.True(tracks.rightLvdais.GetTextureOffset("_MainTex").y < offset);
        Assert.Equal(-tracks.rightLvdais.GetTextureOffset("_MainTex").y, tracks.leftLvdais.GetTextureOffset("_MainTex").y);

        // The stone mission is already active with its trigger shown, and the stone is listed as a
        // main target.
        Assert.True(stone.isActive && stone.stoneTrigger.activeSelf && stone.stoneTrigger.GetComponent<Stonetrigger>().hitted);
        Assert.Contains(stone.transform, rule.ingameMission.mainTarget);
        Collider rock = new GameObject("Rock") { tag = "stone" }.AddComponent<BoxCollider>();
        // A rock tagged "stone" entering the trigger does not end the mission; only its leaving
        // does.
        Enter(stone.stoneTrigger.GetComponent<Stonetrigger>(), rock);
        Assert.True(stone.isActive);
        stone.stoneTrigger.SendMessage("OnTriggerExit", rock);
        Assert.False(stone.isActive || stone.stoneTrigger.activeSelf);
        Assert.Equal(1, rule.ingameMission.allStoneMissionNumber);
        Assert.True(rule.isGameOver);
        Engine.SetAxis("Vertical", 0);
        // With no input the truck stops and the splash ends.
        Engine.Step(5);
        Assert.True(truck.speed == 0 && !tracks.particles[0].isPlaying);
    }
}
