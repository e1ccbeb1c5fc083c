/*
 * Snapshots a transform's position and rotation in world or local space, optionally with its local
 * scale, so that LoadInfo can later write the same pose back.
 */
using UnityEngine;

[System.Serializable]
public class TransformInfo {
	public Vector3 position = Vector3.zero;
	public Vector3 rotation = Vector3.zero;
	public Vector3 scale = Vector3.one;
	public bool useLocalSpace = false;
	public bool ignoreScale = true;
	/// <summary>
	/// Scale is captured only when ignoreScaleFlag is false, and even in world mode it is local
	/// scale.
	/// </summary>
	public void SaveInfo(Transform targetTransform,bool localFlag = false ,bool ignoreScaleFlag = true){
		useLocalSpace = localFlag;
		ignoreScale = ignoreScaleFlag;
		if (useLocalSpace) {
			position = targetTransform.localPosition;
			rotation = targetTransform.localRotation.eulerAngles;
			if (!ignoreScale) {
				scale = targetTransform.localScale;
			}
		} else {
			position = targetTransform.position;
			rotation = targetTransform.rotation.eulerAngles;
			if (!ignoreScale) {
				scale = targetTransform.localScale;
			}
		}
	}
	
	public void LoadInfo(Transform targetTransform){
		if (useLocalSpace) {
			targetTransform.localPosition = position;
			targetTransform.localRotation = Quaternion.Euler(rotation);
			if (!ignoreScale) {
				targetTransform.localScale = scale;
			}
		} else {
			targetTransform.position = position;
			targetTransform.rotation = Quaternion.Euler(rotation);
			if (!ignoreScale) {
				targetTransform.localScale = scale;
			}
		}
		
	}
	
	/// <summary>
	/// Leaves scale and ignoreScale untouched, so a scale saved earlier is still applied by
	/// LoadInfo when ignoreScale is false.
	/// </summary>
	public void Reset(){
		position = Vector3.zero;
		rotation = Vector3.zero;
		useLocalSpace = false;
	}
}
