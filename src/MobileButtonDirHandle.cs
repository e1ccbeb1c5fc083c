/*
 * Turns two on-screen buttons into a cross-platform virtual axis. The press and release handlers
 * set flags, and Update moves nowValue toward -1, 0 or 1 and writes it to the axis every frame.
 * ForceButtonUp releases both buttons and can also be reached through a notification.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MobileButtonDirHandle : MonoBehaviour
{
	public string axisName="Horizontal";
	public float axisValue = 1;
	private bool isDown;
	public float responseSpeed = 3;
	public float returnToCentreSpeed = 3;               // The speed at which the button will return to its centre when let go.
	private CrossPlatformInputManager.VirtualAxis m_Axis;
	public float nowValue;
	private bool isAdd;
	private bool isSub;
	private float lastDir;// 1 mean add,-1 mean subtract

	void OnEnable()
	{
		// Reuses an axis already registered under this name instead of registering a duplicate.
		if (!CrossPlatformInputManager.AxisExists(axisName)) {
			m_Axis = new CrossPlatformInputManager.VirtualAxis (axisName);
			CrossPlatformInputManager.RegisterVirtualAxis (m_Axis);
		} else {
			m_Axis = CrossPlatformInputManager.VirtualAxisReference (axisName);
		}
		// Clears pressed flags left over from before the component was disabled.
		ForceButtonUp ();
	}

	private void Awake(){
		NotificationCenter.DefaultCenter.AddObserver (this, "ForceButtonUp");
	}

	public void ForceButtonUp()
	{
		OnAddUp ();
		OnSubUp ();
        
	}

	public void OnAddDown()
	{
		isAdd = true;
		lastDir = 1;
	}

	public void OnAddUp()
	{
		isAdd = false;
	}

	public void OnSubDown()
	{
		isSub = true;
		lastDir = -1;
	}
		
	public void OnSubUp(){
		isSub = false;
	}
	void OnDisable()
	{
		m_Axis.Remove();
	}

	void Update(){
		// While both buttons are held, the most recently pressed direction wins.
		if (isAdd && isSub) {
			// At responseSpeed 3 and 60 fps, each step is 0.05, so going from 0 to 1 takes 20
			// frames, about 0.33 s.
			nowValue = Mathf.MoveTowards (nowValue, lastDir, responseSpeed * Time.deltaTime);
		} else if (isAdd) {
			nowValue = Mathf.MoveTowards (nowValue, 1, responseSpeed * Time.deltaTime);
		} else if (isSub) {
			nowValue = Mathf.MoveTowards (nowValue, -1, responseSpeed * Time.deltaTime);
		} else {
			nowValue = Mathf.MoveTowards (nowValue, 0, returnToCentreSpeed * Time.deltaTime);
		}
		m_Axis.Update (nowValue);
	}
}
