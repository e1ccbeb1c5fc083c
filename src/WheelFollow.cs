using UnityEngine;

public class WheelFollow : MonoBehaviour
{
    public WheelCollider wheel;
    Vector3 pos;
    Quaternion rot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the collider's suspension and spin pose onto the visual wheel every frame.
        wheel.GetWorldPose(out pos,out rot);
        transform.position = pos;
        transform.rotation = rot;
    }
}
