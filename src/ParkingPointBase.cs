/*
 * Base for parking points: Awake caches the transform, and Start hides both stop cubes' meshes
 * unless isShowCube is set.
 */
using UnityEngine;

public class ParkingPointBase : MonoBehaviour {
	public bool isActive;
	public bool isShowCube;
	public float stopTime = 0.3f;
	public StopCube cube01;
	public StopCube cube02;
	public float offset_x = 0.4f;
	[HideInInspector]
	public Transform mTransform;

	public void Awake()
	{
		mTransform = this.gameObject.transform;
	}

	public void Start()
	{
		if (!isShowCube) {
			cube01.GetComponent<MeshRenderer> ().enabled = false;
			cube02.GetComponent<MeshRenderer> ().enabled = false;
		}
	}
}
