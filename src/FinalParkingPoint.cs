/*
 * Deactivates the parking point once the user car is parked on it. That needs both cube timers
 * past stopTime, the car centred within offset_x sideways, and the headings aligned.
 */
using UnityEngine;

public class FinalParkingPoint : ParkingPointBase
{

    // Use this for initialization
    void Awake()
    {
        base.Awake();
    }
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if (
            isActive
            && cube01.time > stopTime
            && cube02.time > stopTime
            
            
            )
        {
            // The point is moved into the car's local space, so x is the sideways offset whatever
            // the car's heading.
            if (Mathf.Abs(CarParkGameRule.single.userCar.transform.InverseTransformPoint(mTransform.position).x) < offset_x)
            {
                float angle = Mathf.Abs(mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);

                // Accepts up to 20 degrees either way. The 340 bound covers wraparound: headings
                // of 355 and 5 give 350, which passes.
                if (
                    angle < 20
                    || angle > 340

                    )
                {

                    isActive = false;
                }

            }

        }
    }
}
