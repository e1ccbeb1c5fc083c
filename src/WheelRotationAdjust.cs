/*
 * Spins a wheel mesh about targetRotationDirection at rotationAdjustSpeed degrees per second,
 * added on top of initRotationValue.
 */
using UnityEngine;

public class WheelRotationAdjust : MonoBehaviour
{
    public Vector3 targetRotationDirection = Vector3.right;
    private float rotationValue;
    public Vector3 initRotationValue;
    public Vector3 targetRotationValue;
    public WheelCollider CorrespondingCollider;
    public float rotationAdjustSpeed;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        targetRotationValue = targetRotationDirection * rotationValue;
        transform.localRotation = Quaternion.Euler(targetRotationValue + initRotationValue);
        rotationValue += rotationAdjustSpeed * Time.deltaTime;
    }

    public void AdjustRotation(float distance, float time)
    {
        // Converts distance per time into degrees per second. With radius 0.5, 6.28 units in 2
        // seconds is 2 turns, or 720 degrees, giving 360.
        AdjustRotation(distance / (2 * Mathf.PI * CorrespondingCollider.radius) * 360f / time);
    }

    public void AdjustRotation(float adjustSpeed)
    {
        rotationAdjustSpeed = adjustSpeed;
    }
}
