/*
 * Drives the truck's wheels, the on-screen steering and pedal controls, the ride triggers, the
 * camera scripts and a set of transform followers, and checks the values each writes. Truck builds
 * a VehicleControl with four wheel colliders and tyres; the first two tests press its pedals and
 * steering, step time and read torques, angles and speed. The rest build their objects, step
 * frames or send messages and events, then read axes, animator states, notifications, camera poses
 * and transforms.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class DrivingCameraTests : GameTest
{
    /// <summary>A truck as the level holds it: front wheels steer, rear wheels drive, each with its tyre.</summary>
    static VehicleControl Truck()
    {
        VehicleControl car = new GameObject("Truck").AddComponent<VehicleControl>();
        car.gameObject.AddComponent<Rigidbody>();
        car.allWheels = new WheelCollider[4];
        car.wheelObjects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            car.allWheels[i] = new GameObject("Wheel" + i).AddComponent<WheelCollider>();
            car.allWheels[i].transform.SetParent(car.transform);
            car.allWheels[i].transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 2 : -2);
            car.wheelObjects[i] = new GameObject("Tyre" + i);
            // Tyres keep local zero, so they start at the car's origin until the control moves
            // them.
            car.wheelObjects[i].transform.SetParent(car.transform, false);
        }
        car.steeringWheels = new[] { car.allWheels[0], car.allWheels[1] };
        car.capstanWheels = new[] { car.allWheels[2], car.allWheels[3] };
        car.maxSteeringAngle = 40;
        car.motorTorque = 500;
        car.brakeTorque = 1000;
        car.normalBrakeTorque = 10;
        return car;
    }

    [Fact]
    public void PedalAndSteeringDriveTheWheelsTheTyresFollowAndResetReloadsTheLevel()
    {
        VehicleControl car = null;
        WheelFollow tyre = null;
        Engine.RegisterScene("ingame", () =>
        {
            car = Truck();
            tyre = new GameObject("FrontTyre").AddComponent<WheelFollow>();
            tyre.wheel = car.allWheels[1];
        });
        Engine.LoadScene("ingame");
        Engine.Frame();
        car.OnAcceleratorDown();
        car.SteeringAngle(0.5f);
        Engine.Step(0.5f);
        // Rear wheels take full motor torque, front wheels the light normal brake, and a steer
        // input of 0.5 aims at 0.5 × 40 = 20 degrees.
        Assert.Equal(500f, car.allWheels[3].motorTorque);
        Assert.Equal(10f, car.allWheels[0].brakeTorque);
        // Toward 20 degrees at 30 degrees a second.
        Assert.Equal(15f, car.allWheels[1].steerAngle, 3);
        Assert.Equal(500f, car.allWheels[3].GetComponent<WheelColliderInfo>().motorTorque);
        Near(new Vector3(0, 15, 0), car.wheelObjects[0].transform.localEulerAngles);
        // The follower tyre takes wheel 1's position, (1, 0, 2), and its 15 degree steer.
        Near(new Vector3(1, 0, 2), tyre.transform.position);
        Near(new Vector3(0, 15, 0), tyre.transform.eulerAngles);

        VehicleControl old = car;
        // Resetting reloads "ingame", whose builder runs again and assigns car anew; the old truck
        // is destroyed and only the new one is left.
        old.ResetVehicle();
        Engine.Frame();
        Assert.True(old == null);
        Assert.Equal(new[] { car }, Object.FindObjectsOfType<VehicleControl>());
    }

    [Fact]
    public void ReverseBrakeReleaseSteeringLimitAndTopSpeed()
    {
        VehicleControl car = Truck();
        Engine.Frame();
        // Full reverse gives -500 torque, the brake gives 1000 on every wheel, and after 2 s the
        // steer has reached the -40 limit.
        car.OnAcceleratorDown(-1);
        car.OnBrakeDown();
        car.SteeringAngle(-1);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -100);
        Engine.Step(2f);
        Assert.Equal(-500f, car.allWheels[2].motorTorque);
        Assert.Equal(1000f, car.allWheels[1].brakeTorque);
        Assert.Equal(-40f, car.allWheels[0].steerAngle);
        // A speed of 100 is cut back to the top speed, 60.
        Near(new Vector3(0, 0, -60), car.GetComponent<Rigidbody>().velocity);

        car.OnAcceleratorUp();
        car.OnBrakeUp();
        car.SteeringAngle(0);
        Engine.Frame();
        Assert.Equal(0f, car.allWheels[2].motorTorque);
        Assert.Equal(10f, car.allWheels[1].brakeTorque);
        // Released, the torque drops to 0 and the brake to 10 at once, while the steer moves back
        // toward 0 only 0.6 degrees in one frame.
        Assert.Equal(-39.4f, car.allWheels[0].steerAngle, 3);
    }

    [Fact]
    public void SteeringButtonsMoveTheAxisSmoothlyAndBackAndTheDriverTurns()
    {
        GameObject hud = new GameObject("Steering");
        MobileButtonDirHandle buttons = hud.AddComponent<MobileButtonDirHandle>();
        GameObject man = new GameObject("Driver");
        Animator animator = man.AddComponent<Animator>();
        man.AddComponent<DriverMan>();
        Engine.Frame();
        buttons.OnAddDown();
        Engine.Step(0.1f);
        // The axis rises 3 per second: 0.1 s gives 0.3, and the driver plays the right-turn state.
        Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal("DriveTurnRight", animator.state);
        // Both held: the last one pressed wins.
        buttons.OnSubDown();
        Engine.Step(1f);
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal("DriveTurnLeft", animator.state);

        // Forcing the buttons up returns the axis at the same 3 per second: -1 to -0.4 after 0.2
        // s, then to 0 after 0.2 s more, with no overshoot.
        NotificationCenter.DefaultCenter.PostNotification(buttons, "ForceButtonUp");
        Engine.Step(0.2f);
        Assert.Equal(-0.4f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
        Engine.Step(0.2f);
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal("IdleDrive", animator.state);
        hud.SetActive(false);
        // Disabling the steering object removes the axis it registered.
        Assert.False(CrossPlatformInputManager.AxisExists("Horizontal"));
    }

    [Fact]
    public void DirectionSwitchesTurnThePedalToReverseAndBackAndShowWhich()
    {
        AxisTouchButton pedal = null;
        DirCtrl dir = null;
        DRbutton dr = null;
        Engine.Build(() =>
        {
            pedal = new GameObject("Gas").AddComponent<AxisTouchButton>();
            pedal.axisName = "Vertical";
            dir = new GameObject("Dir").AddComponent<DirCtrl>();
            dir.button = pedal;
            dir.dButton = new GameObject("D").AddComponent<Image>();
            dir.rButton = new GameObject("R").AddComponent<Image>();
            dir.toggle = dir.gameObject.AddComponent<Toggle>();
            dr = new GameObject("DR").AddComponent<DRbutton>();
            dr.accButton = pedal.gameObject;
            dr.Dimage = Sprite.Create(null, new Rect(), Vector2.zero);
            dr.D1image = Sprite.Create(null, new Rect(), Vector2.zero);
        });
        Engine.Frame();
        // The pedal starts forward with the D light white.
        Assert.Equal(1f, pedal.axisValue);
        Near(Color.white, dir.dButton.color);

        // Pressing reverse sets the pedal to -1, lights R and greys D.
        dir.OnDown();
        Assert.Equal(-1f, pedal.axisValue);
        Near(Color.white, dir.rButton.color);
        Near(new Color(0.5f, 0.5f, 0.5f, 1), dir.dButton.color);
        pedal.OnPointerDown(new PointerEventData(null));
        Engine.Step(0.1f);
        // Held for 0.1 s, the reversed pedal gives -0.3 on the axis.
        Assert.Equal(-0.3f, CrossPlatformInputManager.GetAxis("Vertical"), 3);
        dir.toggle.isOn = true;
        // The toggle picks the direction from isOn: on is forward, off is reverse.
        dir.OnToggleDown();
        Assert.Equal(1f, pedal.axisValue);
        dir.toggle.isOn = false;
        dir.OnToggleDown();
        Assert.Equal(-1f, pedal.axisValue);

        dr.gameObject.AddComponent<Image>();
        // Each click flips the button's own sprite and the pedal, reverse first; it does not read
        // the pedal's current value.
        dr.DRclick();
        Assert.Same(dr.D1image, dr.GetComponent<Image>().sprite);
        Assert.Equal(-1f, pedal.axisValue);
        dr.DRclick();
        Assert.Same(dr.Dimage, dr.GetComponent<Image>().sprite);
        Assert.Equal(1f, pedal.axisValue);
    }

    [Fact]
    public void TouchMoveBtnFollowsAPressUntilItMovesSideways()
    {
        TouchMoveBtn touch = new GameObject("Touch").AddComponent<TouchMoveBtn>();
        // The private field "flag" is read by reflection, as it is not exposed.
        FieldInfo flag = typeof(TouchMoveBtn).GetField("flag", BindingFlags.NonPublic | BindingFlags.Instance);
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Frame();
        Engine.SetMouse(new Vector3(0, 5, 0));
        Engine.Frame();
        Assert.True((bool)flag.GetValue(touch));
        // A sideways move of 3 while held clears the flag.
        Engine.SetMouse(new Vector3(-3, 5, 0));
        Engine.Frame();
        Assert.False((bool)flag.GetValue(touch));
    }

    class Listener : MonoBehaviour
    {
        public string got = "";
        /// <summary>
        /// NotificationCenter calls these by the notification's name; "RideCar" in the data is the
        /// trigger that sent it.
        /// </summary>
        void RideCar(NotificationCenter.Notification n) { got += "in " + n.data["RideCar"] + ","; }
        void UnRideCar(NotificationCenter.Notification n) { got += "out " + n.data["RideCar"] + ","; }
    }

    [Fact]
    public void VGetsTheDriverInAndCGetsHimOutThroughAFade()
    {
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
        RCCCarControllerV2 bus = new GameObject("Bus").AddComponent<RCCCarControllerV2>();
        VehicleController car = bus.gameObject.AddComponent<VehicleController>();
        VehicleController loader = new GameObject("Loader").AddComponent<RCCCarControllerV2>().gameObject.AddComponent<VehicleController>();
        car.isCanUse = loader.isCanUse = false;
        RideTriger ride = new GameObject("Ride").AddComponent<RideTriger>();
        GoUpTriger goUp = new GameObject("GoUp").AddComponent<GoUpTriger>();
        ride.car = car.gameObject;
        goUp.car = loader.gameObject;
        Engine.SetAxis("Vertical", 1);

        // A V tap away from any trigger does nothing; after entering both triggers, one tap plays
        // the ride sound once per trigger.
        Tap(KeyCode.V);
        Collider driver = new GameObject("Driver").AddComponent<BoxCollider>();
        ride.SendMessage("OnTriggerEnter", driver);
        goUp.SendMessage("OnTriggerEnter", driver);
        Tap(KeyCode.V);
        Assert.Equal(2, Engine.Logs.FindAll(l => l == "Log: MasterAudio: play Ride").Count);
        // Riding goes through a fade: the cars become usable and the bus moves only after about 2
        // s.
        Assert.False(car.isCanUse);
        Assert.Equal(Vector3.zero, bus.transform.position);
        Engine.Step(2f);
        Assert.True(car.isCanUse && loader.isCanUse);
        Assert.True(bus.speed > 5);
        Assert.Equal("in Ride (RideTriger),in GoUp (GoUpTriger),", listener.got);

        // C reverses it: after the fade both cars are unusable, the bus has stopped and each
        // trigger posts UnRideCar.
        Tap(KeyCode.C);
        Engine.Step(4f);
        Assert.False(car.isCanUse || loader.isCanUse);
        Assert.Equal(0, bus.speed);
        Assert.Equal("in Ride (RideTriger),in GoUp (GoUpTriger),out Ride (RideTriger),out GoUp (GoUpTriger),", listener.got);
    }

    [Fact]
    public void PartyBusTakesTheLevelTrucksTexturesAndItsSteeringAndTopSpeed()
    {
        Main.Sington();
        Material body = new Material(new Shader()), wheel = new Material(new Shader());
        body.mainTexture = wheel.mainTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        RandomPartyBus bus = null;
        Engine.Build(() =>
        {
            GameObject rule = new GameObject("GameRule");
            rule.AddComponent<CarParkGameRule>().ingameMission = rule.AddComponent<InGameMission>();
            // The level rule's truck number picks which truck's textures and handling the bus
            // copies.
            rule.GetComponent<CarParkGameRule>().truckNum = 2;
            bus = new GameObject("PartyBus").AddComponent<RCCCarControllerV2>().gameObject.AddComponent<RandomPartyBus>();
            bus.body = body;
            bus.wheel = wheel;
        });
        // No art here: "CarTex/truck_02_0N" loads as null.
        Assert.Null(body.mainTexture);
        Assert.Null(wheel.mainTexture);
        // The bus takes a 30 degree steer and a 50 top speed.
        Assert.Equal(30f, bus.GetComponent<RCCCarControllerV2>().steerAngle);
        Assert.Equal(50f, bus.GetComponent<RCCCarControllerV2>().maxspeed);
    }

    [Fact]
    public void CameraRotateSpinsCameraRotationOrbitsOnDragWithinLimitsAndScalesOnScroll()
    {
        CameraRotate spin = new GameObject("Spin").AddComponent<CameraRotate>();
        CameraRotation orbit = new GameObject("Orbit").AddComponent<CameraRotation>();
        // Both spin at 10 degrees a second; the orbit starts from X at 10.
        orbit.X = 10;
        Engine.Step(1f);
        Near(new Vector3(0, 10, 0), spin.transform.eulerAngles);
        Near(new Vector3(0, 10, 0), orbit.transform.eulerAngles);

        // A drag of -100 across moves X by -20, wrapping 10 to 350; the drag up is held at 60 and
        // the drag down at -10.
        Engine.SendGUIEvent(new Event { type = EventType.mouseDrag, delta = new Vector2(-100, 500) });
        Assert.Equal(350f, orbit.X, 3);
        Assert.Equal(60f, orbit.Y);
        Near(Quaternion.Euler(0, 350, 0) * Quaternion.Euler(60, 0, 0) * Vector3.forward, orbit.transform.forward);
        Engine.SendGUIEvent(new Event { type = EventType.mouseDrag, delta = new Vector2(0, -500) });
        Assert.Equal(-10f, orbit.Y);
        Engine.SendGUIEvent(new Event { type = EventType.ScrollWheel, delta = new Vector2(0, 3) });
        // Each scroll step scales by 0.99 to the minus the scroll: 3 steps up gives 0.99^-3 on
        // each axis.
        Near(Vector3.one * Mathf.Pow(0.99f, -3), orbit.transform.localScale);
    }

    [Fact]
    public void CarCameraMovesToItsPoseCullDistancesAreSetLampsLightOnlyWhileSeen()
    {
        Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
        CameraCullByDistanceWithLayer cull = cam.gameObject.AddComponent<CameraCullByDistanceWithLayer>();
        // Only layer 3 is set; the others read 1000 once the data is applied.
        cull.cullDistance[3] = 50;
        cull.FreashData();
        GameObject info = new GameObject("Info");
        // The info script is added while inactive so it starts on enable with its target already
        // set.
        info.SetActive(false);
        info.AddComponent<ShowCarCameraInfo>().targetPosition = new Vector3(0, 4, -8);
        info.SetActive(true);
        LampCull lamp = new GameObject("Lamp").AddComponent<LampCull>();
        lamp.light = lamp.gameObject.AddComponent<Projector>();
        Engine.Step(0.25f);
        // The camera is three quarters of the way to (0, 4, -8) after 0.25 s and there after 0.5
        // s.
        Near(new Vector3(0, 3, -6), cam.transform.position);
        Assert.Equal(50f, cam.layerCullDistances[3]);
        Assert.Equal(1000f, cam.layerCullDistances[4]);
        Assert.False(lamp.light.enabled);
        Engine.Step(0.25f);
        Near(new Vector3(0, 4, -8), cam.transform.position);

        // The lamp's projector is on only between becoming visible and invisible.
        lamp.SendMessage("OnBecameVisible");
        Assert.True(lamp.light.enabled);
        lamp.SendMessage("OnBecameInvisible");
        Assert.False(lamp.light.enabled);
    }

    [Fact]
    public void FollowersLookMoveCopyDetachReplaceAndOutlive()
    {
        GameObject root = new GameObject("Root");
        // Root is turned 90 degrees about z, so children's local offsets turn with it.
        root.transform.rotation = Quaternion.Euler(0, 0, 90);
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(0, 0, 6);
        target.transform.rotation = Quaternion.Euler(10, 20, 30);
        AxisForward axis = new GameObject("Axis").AddComponent<AxisForward>();
        axis.transform.SetParent(root.transform);
        axis.targetTransform = target.transform;
        axis.rotationAdjust = 90;
        LookTarget look = new GameObject("Look").AddComponent<LookTarget>();
        look.target = target.transform;
        look.positionTarget = root.transform;
        look.positionOffset = new Vector3(0, 2, 0);
        look.scaleZ = true;
        look.unitLength = 2;
        TransformTrack track = new GameObject("Track").AddComponent<TransformTrack>();
        track.Reset();
        track.targetTrackPositionTransform = target.transform;
        track.targetTrackRotationTransform = target.transform;
        track.trackPositionFlag = new Vector3(1, 1, 0.5f);
        track.trackRotationFlag = new Vector3(0, 1, 0);
        GameObject child = new GameObject("Child");
        child.transform.SetParent(root.transform);
        child.AddComponent<SetParent>();
        child.AddComponent<DelayDistroy>().dalaySecond = 0.5f;
        GameObject kept = new GameObject("Kept");
        kept.AddComponent<Dontde>();
        GameObject replacement = new GameObject("Crate");
        GameObject holder = new GameObject("Holder");
        holder.transform.position = new Vector3(1, 2, 3);
        holder.transform.SetParent(root.transform);
        holder.SetActive(false);
        holder.AddComponent<Replace>().replaceObj = replacement;
        holder.SetActive(true);
        new GameObject("Tree");
        new GameObject("Tree");

        Engine.Frame();
        Near(new Vector3(0, 0, 1), axis.transform.forward);
        Near(new Vector3(0, -1, 0), axis.transform.up);
        // The offset (0, 2, 0) turned by root lands at (-2, 0, 0); the target is then (2, 0, 6)
        // away, about 6.32, which over a unit length of 2 gives the z scale of 3.1623.
        Near(new Vector3(-2, 0, 0), look.transform.position);
        Near(new Vector3(2, 0, 6).normalized, look.transform.forward);
        Near(new Vector3(1, 1, 3.1623f), look.transform.localScale);
        // Tracking half of z and none of x's or z's turn gives z 3 and a yaw of 20.
        Near(new Vector3(0, 0, 3), track.transform.position);
        Near(new Vector3(0, 20, 0), track.transform.eulerAngles);
        Assert.Null(child.transform.parent);
        // The holder is replaced by a clone of the crate under root at the holder's position.
        Assert.True(holder == null);
        Transform crate = root.transform.Find("Crate(Clone)");
        Near(new Vector3(1, 2, 3), crate.position);

        // After this message to the kept object, no object named "Tree" remains.
        kept.SendMessage("sas");
        Assert.Null(GameObject.Find("Tree"));
        // The child is alive at 0.48 s and gone a frame later, past its 0.5 s delay.
        Engine.Step(0.48f);
        Assert.True(child != null);
        Engine.Frame();
        Assert.True(child == null);
        // Loading a scene destroys root but not the kept object.
        Engine.LoadScene("ingame");
        Assert.True(kept != null);
        Assert.True(root == null);
    }
}
