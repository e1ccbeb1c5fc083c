/*
 * Editor helpers that collect components by type name under chosen roots and then filter the
 * collected list. GameObjectSelector fills results from its roots; a SelectorCondition on the same
 * object reruns that search and culls the list in CullResult, which the base leaves empty and
 * SelectorImageCondition overrides to filter Image components by sprite. The entry points are
 * context-menu commands and the Reset callback.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine.UI;


public class GameObjectSelector : MonoBehaviour
{
    public string targetTypeName = "Transform";

    public List<Component> results = new List<Component>();

    public bool includeInactive = true;

    public List<Transform> roots = new List<Transform>();

    public void Reset()
    {
        // Reset runs when the component is added, so by default the search covers this object's
        // own hierarchy.
        this.roots.Add(this.transform);
    }

    [ContextMenu("SearchType")]
    public void SearchType()
    {
        if (this.roots == null)
        {
            return;
        }

        // Results are rebuilt, not merged; overlapping roots add the same components more than
        // once.
        this.results.Clear();

        for (int i = 0; i < this.roots.Count; i++)
        {
            results.AddRange(this.roots[i].gameObject.GetComponentsInChildren(this.targetTypeName, includeInactive));
        }
    }

    public static List<T> GetSelectedTypeObject<T>() where T : Object
    {
        return new List<T>();
    }

    /// <summary>
    /// Keeps the part after the last '/', else after the last '\': "a/b/c.png" gives "c.png".
    /// </summary>
    static string GetFileName(string source)
    {
        if (source.LastIndexOf("/") != -1)
        {
            source = source.Substring(source.LastIndexOf("/") + 1);
        }
        else if (source.LastIndexOf("\\") != -1)
        {
            source = source.Substring(source.LastIndexOf("\\") + 1);
        }
        return source;
    }





}

[RequireComponent(typeof(GameObjectSelector))]
public class SelectorCondition : MonoBehaviour
{
    public GameObjectSelector targetSelector;

    public virtual void Reset()
    {
        this.targetSelector = this.gameObject.GetComponent<GameObjectSelector>();
    }

    [ContextMenu("Cull Result With Research")]
    public virtual void CullResultWithResearch()
    {
        targetSelector.SearchType();
        CullResult();
    }

    public virtual void CullResult()
    {
    }
}

public class SelectorEditorFlagCondition : SelectorCondition
{
}

public class SelectorImageCondition : SelectorCondition
{
    public List<Sprite> exceptSprites = new List<Sprite>();

    public List<Sprite> expectSprites = new List<Sprite>();

    public override void Reset()
    {
        base.Reset();
        // The culling below casts every result to Image, so the selector is pointed at that type.
        this.targetSelector.targetTypeName = "Image";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (this.targetSelector == null)
        {
            return;
        }

        ExtensityMethod.ClearNullItem(ref this.targetSelector.results);

        // Blacklist first, then an optional whitelist: results A(s1), B(s2), C(s3) with except
        // [s2] and expect [s1] leave only A; an empty expect list keeps everything not
        // blacklisted.
        for (int i = 0; i < this.exceptSprites.Count; i++)
        {
            CullObjectByExceptSprite(exceptSprites[i]);
        }
        if (this.expectSprites.Count > 0)
        {
            CullObjectByExpectSprite(this.expectSprites);
        }
    }

    void CullObjectByExceptSprite(Sprite exceptSprite)
    {
        for (int i = 0; i < this.targetSelector.results.Count; i++)
        {
            if (((targetSelector.results[i]) as Image).sprite == exceptSprite)
            {
                targetSelector.results.RemoveAt(i);
                // Step back so the item shifted into slot i is checked too.
                i--;
            }
        }
    }

    void CullObjectByExpectSprite(List<Sprite> expectSpriteList)
    {
        for (int i = 0; i < this.targetSelector.results.Count; i++)
        {
            // An image is kept only if its sprite matches one in the list.
            bool remove = true;

            Image image = (targetSelector.results[i]) as Image;

            for (int j = 0; j < expectSpriteList.Count; j++)
            {
                if (image.sprite == expectSpriteList[j])
                {
                    remove = false;
                    break;
                }
            }
            if (remove)
            {
                this.targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("AddToExceptSpriteList")]
    public void AddToExceptSpriteList()
    {
        this.exceptSprites.AddRange(GameObjectSelector.GetSelectedTypeObject<Sprite>());
    }
    [ContextMenu("AddToExpectSpriteList")]
    public void AddToExpectSpriteList()
    {
        this.expectSprites.AddRange(GameObjectSelector.GetSelectedTypeObject<Sprite>());
    }
}
