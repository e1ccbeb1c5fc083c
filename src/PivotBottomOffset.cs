/*
 * Measures the lowest vertex height of this object's mesh and moves the object up or down by
 * amounts derived from it. Every move is handed to a TransformAdjust component, which is
 * configured to add a world-space position offset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PivotBottomOffset : MonoBehaviour {
	public float offset;
	public float lowest;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("CaculateOffset")]
	public void CaculateOffset(){
		MeshFilter mf = this.gameObject.GetComponent<MeshFilter> ();
		List<Vector3> vertices = new List<Vector3>();
		vertices.AddRange(mf.sharedMesh.vertices);
		lowest = float.MaxValue;
		for (int i = 0; i < vertices.Count; i++) {
			if (vertices [i].y < lowest) {
				lowest = vertices [i].y;
			}
		}
		// lowest is in mesh local units while position is in world units; e.g. position y 2 and
		// lowest -1 give an offset of 3.
		offset = (gameObject.transform.position.y - lowest);
	}

	[ContextMenu("MoveOffset")]
	public void MoveOffset(){
		MoveTargetOffset (offset);
	}
	[ContextMenu("MoveLower")]
	public void MoveLower(){
		MoveTargetOffset (lowest);
	}
	[ContextMenu("SetGroudPosition")]
	public void SetGroudPosition(){
		MoveTargetOffset (-this.transform.position.y -lowest);
	}

	public void MoveTargetOffset(float targetOffset){
		// Reuses or adds the component, then overwrites its settings on every call.
		TransformAdjust ta = this.gameObject.GetComponent<TransformAdjust> ();
		if (ta == null) {
			ta = this.gameObject.AddComponent<TransformAdjust>();
		}
		ta.targetSpace = TransformAdjustSpace.World;
		ta.targetProperties = TransformProperties.Position;
		ta.targetCaculation = TransformAdjustCalculation.Addition;
		ta.adjustValue = Vector3.up * targetOffset;
		ta.Adjust ();
	}
}
