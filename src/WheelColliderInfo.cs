using UnityEngine;

/// <summary>
/// Copies the collider's steering, motor and brake values each frame so they can be read from this
/// component.
/// </summary>
public class WheelColliderInfo : MonoBehaviour
{
    public float steerAngle;
    public float motorTorque;
    public float brakeTorque;
    public WheelCollider wheel;
    // Use this for initialization
    void Start ()
    {
        wheel = this.gameObject.GetComponent<WheelCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        steerAngle = wheel.steerAngle;
        motorTorque = wheel.motorTorque;
        brakeTorque = wheel.brakeTorque;
    }
}
