/*
 * Turns this object about its Y axis from the CnControls "TX" axis and, when auto-rotation is on,
 * a steady spin. Each frame the shown angle eases toward the target angle. A "ResetCamera"
 * notification sends the target back to the angle it had at Start.
 */
using UnityEngine;
using CnControls;

public class CarTouchRota : MonoBehaviour
{

	public Vector3 nowAngle;
	public Vector3 oldAngle;
	private float scale;
	public float speed = 0.5f;
	public Vector3 angle = Vector3.zero;
	public bool useAutoRota=true;
	public bool canRota = true;
	void Start ()
	{
		oldAngle = angle;
		NotificationCenter.DefaultCenter.AddObserver (this, "ResetCamera");
		// Scales speed by screen width: at 640 pixels wide a speed of 0.5 becomes 1.0, and at 1280
		// it stays 0.5.
		speed = 1280.0f / Screen.width * speed;
	}

	void ResetCamera(NotificationCenter.Notification note){
		// Strips whole turns so the ease back to oldAngle takes the short way. For example, 725
		// becomes 725 - 2*360 = 5. The int cast truncates toward zero, so -400 becomes -40.
		nowAngle.y -= (int)(nowAngle.y / 360) * 360;
		angle = oldAngle;
	}


	void Update ()
	{
		if (canRota) {
			if (useAutoRota) {
				
				// The extra 3 * deltaTime adds an auto-spin of 3 degrees per second on top of the
				// drag input.
				angle.y -= CnInputManager.GetAxis ("TX") * speed * Time.deltaTime + 3.0f * Time.deltaTime;
					
			} else {
				angle.y -= CnInputManager.GetAxis ("TX") * speed * Time.deltaTime;
			}
		} else if (useAutoRota) {
			angle.y -= 3.0f * Time.deltaTime;
		}

		nowAngle = Vector3.Lerp(nowAngle, angle, 5.0f * Time.deltaTime);
		transform.eulerAngles = nowAngle;
	}
}
