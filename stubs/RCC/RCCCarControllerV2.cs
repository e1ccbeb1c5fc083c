// Stand-in for RCC's car controller (RCCCarControllerV2): plain vehicle physics. Each frame, with
// canControl and not controlByOther, the inputs come from the "Vertical" and "Horizontal" axes; an AI
// (controlByOther) sets them itself; a car under neither lets go of them. The forward speed moves toward
// motorInput x maxspeed, brakeInput slows it, the heading turns with steerInput while moving; the
// transform, the Rigidbody's velocity, speed and the front wheel's rpm follow.
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(Rigidbody))]
public class RCCCarControllerV2 : MonoBehaviour
{
    const float Acceleration = 8f, BrakeDeceleration = 15f;

    public bool canControl = true;
    public bool controlByOther;
    public bool keepEmitNormalExhaust;
    public float motorInput;
    public float steerInput;
    public bool brakeInput;
    /// <summary>Top speed in km/h.</summary>
    public float maxspeed = 60f;
    public float steerAngle = 40f;
    public float wheelbase = 3f;
    public float minTurnRadiu = 4f;
    /// <summary>Speed along the car's forward axis in m/s, negative when reversing.</summary>
    public float forwardSpeed;
    /// <summary>Speed in km/h.</summary>
    public float speed;
    public WheelCollider FrontLeftWheelCollider;

    public Rigidbody Rigidbody { get { return GetComponent<Rigidbody>(); } }

    void Update()
    {
        if (canControl && !controlByOther)
        {
            motorInput = CrossPlatformInputManager.GetAxis("Vertical");
            steerInput = CrossPlatformInputManager.GetAxis("Horizontal");
        }
        else if (!controlByOther)
        {
            motorInput = 0f;
            steerInput = 0f;
        }
        float dt = Time.deltaTime;
        forwardSpeed = Vector3.Dot(Rigidbody.velocity, transform.forward);
        forwardSpeed = Mathf.MoveTowards(forwardSpeed, motorInput * maxspeed / 3.6f, Acceleration * dt);
        if (brakeInput)
            forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0f, BrakeDeceleration * dt);
        float turn = forwardSpeed * (float)Math.Tan(steerInput * steerAngle * Mathf.Deg2Rad) / wheelbase;
        transform.Rotate(0f, turn * Mathf.Rad2Deg * dt, 0f);
        Rigidbody.velocity = transform.forward * forwardSpeed;
        transform.position += Rigidbody.velocity * dt;
        speed = Mathf.Abs(forwardSpeed) * 3.6f;
        if (FrontLeftWheelCollider != null)
            FrontLeftWheelCollider.rpm = forwardSpeed / (2f * Mathf.PI * FrontLeftWheelCollider.radius) * 60f;
    }
}
