/*
 * Narrows a selector's Renderer results by the materials they use and by the texture those
 * materials hold in one property. CullResult removes nulls, removes renderers using any except
 * material, keeps those using at least one expect material, then does the same for textures read
 * through texturePropertyName. Material checks compare sharedMaterials by reference; texture
 * checks call GetTexture on each non-null shared material. Expect lists act only when non-empty,
 * and context menu helpers add the editor selection to the lists.
 */
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorRendererCondition : SelectorCondition
{
    public List<Material> exceptMaterials = new List<Material>();


    public List<Material> expectMaterials = new List<Material>();

    public List<Texture> exceptTextures = new List<Texture>();
    public List<Texture> expectTextures = new List<Texture>();

    /// <summary>
    /// Texture property read by both texture passes; change it to test a different shader texture
    /// slot.
    /// </summary>
    public string texturePropertyName = "_MainTex";



    public override void Reset ()
    {
        base.Reset ();
        // Sets the selector to gather Renderer components, matching the casts in the cull passes.
        targetSelector.targetTypeName = "Renderer"; 


    }



    [ContextMenu("Cull Result")]
    public override void CullResult ()
    {
        if (targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem (ref targetSelector.results);




        for (int i = 0; i < exceptMaterials.Count; i++) {
            CullObjectByExceptMaterial (exceptMaterials [i]);
        }
        if (expectMaterials.Count > 0) {
            CullObjectByExpectMaterial (expectMaterials);
        }

        // Texture passes run after the material passes, on the results that survived them.
        for (int i = 0; i < exceptTextures.Count; i++) {
            CullObjectByExceptTexture (texturePropertyName, exceptTextures [i]);
        }
        if (expectTextures.Count > 0) {
            CullObjectByExpectTexture (texturePropertyName, expectTextures);
        }
       


    }

    //Material
    void CullObjectByExceptMaterial (Material exceptMaterial)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetObject = targetSelector.results [i] as Renderer;

            if (ContainTargetMaterial (targetObject, exceptMaterial)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectMaterial (List<Material> expectMaterialList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {

            Renderer targetObject = targetSelector.results [i] as Renderer;

            
            // Each renderer is removed unless one of its shared materials equals one of the
            // expected materials.
            bool isCandidator = true;

            for (int j = 0; j < expectMaterialList.Count; j++) {

                if (ContainTargetMaterial (targetObject, expectMaterialList [j])) {
                    isCandidator = false;
                    break;
                }
            }

            if (isCandidator) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }

    }

    /// <summary>
    /// Returns true if any slot in sharedMaterials is the given material; a renderer with no
    /// materials returns false.
    /// </summary>
    public bool ContainTargetMaterial (Renderer targetRenderer, Material targetMaterial)
    {
        bool Result = false;
        for (int j = 0; j < targetRenderer.sharedMaterials.Length; j++) {
            if (targetRenderer.sharedMaterials [j] == targetMaterial) {
                Result = true;
                break;
            }
        }
        return Result;
    }



    //Tex
    void CullObjectByExceptTexture (string targetPropertyName, Texture exceptTexture)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetObject = targetSelector.results [i] as Renderer;

            if (ContainTargetTexture (targetObject, targetPropertyName, exceptTexture)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectTexture (string targetPropertyName, List<Texture> expectTextureList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {

            Renderer targetObject = targetSelector.results [i] as Renderer;

            
            bool isCandidator = true;

            for (int j = 0; j < expectTextureList.Count; j++) {

                if (ContainTargetTexture (targetObject, targetPropertyName, expectTextureList [j])) {
                    isCandidator = false;
                    break;
                }
            }

            if (isCandidator) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }

    }

    public bool ContainTargetTexture (Renderer targetRenderer, string propertyName, Texture targetTexture)
    {
        bool Result = false;
        for (int j = 0; j < targetRenderer.sharedMaterials.Length; j++) {
            // Empty material slots are skipped so GetTexture is never called on null.
            if (targetRenderer.sharedMaterials [j] == null) {
                continue;
            }

            // Example: with "_MainTex" and texture T, a renderer whose second material uses T as
            // its main texture matches.
            if (targetRenderer.sharedMaterials [j].GetTexture (propertyName) == targetTexture) {
                Result = true;
                break;
            }
        }
        return Result;
    }



    [ContextMenu("AddMaterialToExceptList")]
    public void AddMaterialToExceptList ()
    {
        // Selections are appended without removing duplicates.
        exceptMaterials.AddRange (GameObjectSelector.GetSelectedTypeObject<Material> ());
    }

    [ContextMenu("AddMaterialToExpectList")]
    public void AddMaterialToExpectList ()
    {
        expectMaterials.AddRange (GameObjectSelector.GetSelectedTypeObject<Material> ());
    }

    [ContextMenu("AddTextureToExceptList")]
    public void AddTextureToExceptList ()
    {
        exceptTextures.AddRange (GameObjectSelector.GetSelectedTypeObject<Texture> ());
    }

    [ContextMenu("AddTextureToExpectList")]
    public void AddTextureToExpectList ()
    {
        expectTextures.AddRange (GameObjectSelector.GetSelectedTypeObject<Texture> ());
    }
}
