/*
 * Narrows a selector's results to MeshFilters chosen by mesh and by mesh name, using the target
 * selector from SelectorCondition. CullResult first drops null entries, then removes results whose
 * sharedMesh is an except mesh, keeps only results whose mesh is an expect mesh, removes results
 * whose mesh name contains an except word, and keeps only names containing an expect word. Each
 * step works on what the previous one left, and an empty expect list filters nothing. Context menu
 * helpers append the editor selection to the lists.
 */
using System;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorMeshFilterCondition : SelectorCondition
{
    public List<Mesh> exceptMeshs = new List<Mesh>();
    public List<Mesh> expectMeshs = new List<Mesh>();

    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();



    public override void Reset ()
    {
        base.Reset ();
        // Points the selector at MeshFilter components, since every cull step casts each result to
        // MeshFilter.
        targetSelector.targetTypeName = "MeshFilter"; 


    }



    [ContextMenu("Cull Result")]
    public override void CullResult ()
    {
        if (targetSelector == null) {
            return;
        }
        // Nulls go first so the later steps can read each entry's sharedMesh.
        ExtensityMethod.ClearNullItem (ref targetSelector.results);




        // Each except mesh gets its own full pass over the results.
        for (int i = 0; i < exceptMeshs.Count; i++) {
            CullObjectByExceptMesh (exceptMeshs [i]);
        }
        // Example: expect list {A, B} keeps results whose mesh is A or B and removes the rest.
        if (expectMeshs.Count > 0) {
            CullObjectByExpectMesh (expectMeshs);
        }

        for (int i = 0; i < selfExceptWords.Count; i++) {
            CullObjectByExceptSelfName (selfExceptWords [i]);
        }

        if (selfExpectWords.Count > 0) {
            CullObjectByExpectSelfName (selfExpectWords);
        }

       

    }

    //Mesh
    void CullObjectByExceptMesh (Mesh exceptMesh)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            MeshFilter targetObject = targetSelector.results [i] as MeshFilter;

            if (targetObject.sharedMesh == exceptMesh) {
                // Decrementing i after RemoveAt rechecks the entry that shifted into this slot, so
                // adjacent matches are not skipped.
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }


    void CullObjectByExpectMesh (List<Mesh> expectMeshList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {

            MeshFilter targetObject = targetSelector.results [i] as MeshFilter;


            // A result stays a removal candidate until its mesh equals any expected mesh.
            bool isCandidator = true;

            for (int j = 0; j < expectMeshList.Count; j++) {

                if (targetObject.sharedMesh == expectMeshList [j]) {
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


    void CullObjectByExceptSelfName (string exceptWord)
    {
        if (string.IsNullOrEmpty (exceptWord)) {
            return;
        }

        for (int i = 0; i < targetSelector.results.Count; i++) {
            MeshFilter targetObject = targetSelector.results [i] as MeshFilter;

            // Results with no sharedMesh are never removed here; the name test is a case-sensitive
            // substring match.
            if (targetObject.sharedMesh != null && targetObject.sharedMesh.name.Contains (exceptWord)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectSelfName (List<string> expectWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {

            MeshFilter targetObject = targetSelector.results [i] as MeshFilter;


            bool isCandidator = true;

            for (int j = 0; j < expectWords.Count; j++) {

                // A result without a sharedMesh never matches, so this pass removes it.
                if (targetObject.sharedMesh != null && targetObject.sharedMesh.name.Contains (expectWords [j])) {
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


    [ContextMenu("AddMeshToExceptList")]
    public void AddMeshToExceptList ()
    {
        // Adds every selected Mesh; unlike the name helpers, duplicates are not skipped.
        exceptMeshs.AddRange (GameObjectSelector.GetSelectedTypeObject<Mesh> ());
    }

    [ContextMenu("AddMeshToExpectList")]
    public void AddMeshToExpectList ()
    {
        expectMeshs.AddRange (GameObjectSelector.GetSelectedTypeObject<Mesh> ());
    }


    [ContextMenu("AddNameToExceptList")]
    public void AddNameToExceptList ()
    {
        List<UnityEngine.Object> objs = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object> ();

        for (int i = 0; i < objs.Count; i++) {
            // Selected objects' names become words, skipping names already listed.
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
