/*
 * Narrows a selector's UI Text results by font. After nulls are removed, texts using any except
 * font are removed, then, if the expect list has entries, only texts using one of its fonts are
 * kept. Context menu items append the selected Font assets to either list.
 */
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;
using UnityEngine.UI;

public class SelectorTextCondition : SelectorCondition
{
    public List<Font> exceptFonts = new List<Font>();
    public List<Font> expectFonts = new List<Font>();


    public override void Reset ()
    {
        base.Reset ();
        // Targets UI Text components, the type the font passes cast each result to.
        targetSelector.targetTypeName = "Text"; 


    }



    [ContextMenu("Cull Result")]
    public override void CullResult ()
    {
        if (targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem (ref targetSelector.results);



        for (int i = 0; i < exceptFonts.Count; i++) {
            CullObjectByExceptFont (exceptFonts [i]);
        }

        // With an empty expect list every remaining text is kept.
        if (expectFonts.Count > 0) {
            CullObjectByExpectFont (expectFonts);
        }


    }

    void CullObjectByExceptFont (Font exceptFont)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            Text targetObject = targetSelector.results [i] as UnityEngine.UI.Text;

            if (targetObject.font == exceptFont) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
        }
    }

    void CullObjectByExpectFont (List<Font> expectFontList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {

            Text targetObject = targetSelector.results [i] as UnityEngine.UI.Text;

           
            // A text stays a removal candidate until its font equals any expected font.
            bool isCandidator = true;

            for (int j = 0; j < expectFontList.Count; j++) {

                if (targetObject.font == expectFontList [j]) {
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



    [ContextMenu("AddToExceptSpriteList")]
    public void AddToExceptSpriteList ()
    {
        // Appends every selected Font to the except list; duplicates are not skipped.
        exceptFonts.AddRange (GameObjectSelector.GetSelectedTypeObject<Font> ());
    }

    [ContextMenu("AddToExpectSpriteList")]
    public void AddToExpectSpriteList ()
    {
        expectFonts.AddRange (GameObjectSelector.GetSelectedTypeObject<Font> ());
    }
}
