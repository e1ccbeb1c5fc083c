using UnityEngine;

/// Vortex (distortion filter)
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Vortex")]
public class VortexEffect : ImageEffectBase {
	
	/// <summary>
	/// The defaults differ from TwirlEffect only in radius, 0.4 instead of 0.3. Values are read
	/// every frame.
	/// </summary>
	public  Vector2 radius = new Vector2(0.4f, 0.4f);
	public  float angle = 50;
	public  Vector2 center = new Vector2(0.5f, 0.5f);
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {		
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
