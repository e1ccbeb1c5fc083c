/*
 * Scrolls the texture offset of material aa by beltOffsetMoveSpeed each frame, and puts back the
 * original offset when disabled.
 */
using UnityEngine;

public class Test : MonoBehaviour
{

	public Material aa;

	public Vector2 saveBeltMaterialOffset;
	public Vector2 currentBeltMaterialOffset;
	public Vector2 beltOffsetMoveSpeed;

	// Use this for initialization
	void Start ()
	{
		saveBeltMaterialOffset = aa.mainTextureOffset;
		currentBeltMaterialOffset = saveBeltMaterialOffset;
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentBeltMaterialOffset += beltOffsetMoveSpeed * Time.deltaTime;
		// Only y wraps: with a speed of -0.5 it reaches -1 after two seconds and jumps back to 0.
		// The x offset keeps growing without wrapping.
		if (beltOffsetMoveSpeed.y < 0) {
			if (currentBeltMaterialOffset.y <= -1f) {
				currentBeltMaterialOffset.y = 0f;
			}
		} else {
			if (currentBeltMaterialOffset.y >= 1f) {
				currentBeltMaterialOffset.y = 0f;
			}
		}
		aa.mainTextureOffset = currentBeltMaterialOffset;
	}


	private void OnDisable()
	{
		//回复材质
		aa.mainTextureOffset = saveBeltMaterialOffset;
	}
}
