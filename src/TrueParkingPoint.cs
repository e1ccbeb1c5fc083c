/*
 * While active, waits until both stop cubes have been occupied longer than stopTime and the car is
 * within offset_x sideways of this point, then starts the transmission once.
 */
using UnityEngine;

public class TrueParkingPoint : ParkingPointBase
{
	void Awake()
	{
		base.Awake();
	}

    void Start()
    {
        base.Start ();
    }

	void Update()
	{
		if (isActive) {
			if (cube01.time > stopTime && cube02.time > stopTime) {
				if (Mathf.Abs (CarParkGameRule.single.userCar.transform.InverseTransformPoint (mTransform.position).x) < offset_x) {
					float angle = Mathf.Abs (mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);
					// Accepts yaw differences within 20 degrees on either side of 0 or 360, so 350
					// against 5 gives 345 and passes.
					if (angle < 20 || angle > 340) {
						isActive = false;
						TransmissionControl.GetInstance ().StartTransmit ();
					}
				}
			}
		}
	}
}
