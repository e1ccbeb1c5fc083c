/*
 * Drives a parking level through scripted trigger contacts and input axes. It checks that a parked
 * truck hands its load to a conveyor, that a final point ends only on a straight, centred stop
 * held long enough, and that goods, the progress bar and the node counter react as expected. The
 * first two tests build their scene through Scene, which creates the rule, the truck and a point
 * with two stop cubes inside Engine.Build. They then alternate Stand, frame stepping and axis
 * input before checking state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingConveyorTests : GameTest
{
    /// <summary>
    /// Assigned inside Scene's build callback, so these are set only after Scene has built, and
    /// also inside the optional callback, which runs after them.
    /// </summary>
    RCCCarControllerV2 truck;
    Collider parkTrigger;

    /// <summary>Builds the level rule, the user's truck with its "TriggerPatking" collider, and the given point with its two cubes.</summary>
    T Scene<T>(System.Action more = null) where T : ParkingPointBase
    {
        T point = null;
        Main.Sington();
        Engine.Build(() =>
        {
            CarParkGameRule rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
            rule.ingameMission = rule.gameObject.AddComponent<InGameMission>();
            rule.uiCtrl = new GameObject("UI").AddComponent<InGameUICtrl>();
            rule.followCamera = new GameObject("Camera").AddComponent<FollowCamera>();
            truck = rule.userCar = new GameObject("Truck1").AddComponent<RCCCarControllerV2>();
            // Stand hands this child collider to the cubes, not the truck's own, so it carries the
            // tag and sits under the truck. The final-point test still expects the cube to record
            // the truck's game object as hitObject.
            parkTrigger = new GameObject("Trigger") { tag = "TriggerPatking" }.AddComponent<BoxCollider>();
            parkTrigger.transform.SetParent(truck.transform, false);
            point = new GameObject("Point").AddComponent<T>();
            // The cubes sit at local z +2 and -2, so with the point at z 8 they lie at world z 10
            // and 6.
            point.transform.position = new Vector3(0, 0, 8);
            point.isActive = true;
            point.cube01 = Cube(point, 2);
            point.cube02 = Cube(point, -2);
            // Runs last, once truck exists, so extra objects can be parented to it, as the
            // conveyor test does with the load.
            if (more != null) more();
        });
        return point;
    }

    static StopCube Cube(Component point, float z)
    {
        StopCube cube = new GameObject("Cube").AddComponent<StopCube>();
        // Tests read whether a cube is shown from this renderer's enabled flag.
        cube.gameObject.AddComponent<MeshRenderer>();
        cube.transform.SetParent(point.transform, false);
        cube.transform.localPosition = new Vector3(0, 0, z);
        return cube;
    }

    /// <summary>The truck's trigger enters both cubes and stays there for the given seconds, one contact a fixed step.</summary>
    void Stand(ParkingPointBase point, float seconds)
    {
        StopCube[] cubes = { point.cube01, point.cube02 };
        foreach (StopCube c in cubes) c.SendMessage("OnTriggerEnter", parkTrigger);
        // Each pass sends one stay contact per cube, then one frame. With a step of 0.02 s, 0.25 s
        // gives 13 passes (t = 0 to 0.24), though float accumulation can shift one pass at the
        // bound.
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            foreach (StopCube c in cubes) c.SendMessage("OnTriggerStay", parkTrigger);
            Engine.Frame();
        }
    }

    [Fact]
    public void AStraightParkRunsTheConveyorAndShowsTheLoad()
    {
        TransmissionControl belt = null;
        GoodTriger load = null;
        // The load and belt are made in the callback so the load can hang under the already built
        // truck.
        TrueParkingPoint point = Scene<TrueParkingPoint>(() =>
        {
            load = new GameObject("GoodTriger").AddComponent<GoodTriger>();
            load.transform.SetParent(truck.transform, false);
            load.fill = new Material(new Shader());
            // Seven load goods, each with a collider, body and GoodsControl. The end of the test
            // expects all of them active and unparented.
            load.goods = new Transform[7];
            for (int i = 0; i < 7; i++)
            {
                GameObject good = new GameObject("good");
                good.AddComponent<BoxCollider>();
                good.AddComponent<Rigidbody>();
                good.AddComponent<GoodsControl>();
                good.transform.SetParent(load.transform, false);
                load.goods[i] = good.transform;
            }
            belt = new GameObject("Belt").AddComponent<TransmissionControl>();
            belt.transform.position = new Vector3(20, 0, 0);
            // Turned 90° about y, the belt's local up stays world up, so the start point at local
            // (0,1,0) lands at world (20,1,0). That is where each sent good is expected to appear.
            belt.transform.eulerAngles = new Vector3(0, 90, 0);
            belt.transmissionCamera = new GameObject("BeltCamera").AddComponent<Camera>();
            belt.belt = new Material(new Shader());
            belt.speed = 0.01f;
            // Three goods to send, so the loop below expects exactly three moving objects before
            // the belt empties.
            belt.goodsCount = 3;
            belt.goodsName = "Moving";
            belt.newMaterial = new PhysicMaterial();
            GameObject start = new GameObject("StartPoint");
            start.transform.SetParent(belt.transform, false);
            start.transform.localPosition = Vector3.up;
            new GameObject("DropTarget").transform.position = new Vector3(20, 1, 10);
        });
        Engine.SetAxis("Vertical", 1);
        // Throttles forward until the truck passes z 4 or 500 frames run out, then lets go and
        // settles for 1.5 s.
        for (int i = 0; i < 500 && truck.transform.position.z < 4; i++) Engine.Frame();
        Engine.SetAxis("Vertical", 0);
        Engine.Step(1.5f);
        Assert.False(point.cube01.GetComponent<MeshRenderer>().enabled || point.cube02.GetComponent<MeshRenderer>().enabled);
        Assert.False(load.goods.Any(g => g.gameObject.activeSelf) || belt.transmissionCamera.gameObject.activeSelf);
        // 0.25 s on both cubes does not yet start the belt. A further 0.1 s does, and also shows
        // the belt camera and deactivates the point.
        Stand(point, 0.25f);
        Assert.False(belt.inMoving);
        Stand(point, 0.1f);
        Assert.True(belt.inMoving && belt.transmissionCamera.gameObject.activeSelf && !point.isActive);
        // Throttle is held during unloading to show the truck stays at its parked position until
        // the belt is done.
        Engine.SetAxis("Vertical", 1);
        Vector3 parked = truck.transform.position;
        GameObject[] sent = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
            GameObject good = sent[i] = belt.movingGameObject;
            // Each frame yields a fresh object, renamed "Moving", that is not one of the load's
            // own goods.
            Assert.True(good.activeSelf && good.name == "Moving" && !load.goods.Contains(good.transform));
            Assert.Same(belt.newMaterial, good.GetComponent<Collider>().material);
            Near(new Vector3(20, 1, 0), good.transform.position);
            Near(new Vector3(7, 0, 0), good.GetComponent<Rigidbody>().velocity);
            // Faking the good leaving the belt renames it "Good" and swaps its belt velocity for
            // (0, 0, 4.9).
            belt.SendMessage("OnCollisionExit", new Collision(good.GetComponent<Collider>()));
            Assert.Equal("Good", good.name);
            Near(new Vector3(0, 0, 4.9f), good.GetComponent<Rigidbody>().velocity);
        }
        Engine.Frame();
        Assert.Null(belt.movingGameObject);
        Assert.Equal(parked, truck.transform.position);
        // Offset is sampled so the check below can prove the belt texture scrolled, by 0.01 to
        // 0.5, while it ran.
        float offset = belt.belt.mainTextureOffset.x;
        Engine.Step(1.1f);
        Assert.False(belt.inMoving || belt.transmissionCamera.gameObject.activeSelf);
        Assert.InRange(belt.belt.mainTextureOffset.x - offset, 0.01f, 0.5f);
        // Comparing with null uses Unity's equality, which is true for destroyed objects, so this
        // checks that every sent copy is gone. It also checks that control returned and the held
        // throttle moved the truck on.
        Assert.True(sent.All(g => g == null) && truck.canControl && truck.transform.position.z > parked.z);
        Assert.True(load.goods.All(g => g.gameObject.activeSelf && g.parent == null));

        Assert.Equal(0, load.totleGoods);
        // Seven goods enter and one leaves. The truck's own trigger entering is not counted, so
        // the total is 6.
        foreach (Transform good in load.goods) load.SendMessage("OnTriggerEnter", good.GetComponent<Collider>());
        load.SendMessage("OnTriggerExit", load.goods[0].GetComponent<Collider>());
        load.SendMessage("OnTriggerEnter", parkTrigger);
        Assert.Equal(6, load.totleGoods);
        Engine.Step(0.5f);
        Near(Color.white, load.fill.GetColor("_Color"));
    }

    [Fact]
    public void OnlyAStraightCentredStopLongEnoughEndsTheFinalPoint()
    {
        FinalParkingPoint point = Scene<FinalParkingPoint>();
        // With isShowCube set, one frame is enough for the cube's renderer to be enabled.
        point.isShowCube = true;
        Engine.Frame();
        Assert.True(point.cube01.GetComponent<MeshRenderer>().enabled);
        truck.transform.position = new Vector3(0, 0, 8);
        // A 30° yaw keeps the point active even after 0.5 s of contact.
        truck.transform.eulerAngles = new Vector3(0, 30, 0);
        Stand(point, 0.5f);
        Assert.True(point.isActive);
        truck.transform.eulerAngles = Vector3.zero;
        // Straight but 0.5 off centre, for a short 0.1 s stand, also leaves it active.
        truck.transform.position = new Vector3(0.5f, 0, 8);
        Stand(point, 0.1f);
        Assert.True(point.isActive);
        truck.transform.position = new Vector3(0.3f, 0, 8);
        // Leaving a cube resets that cube's timer to 0.
        point.cube02.SendMessage("OnTriggerExit", parkTrigger);
        Assert.Equal(0, point.cube02.time);
        // 0.2 s straight at 0.3 off centre is not yet enough.
        Stand(point, 0.2f);
        Assert.True(point.isActive);
        // A further 0.2 s at 350°, 10° off straight the other way, ends the point, so that yaw and
        // offset are accepted.
        truck.transform.eulerAngles = new Vector3(0, 350, 0);
        Stand(point, 0.2f);
        Assert.False(point.isActive);
        Assert.Same(truck.gameObject, point.cube02.hitObject);
    }

    [Fact]
    public void GoodsDampJumpsAndSpreadTheirDropFlags()
    {
        GoodsControl[] goods = new GoodsControl[3];
        for (int i = 0; i < 3; i++)
            goods[i] = new GameObject("Good", typeof(Rigidbody)).AddComponent<GoodsControl>();
        Rigidbody body = goods[0].GetComponent<Rigidbody>();
        Engine.Frame();
        body.velocity = new Vector3(0, 0, 8);
        Engine.Frame();
        // A jump from 8 to 20 within one frame is damped back to the previous frame's velocity.
        body.velocity = new Vector3(0, 0, 20);
        Engine.Frame();
        Near(new Vector3(0, 0, 8), body.velocity);

        // Touching a good that has not itself dropped leaves drop unset.
        goods[1].SendMessage("OnCollisionEnter", new Collision(goods[0].gameObject.AddComponent<BoxCollider>()));
        Assert.False(goods[1].drop);
        // Once goods[0] touches the object named Floor, a good touching it gets drop set but not
        // inUnloadArea.
        goods[0].SendMessage("OnCollisionEnter", new Collision(new GameObject("Floor").AddComponent<BoxCollider>()));
        goods[1].SendMessage("OnCollisionEnter", new Collision(goods[0].GetComponent<Collider>()));
        Assert.True(goods[1].drop && !goods[1].inUnloadArea);
        goods[1].inUnloadArea = true;
        // A dropped good that is in the unload area passes both flags on to the next good touching
        // it.
        goods[2].SendMessage("OnCollisionEnter", new Collision(goods[1].gameObject.AddComponent<BoxCollider>()));
        Assert.True(goods[2].drop && goods[2].inUnloadArea);

        ParkInfo info = new GameObject("ParkInfo").AddComponent<ParkInfo>();
        info.bar = new GameObject("Bar").AddComponent<Image>();
        info.SetBar(0.4f);
        Assert.Equal(0.4f, info.bar.fillAmount);
        NodeCalculate nodes = new GameObject("Nodes").AddComponent<NodeCalculate>();
        nodes.showtext = nodes.gameObject.AddComponent<Text>();
        Engine.Frame();
        Assert.Equal("0/0", nodes.showtext.text);
        // The text reads done/total: two SumNode calls and one NodeChange give "1/2". GetInstance
        // is expected to be the component just made.
        NodeCalculate.GetInstance.SumNode();
        NodeCalculate.GetInstance.SumNode();
        NodeCalculate.GetInstance.NodeChange();
        Assert.Equal("1/2", nodes.showtext.text);
    }
}
