/*
 * Narrows a selector's results by the names of the objects and of their parents. CullResult
 * removes nulls, keeps parented results whose parent name contains any parent keyword, removes
 * results whose own name contains an except word, and then keeps only results whose name contains
 * an expect word. Empty lists leave results unchanged, and every match is a case-sensitive
 * substring test.
 */
using System;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorNameCondition : SelectorCondition
{
    public List<string> parentKeyWords = new List<string>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();


    /// <summary>
    /// Leaves the target type as the base reset sets it, since these tests only read each result's
    /// name and transform.
    /// </summary>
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


        if (parentKeyWords.Count > 0) {
            CullObjectByParentName (parentKeyWords);
        }

        for (int i = 0; i < selfExceptWords.Count; i++) {
            CullObjectByExceptSelfName (selfExceptWords [i]);
        }
        if (selfExpectWords.Count > 0) {
            CullObjectByExpectSelfName (selfExpectWords);
        }
       

    }


    void CullObjectByExceptSelfName (string exceptWord)
    {
        // Empty words are skipped because every name contains the empty string, so all results
        // would be removed.
        if (string.IsNullOrEmpty (exceptWord)) {
            return;
        }

        for (int i = 0; i < targetSelector.results.Count; i++) {  


            if (targetSelector.results [i].name.Contains (exceptWord)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByParentName (List<string> parentWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) { 

            // Results with no parent always pass this filter; only parented results are checked.
            if (targetSelector.results [i].transform.parent != null) {
                bool isCandidator = true;
                for (int j = 0; j < parentWords.Count; j++) {
                    // Example: keyword "Wheel" keeps a child of "FrontWheel" and removes a child
                    // of "Body".
                    if (targetSelector.results [i].transform.parent.name.Contains (parentWords [j])) {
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
    }

    void CullObjectByExpectSelfName (List<string> expectWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {



            bool isCandidator = true;

            for (int j = 0; j < expectWords.Count; j++) {

                // An empty string in expectWords matches every name, which turns this filter off.
                if (targetSelector.results [i].name.Contains (expectWords [j])) {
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



    [ContextMenu("AddNameToExceptList")]
    public void AddNameToExceptList ()
    {
        List<UnityEngine.Object> objs = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object> ();
        for (int i = 0; i < objs.Count; i++) {
            // Selected objects' names become words; duplicates are skipped.
            if (!selfExceptWords.Contains (objs [i].name)) {
                selfExceptWords.Add (objs [i].name);
            }
        }
    }
    [ContextMenu("AddNameToExpectList")]
    public void AddNameToExpectList ()
    {
        List<UnityEngine.Object> objs = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object> ();
        for (int i = 0; i < objs.Count; i++) {
            if (!selfExpectWords.Contains (objs [i].name)) {
                selfExpectWords.Add (objs [i].name);
            }
        }
    }
}
