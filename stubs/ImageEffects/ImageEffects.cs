// Stand-in for the engine's standard image effects (ImageEffectBase and ImageEffects), a small
// replacement: an effect's material is made from the component's shader; RenderDistortion sets the
// material's values and blits.
using UnityEngine;

/// <summary>Base of a camera's image effect: the material that draws it, made from its shader on first use.</summary>
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    [System.NonSerialized] Material effectMaterial;

    public Material material
    {
        get
        {
            if (effectMaterial == null) effectMaterial = new Material(shader);
            return effectMaterial;
        }
    }
}

public static class ImageEffects
{
    /// <summary>Turns the image by angle degrees about center within radius (in parts of the screen) as it blits.</summary>
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        Graphics.Blit(source, destination, material);
    }
}
