/*
 * Stores a colour plus its red, green and blue bytes as vector x, y, z.
 */
using UnityEngine;

[System.Serializable]
public class ColorValue{
	public Color32 color;
	public Vector3 colorRGBValue;

	public void SetColor(Color32 targetColor){
		color = targetColor;
		colorRGBValue.x = targetColor.r;
		colorRGBValue.y = targetColor.g;
		colorRGBValue.z = targetColor.b;
	}
}
