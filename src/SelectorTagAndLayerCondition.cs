/*
 * Narrows a selector's results by tag and by layer. CullResult removes nulls, removes results
 * whose tag contains an except tag, keeps only results whose tag contains an expect tag, removes
 * results on a layer in exceptLayers, and keeps only results on a layer in expectLayers. An empty
 * tag list or a layer mask of 0 skips that step.
 */
using System;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorTagAndLayerCondition : SelectorCondition
{
    public List<string> exceptTags = new List<string>();
    public LayerMask exceptLayers;

    public List<string> expectTags = new List<string>();
    public LayerMask expectLayers;



    public override void Reset ()
    {
        base.Reset ();
    }



    [ContextMenu("Cull Result")]
    public override void CullResult ()
    {
        if (targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem (ref targetSelector.results);


        for (int i = 0; i < exceptTags.Count; i++) {
            CullObjectByExceptTag (exceptTags [i]);
        }
        if (expectTags.Count > 0) {
            CullObjectByExpectTag (expectTags);
        }

        // A zero mask selects no layers; without these checks the expect pass would remove every
        // result.
        if (exceptLayers.value != 0) {
            CullObjectByExceptLayer (exceptLayers);
        }
        if (expectLayers.value != 0) {
            CullObjectByExpectLayer (expectLayers);
        }

       

    }

    void CullObjectByExceptTag (string exceptTag)
    {
        // Empty tags are skipped since every tag contains the empty string.
        if (string.IsNullOrEmpty (exceptTag)) {
            return;
        }

        for (int i = 0; i < targetSelector.results.Count; i++) {

            // Tags are matched as substrings, so except tag "Car" also removes a result tagged
            // "CarPart".
            if (targetSelector.results [i].tag.Contains (exceptTag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectTag (List<string> expectTags)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {


            bool isCandidator = true;

            for (int j = 0; j < expectTags.Count; j++) {

                if (targetSelector.results [i].tag.Contains (expectTags [j])) {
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

    void CullObjectByExceptLayer (LayerMask exceptLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (IsInLayerMask (targetSelector.results [i].gameObject, exceptLayer)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectLayer (LayerMask expectLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!IsInLayerMask (targetSelector.results [i].gameObject, expectLayer)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }


    public bool IsInLayerMask (GameObject obj, LayerMask layerMask)
    {
        // Example: layer 8 gives bit 256; a mask of 256 or 0x300 contains it, a mask of 0x200 does
        // not.
        int objLayerMask = (1 << obj.layer);
        return ((layerMask.value & objLayerMask) != 0);
    }
}
