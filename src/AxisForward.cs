/*
 * Each frame, points this object at a target, then adds a fixed roll about its own facing axis.
 */
using UnityEngine;

public class AxisForward : MonoBehaviour {
	public Transform targetTransform;
	public float rotationAdjust;

	void Update(){
		LookForwardWithAxis ();
	}
	[ContextMenu("LookForwardWithAxis")]
	public void LookForwardWithAxis(){
		if (targetTransform == null) {
			return;
		}
		transform.LookAt (targetTransform, transform.root.up);
		// The roll comes after LookAt, so it survives the re-aim each frame.
		transform.Rotate (0, 0, rotationAdjust, Space.Self);
	}
}
