using UnityEngine;

/// Twirl (distortion filter)
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Twirl")]
public class TwirlEffect : ImageEffectBase
{
	/// <summary>
	/// These fields are read on every render, so inspector changes show up on the next frame.
	/// </summary>
	public Vector2 radius = new Vector2(0.3f,0.3f);
	public float angle = 50;
	public Vector2 center = new Vector2(0.5f, 0.5f);
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{		
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
