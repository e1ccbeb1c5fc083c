/*
 * Drives an NPC car through spline control points. In the run state, each frame it turns toward
 * its target, snaps to the ground beneath it, and moves forward at nowSpeed. It moves to the next
 * target within 6 units horizontally and slows while its forward ray hits a barrier. Hitting a
 * rigidbody stops it for hitSleepTime. The car destroys itself when it leaves an object named
 * "CarMainTrigger".
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class NpcCar : MonoBehaviour
{
	public CurvySplineSegment target;

	public Transform ray;
	public float rayDistance = 0.5f;

	Vector3 point1;
	Vector3 point2;

	public LayerMask groundLayer;

	public LayerMask barrierLayer;

	public enum NpcCarState {
		run,
		hit,
		pause
	}

	public NpcCarState state;

	public float speed = 5;

	public float nowSpeed;

	public float hitSleepTime = 5;

	public Transform[] wheels;

	void Start()
	{
		nowSpeed = speed;
	}

	void Update()
	{
		if(state == NpcCarState.run)
		{
			Run();
		}
	}

	bool DetectBarrier()
	{
		if(Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
		{
			return true;
		}
		return false;
	}

	void Pause()
	{

	}

	void Run()
	{
		// Putting the rigidbody to sleep each frame keeps physics from moving the car; all motion
		// is set directly on the transform.
		GetComponent<Rigidbody>().Sleep();
		// A blend factor of 2 * deltaTime turns the heading gradually, about 3% of the way per
		// frame at 60 fps.
		transform.forward = Vector3.Lerp(transform.forward,(target.transform.position - transform.position).normalized,2 * Time.deltaTime);
		RaycastHit hit;
		// Casts from 10 units above straight down for 20 units, so ground up to 10 units above or
		// below the car is found.
		if(Physics.Raycast(transform.position + transform.up * 10, -transform.up,out hit,20,groundLayer))
		{
			// Builds the target rotation by aligning up to the ground normal and reapplying the
			// old yaw, then restores the old rotation and blends 5 * deltaTime toward it;
			// position, by contrast, snaps straight onto the hit point.
			float yangle = transform.eulerAngles.y;
			Quaternion oldQuaternion = transform.rotation;
			transform.up = hit.normal;
			transform.position = hit.point;
			transform.Rotate(0,yangle,0);
			Quaternion newquaternion = transform.rotation;
			transform.rotation = oldQuaternion;
			transform.rotation = Quaternion.Lerp(transform.rotation,newquaternion,5 * Time.deltaTime);
		}
		transform.Translate(0,0,nowSpeed * Time.deltaTime);

		if(DetectReachTarget())
		{
			// The last control point of a spline must carry a TrafficPointInfo, which picks a
			// random segment to continue onto.
			if(target.IsLastControlPoint)
			{
				target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
			}else
			{
				target = target.NextControlPoint;
			}
		}

		if(DetectBarrier())
		{
			// Brakes at 30 units/s² and regains speed at only 3, so from speed 5 it stops in about
			// 0.17 s and needs about 1.7 s to recover.
			nowSpeed = Mathf.MoveTowards(nowSpeed,0,30 * Time.deltaTime);
		}else
		{
			nowSpeed = Mathf.MoveTowards(nowSpeed,speed,3f * Time.deltaTime);
		}

		for (int i = 0; i < wheels.Length; i++)
		{
			// Wheel spin is proportional to speed: at 5 units/s the wheels turn 500 degrees per
			// second.
			wheels[i].transform.Rotate(nowSpeed * Time.deltaTime * 100,0,0);
		}

	}

	bool DetectReachTarget()
	{
		point1 = transform.position;
		point2 = target.transform.position;
		// Heights are zeroed so only horizontal distance is compared with the 6-unit radius.
		point1.y = 0;
		point2.y = 0;
		if(Vector3.Distance(point1,point2) < 6)
		{
			return true;
		}

		return false;
	}

	void Hit()
	{
		
	}

	void OnCollisionEnter(Collision collision)
	{
		if(state == NpcCarState.run)
		{
			// Only collisions with rigidbodies count; the hit state stops Update from calling Run
			// until ChangeToRun is invoked.
			if(collision.rigidbody != null)
			{
				nowSpeed = 0;
				state = NpcCarState.hit;
				Invoke("ChangeToRun",hitSleepTime);
			}
		}
	}

	void OnDrawGizmos()
	{
		if(ray != null)
		{

			Gizmos.color = Color.red;
			Gizmos.DrawLine(ray.position,ray.position + ray.forward * rayDistance);
		}
	}

	void ChangeToRun()
	{
		state = NpcCarState.run;
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "CarMainTrigger")
		{
			// Once destroyed, the car's entry in EasyTrafficSystem.npcList compares equal to null
			// and is removed on its next cleanup.
			Destroy(gameObject);
		}
	}
}
