using UnityEngine;

/// Sepia Tone
/// This effect applies a sepia tone color matrix to the image.
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
        // Runs every camera frame, passing the image through the material that ImageEffectBase
        // supplies.
        Graphics.Blit(source, destination, material); 
	}
}
