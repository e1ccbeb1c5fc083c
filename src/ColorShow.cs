/*
 * Sorts a texture's pixels by red, then blue, then green, and keeps the top listCount pixels for
 * each channel. This sort runs again only when a different texture is assigned. Each frame it also
 * copies a colour into currentMax, taking it from a UI text when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ColorShow : MonoBehaviour {
	public Text targetText;
	public Color32 targetColor;

	public ColorValue currentMax;
	public List<ColorValue> maxR = new List<ColorValue>();
	public List<ColorValue> maxB = new List<ColorValue>();
	public List<ColorValue> maxG = new List<ColorValue>();
	public int listCount = 3;

	public Texture2D targetTexture;
	public Texture2D preTexture;

	void Start(){
	}

	// Update is called once per frame
	void Update () {
		// Comparing against the last processed texture keeps the pixel sort from rerunning every
		// frame.
		if (targetTexture != preTexture) {
			UpdateValue ();
		}

		if (targetText != null) {
			targetColor = targetText.color;
		}
		currentMax.SetColor (targetColor);
	}

	[ContextMenu("UpdateValue")]
	public void UpdateValue(){
		if (targetTexture == null) {
			return;
		}
		preTexture = targetTexture;
		List<Color32> colors = new List<Color32>();
		colors.AddRange(targetTexture.GetPixels32 ());

		// FloatCompare returns -1 when a is larger, so the sort is descending: reds 10, 200, 90
		// become 200, 90, 10.
		colors.Sort ((a,b)=> {
			return FloatCompare(a.r,b.r);

		});
		
		maxR.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue tempValue = new ColorValue ();
			tempValue.SetColor (colors[ i]);
			maxR.Add (tempValue);
		}

		colors.Sort ((a,b)=> {
			return FloatCompare(a.b,b.b);

		});

		maxB.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue tempValue = new ColorValue ();
			tempValue.SetColor (colors[ i]);
			maxB.Add (tempValue);
		}
		colors.Sort ((a,b)=> {
			return FloatCompare(a.g,b.g);
			
		});

		maxG.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue tempValue = new ColorValue ();
			tempValue.SetColor (colors[ i]);
			maxG.Add (tempValue);
		}
	}

	public int FloatCompare(float a,float b){
		if (a > b) {
			return -1;
		} else if (a < b) {
			return 1;
		} else  {
			return 0;
		}
	}
}
