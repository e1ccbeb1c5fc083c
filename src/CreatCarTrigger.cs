/*
 * Keeps the next control point of a spline from GetTarget, and on contact with an object named
 * CarMainTrigger asks rootSystem to create a car.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class CreatCarTrigger : MonoBehaviour
{
	public EasyTrafficSystem rootSystem;

	public CurvySplineSegment target;

	/// <summary>
	/// The point stored is the control point after the segment that holds tf.
	/// </summary>
	public void GetTarget(CurvySpline spline, float tf)
	{
		target = spline.TFToSegment(tf).NextControlPoint;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "CarMainTrigger")
		{
			rootSystem.CreatCar(this);
		}
	}
}
