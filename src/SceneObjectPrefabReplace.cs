/*
 * Holds settings for swapping a scene object for a prefab and copies hierarchy placement and local
 * pose onto the replacement.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour {
	public GameObject targetPrefab;
	public bool usePrefabName;
	public bool ignoreLocalScale = false;
	static void CopyTransformInfo( Transform source,Transform target,bool usePrefabName,bool ignoreLocalScale){
		if (!usePrefabName) {
			target.name = source.name;
		}
		// Saved before reparenting so that the target's own scale can be restored when
		// ignoreLocalScale is set.
		Vector3 tempScale = target.localScale;
		target.parent = source.parent;

		target.SetSiblingIndex(source.GetSiblingIndex());

		target.localPosition = source.localPosition;
		target.localRotation = source.localRotation;
		if (!ignoreLocalScale) {
			target.localScale = source.localScale;
		} else {
			target.localScale = tempScale;
		}

	}


}
