/*
 * Turns the object by mouse drags and scales it with the scroll wheel, all read from IMGUI events
 * in OnGUI. The drag angles X and Y are kept as fields and rebuilt into a rotation on every call.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour 
{
	public float X;
	public float Y;
	public float Speed = 0.2F;
	
	public float MaxY = 60;
	public float MinY = -10;
	void Start()
	{
		// The yaw around world up is applied first, then the pitch around the yawed local axis.
		transform.rotation = Quaternion.Euler(0, X, 0)*Quaternion.Euler(Y, 0, 0);
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnGUI()
	{
		if(Event.current.type == EventType.mouseDrag)
		{
			// Adding 360 before the modulo keeps X inside 0 to 360 for a negative drag, e.g. X=1,
			// Speed 0.2, delta.x -10 gives (1-2+360)%360 = 359.
			X = (X + Speed *Event.current.delta.x +360)%360;
			Y = Mathf.Clamp(Y + Speed * Event.current.delta.y,MinY,MaxY);
		}
		if (Event.current.type == EventType.ScrollWheel)  
		{  
			// A scroll delta.y of 3 multiplies the scale by 0.99^-3, about 1.03, so the object
			// grows; a negative delta shrinks it.
			transform.localScale *= Mathf.Pow(0.99f, -Event.current.delta.y);    
		}    
		transform.rotation = Quaternion.Euler(0, X, 0)*Quaternion.Euler(Y, 0, 0);
	}
}
