/*
 * Tests the traffic and crowd behaviour by building small scenes through the VehicleWorkTest
 * helpers and then driving frames and trigger messages by hand. Traffic() builds the shared scene
 * and fills the fields that every traffic test and helper below reads, so it must run first. Spawn
 * repeats the player's trigger entry until a car appears. Each test then checks what the cars or
 * dancers report after stepping time.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class TrafficTests : VehicleWorkTest
{
    /// <summary>
    /// Set by Traffic(); left null until it runs.
    /// </summary>
    EasyTrafficSystem traffic;
    CurvySpline main, left, right;
    Collider area;

    /// <summary>The scene's traffic: a main road ending at a junction of two roads, the NPC car prefabs, the
    /// trigger points made by the "CreatPoint" menu, and the player's area "CarMainTrigger".</summary>
    void Traffic()
    {
        // Points() later finds the trigger points by their CreatCarTrigger component, and Enter
        // pairs each point's trigger box with the player's area.
        Engine.RegisterPrefab("CarTriggerPoint", () =>
        {
            GameObject point = new GameObject("Point");
            point.AddComponent<BoxCollider>().isTrigger = true;
            point.AddComponent<CreatCarTrigger>();
            return point;
        });
        Engine.Build(() =>
        {
            traffic = new GameObject("Traffic").AddComponent<EasyTrafficSystem>();
            traffic.npcList = new List<NpcCar>();
            traffic.cars = new[] { Npc("Bus"), Npc("Taxi") };
            // Main runs along z, with control points 20 apart, toward the junction at z 50, where
            // the left and right roads head off along -x and +x.
            main = Road(V(0, 0, 0), V(0, 0, 20), V(0, 0, 40));
            left = Road(V(-10, 0, 50), V(-30, 0, 50));
            right = Road(V(10, 0, 50), V(30, 0, 50));
            // The junction's last control point lists the first control points of both side roads,
            // so a car reaching it has exactly two candidates.
            TrafficPointInfo junction = main.LastVisibleControlPoint.gameObject.AddComponent<TrafficPointInfo>();
            junction.nextSegments.AddRange(new[] { left.FirstVisibleControlPoint, right.FirstVisibleControlPoint });
            area = new GameObject("CarMainTrigger").AddComponent<BoxCollider>();
        });
        // Sent after Build, so the roads and junction exist when the points are laid out.
        traffic.SendMessage("CreatPoints");
    }

    static GameObject Npc(string name)
    {
        return Engine.RegisterPrefab(name, () =>
        {
            NpcCar car = new GameObject(name).AddComponent<NpcCar>();
            car.gameObject.AddComponent<Rigidbody>();
            car.gameObject.AddComponent<BoxCollider>();
            car.ray = Child("Ray", car, V(0, 0, 2)).transform;
            car.wheels = new[] { Child("Wheel", car, Vector3.zero).transform };
            return car.gameObject;
        });
    }

    CurvySpline Road(params Vector3[] points)
    {
        CurvySpline road = Child("Road", traffic, Vector3.zero).AddComponent<CurvySpline>();
        foreach (Vector3 p in points) Child("CP", road, p).AddComponent<CurvySplineSegment>();
        return road;
    }

    /// <summary>
    /// Counts only non-null entries, because destroyed cars compare equal to null in Unity while
    /// still sitting in npcList.
    /// </summary>
    int Live() { return traffic.npcList.FindAll(c => c != null).Count; }

    /// <summary>The player's area reaches the point until a car comes (some calls make none).</summary>
    NpcCar Spawn(CreatCarTrigger point)
    {
        int live = Live();
        // Stops at the first call that changes the live count, or after 20 tries.
        for (int i = 0; i < 20 && Live() == live; i++) Enter(point, area);
        // Takes the newest list entry as the spawned car. If nothing was ever spawned, index Count
        // - 1 is -1 and the call throws.
        return traffic.npcList[traffic.npcList.Count - 1];
    }

    CreatCarTrigger[] Points() { return traffic.GetComponentsInChildren<CreatCarTrigger>(); }

    [Fact]
    public void CarsSpawnAtPointsAlongTheRoadsAndDriveOnToTheNextControlPoint()
    {
        Traffic();
        CreatCarTrigger[] points = Points();
        Assert.Equal(8, points.Length);
        // Point 1 sits at z 10, halfway between the control points at z 0 and z 20, and faces
        // along the road.
        Near(V(0, 0, 10), points[1].transform.position);
        Near(Vector3.forward, points[1].transform.forward);
        Near(V(-20, 0, 50), points[5].transform.position);
        Near(V(-1, 0, 0), points[5].transform.forward);
        Assert.Same(main.ControlPoints[1], points[1].target);
        Assert.Same(traffic, points[1].rootSystem);

        // At 0.5 s no car spawns yet; the ten entries below prove that, and a car appears only
        // after 1.1 s in total.
        Engine.Step(0.5f);
        Assert.False(main.gameObject.activeSelf || right.gameObject.activeSelf);
        for (int i = 0; i < 10; i++) Enter(points[1], area);
        Assert.Empty(traffic.npcList);
        Engine.Step(0.6f);
        NpcCar car = Spawn(points[1]);
        Assert.Contains(car.name, new[] { "Bus(Clone)", "Taxi(Clone)" });
        Near(V(0, 0, 10), car.transform.position);
        Assert.Same(main.ControlPoints[1], car.target);
        Engine.Step(0.5f);
        // Starting from z 10, a position of 12 to 13 after 0.5 s means a speed of about 4 to 6
        // units per second.
        Assert.InRange(car.transform.position.z, 12, 13);
        StepUntil(() => car.target != main.ControlPoints[1]);
        Assert.Same(main.ControlPoints[2], car.target);
        // The target moves on near z 14, well before the car reaches the control point at z 20.
        Assert.InRange(car.transform.position.z, 14, 14.2f);
        Assert.Equal(0, car.transform.position.x, 3);
    }

    [Fact]
    public void NoMoreThanMaxNpcCarsLiveAndACarLeavingThePlayersAreaIsRemoved()
    {
        Traffic();
        Engine.Step(1.1f);
        for (int i = 0; i < 9; i++) Enter(Points()[0], area);
        Assert.InRange(Live(), 4, 8);
        // Pins the cap to the current count, so any further entries must not add a car.
        traffic.maxNpc = Live();
        for (int i = 0; i < 20; i++) Enter(Points()[0], area);
        Assert.Equal(traffic.maxNpc, Live());

        NpcCar first = traffic.npcList[0], second = traffic.npcList[1];
        // Leaving a trigger point's collider must not remove the car. Only leaving the player's
        // area does, and that takes effect after the next frame.
        first.SendMessage("OnTriggerExit", Points()[2].GetComponent<Collider>());
        Engine.Frame();
        Assert.True(first != null);
        first.SendMessage("OnTriggerExit", area);
        second.SendMessage("OnTriggerExit", area);
        Engine.Frame();
        Assert.True(first == null && second == null);
        // Two spawns refill exactly the two removed slots.
        Spawn(Points()[0]);
        Spawn(Points()[0]);
        for (int i = 0; i < 20; i++) Enter(Points()[0], area);
        Assert.Equal(traffic.maxNpc, Live());

        // Removes every car, both from npcList and from the scene.
        traffic.ClearCars();
        Engine.Frame();
        Assert.Empty(traffic.npcList);
        Assert.Empty(Object.FindObjectsOfType<NpcCar>());
    }

    [Fact]
    public void AtTheRoadsEndACarTakesAJunctionRoadAndAHitStopsItForAWhile()
    {
        Traffic();
        Engine.Step(1.1f);
        NpcCar car = Spawn(Points()[3]);
        Assert.Same(main.ControlPoints[2], car.target);
        StepUntil(() => car.target != main.ControlPoints[2]);
        Assert.Contains(car.target, new[] { left.ControlPoints[0], right.ControlPoints[0] });
        CurvySplineSegment turn = car.target;
        StepUntil(() => car.target != turn);
        Assert.Same(turn.NextControlPoint, car.target);
        // The car has moved more than 3 units sideways, on the same side of x as the first point
        // of the road it chose.
        Assert.True(Mathf.Abs(car.transform.position.x) > 3 && car.transform.position.x * turn.Position.x > 0);

        // Touching the player's area is not a hit; only a car's collider switches the state.
        car.SendMessage("OnCollisionEnter", new Collision(area));
        Assert.Equal(NpcCar.NpcCarState.run, car.state);
        Collision hit = new Collision(traffic.cars[0].GetComponent<Collider>());
        car.SendMessage("OnCollisionEnter", hit);
        Vector3 stopped = car.transform.position;
        // The hit holds the car still for about 5 s, and it then runs again at a reduced speed of
        // 2 to 3.5.
        Engine.Step(4.9f);
        Near(stopped, car.transform.position);
        Assert.Equal(NpcCar.NpcCarState.hit, car.state);
        Engine.Step(1);
        Assert.Equal(NpcCar.NpcCarState.run, car.state);
        Assert.InRange(car.nowSpeed, 2, 3.5f);
    }

    [Fact]
    public void TheCrowdDancesAtARandomPhaseAndWalksItsPointsUphillOutOfSight()
    {
        DancePeople man = null;
        RoadPoint road = null;
        Engine.Build(() =>
        {
            man = Child("Man", null, V(-3, 0, -1)).AddComponent<DancePeople>();
            man.gameObject.AddComponent<Animator>();
            road = new GameObject("RoadPoint").AddComponent<RoadPoint>();
        });
        Engine.Frame();
        Animator animator = man.GetComponent<Animator>();
        Assert.Equal("dance", animator.state);
        // The dance starts at a random normalized time below 0.9.
        Assert.InRange(animator.normalizedTime, 0, 0.9f);
        // RoadPoint destroys its own object within the first frame.
        Assert.True(road == null);

        Transform[] points = { Child("P0", null, V(0, 0, 0)).transform, Child("P1", null, V(0, 0, 2)).transform, Child("P2", null, V(0, 0, 4)).transform };
        man.WalkToTarget(points);
        Assert.Equal("IdleWalk", animator.state);
        Near(V(0, 0, 0), man.transform.position);
        // By the time the man aims at the third point he has switched to the uphill walk while
        // still short of z 2.
        StepUntil(() => man.nowPoint == 2);
        Assert.Equal("UphillWalk", animator.state);
        Assert.InRange(man.transform.position.z, 1.6f, 1.8f);
        StepUntil(() => !man.gameObject.activeSelf);
        Assert.InRange(man.transform.position.z, 3.6f, 3.8f);
        // The walk ends by deactivating him near the last point, raised about one unit.
        Assert.InRange(man.transform.position.y, 0.8f, 1.1f);

        // Started away from the first point, WalkToTarget sets nowPoint to 1 and leaves him where
        // he stands.
        man.transform.position = V(5, 0, 3);
        man.WalkToTarget(points);
        Assert.Equal(1, man.nowPoint);
        Near(V(5, 0, 3), man.transform.position);
    }
}
