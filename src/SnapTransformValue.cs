/*
 * Rounds this object's local position, rotation angles and scale to the nearest multiple of a
 * per-axis unit. A unit of zero or less leaves that axis unchanged.
 */
using UnityEngine;

public class SnapTransformValue : MonoBehaviour {
	public Vector3 localPositionSnapUnit;
	public Vector3 localRotationSnapUnit;
	public Vector3 localScaleSnapUnit;

	[ContextMenu("SnapValue")]
	public void SnapValue(){
		SnapLocalPosition ();
		SnapLocalRotaiton ();
		SnapLocalScale ();
	}

	[ContextMenu("SnapLocalPosition")]
	public void SnapLocalPosition(){
		transform.localPosition = snapVector3(transform.localPosition,localPositionSnapUnit);
	}

	[ContextMenu("SnapLocalRotaiton")]
	public void SnapLocalRotaiton(){
		// Rotation is snapped through its Euler angles, which Unity reports in the 0 to 360 range.
		transform.localRotation = Quaternion.Euler(snapVector3(transform.localRotation.eulerAngles,localRotationSnapUnit));
	}
	[ContextMenu("SnapLocalScale")]
	public void SnapLocalScale(){
		transform.localScale = snapVector3 (transform.localScale,localScaleSnapUnit);
	}


	public static Vector3 snapVector3(Vector3 targetValue,Vector3 snapVector3Unit){
		targetValue.x = snapFloat (targetValue.x, snapVector3Unit.x);
		targetValue.y = snapFloat (targetValue.y, snapVector3Unit.y);
		targetValue.z = snapFloat (targetValue.z, snapVector3Unit.z);
		return targetValue;
	}
	public static float snapFloat(float targetValue,float snapFloatUnit){
		if (snapFloatUnit > 0) {
			float tempV = targetValue;
			// Truncating toward zero and then applying a half-unit correction rounds to the
			// nearest multiple; e.g. 7.6 with unit 2 truncates to 6, leaves 1.6 > 1, so the result
			// is 8.
			targetValue = ((int)(targetValue / snapFloatUnit)) * snapFloatUnit;
			if(tempV - targetValue > snapFloatUnit*0.5f){
				targetValue +=snapFloatUnit;
			}
			if(tempV - targetValue < -snapFloatUnit*0.5f){
				targetValue -=snapFloatUnit;
			}
		} 
		return targetValue;

	}
}
