/*
 * Applies adjustValue to this object's position, rotation or scale, either by adding it or by
 * multiplying component-wise, in local, self or world space. CurrentValue reads and writes the
 * chosen property for the chosen space, and Adjust goes through it in every case except additions
 * to position or rotation in self or world space, which use Translate and Rotate instead.
 * PivotBottomOffset configures this component and calls Adjust for its vertical moves.
 */
using UnityEngine;

public class TransformAdjust : MonoBehaviour {
	public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;
	public TransformProperties targetProperties ;
	public TransformAdjustCalculation targetCaculation;
	public Vector3 adjustValue;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("Adjust")]
	public void Adjust(){
		Vector3 temp;
		Vector3 targetValue = CurrentValue;
		if (targetCaculation == TransformAdjustCalculation.Addition) {
			// Local adds straight onto the stored local value; e.g. local position (1,0,0) plus
			// (0,2,0) becomes (1,2,0).
			if (targetSpace == TransformAdjustSpace.Local) {
				temp = adjustValue + targetValue;
				CurrentValue = temp;
			} 
			else if (targetSpace == TransformAdjustSpace.Self) {
				// In self space Translate moves along the object's own axes, so once the object is
				// rotated the same adjustValue gives a different result from the Local branch.
				if(targetProperties == TransformProperties.Position ){
					transform.Translate(adjustValue,Space.Self);
				}
				else if (targetProperties == TransformProperties.Rotaition) {
					transform.Rotate(adjustValue,Space.Self);
				}else{
					temp = adjustValue + targetValue;
					CurrentValue = temp;
				}
			} else {
				if(targetProperties == TransformProperties.Position ){
					transform.Translate(adjustValue,Space.World);
				}
				else if (targetProperties == TransformProperties.Rotaition) {
					transform.Rotate(adjustValue,Space.World);
				}else{
					temp = adjustValue + targetValue;
					CurrentValue = temp;
				}
			} 
		}else if (targetCaculation == TransformAdjustCalculation.multiply) {
			temp.x = targetValue.x * adjustValue.x;
			temp.y = targetValue.y * adjustValue.y;
			temp.z = targetValue.z * adjustValue.z;
			CurrentValue = temp;
		}
	}
	/// <summary>
	/// Self and Local map to the same local properties here; scale is local scale in every space,
	/// since Unity's world scale is read-only.
	/// </summary>
	public Vector3 CurrentValue{
		get{ 
			if (targetProperties == TransformProperties.Position) {
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local ) {
					return transform.localPosition;
				} else {
					return transform.position;
				}
			} else if (targetProperties == TransformProperties.Rotaition) {
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local ) {
					return transform.localRotation.eulerAngles;
				} else {
					return transform.rotation.eulerAngles;
				}
			} else {
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local ) {
					return transform.localScale;
				} else {
					return transform.localScale;
				}
			}

		}
		set{ 
			if (targetProperties == TransformProperties.Position) {
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					transform.localPosition = value;
				} else {
					transform.position = value;
				}
			} else if (targetProperties == TransformProperties.Rotaition) {
				if (targetSpace == TransformAdjustSpace.Self ||targetSpace == TransformAdjustSpace.Local) {
					transform.localRotation = Quaternion.Euler (value);
				} else {
					transform.rotation = Quaternion.Euler (value);
				}
			} else {
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					transform.localScale = value;
				} else {
					transform.localScale = value;
				}
			}
		}
	}
}
