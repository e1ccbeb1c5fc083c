/*
 * Maps characters to glyph sprites through three lookup strings, each paired with a sprite list
 * indexed by the character's position in that string. GetSourceSprite(string) checks the dot table
 * first, then the dollar table, then the digits, and skips characters found in none of them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-glyph sprite and minimum size; used here only as the element type of temp.
/// </summary>
[System.Serializable]
public class ImageNumberFontChar
{
    public Sprite source;
    public int minWidth;
    public int minHeight;
}

public class ImageNumberFontData : MonoBehaviour
{
    public ImageNumberFontChar[] temp;
    public List<Sprite> numberSpriteArray;
    public string numberSpriteString = "0123456789";
    public Vector2 numberSpriteWidthAndHeight;
    public List<Sprite> dotSpriteArray;
    public string dotSpriteString = ".";
    public Vector2 dotSpriteWidthAndHeight;
    public List<Sprite> dollarSpriteArray;
    public string dollarSpriteString = "$";
    public Vector2 dollarSpriteWidthAndHeight;

    public bool refreshSpriteArray = true;
    // Start is called before the first frame update
    void Start()
    {

    }


    [ContextMenu("SortNumberSprite")]
    public void SortNumberSprite()
    {
        // Sorts by sprite name, so digit sprites whose names sort in 0–9 order line up with
        // numberSpriteString.
        numberSpriteArray.Sort((a, b) => string.Compare(a.name, b.name));
    }

    public Sprite GetSourceSprite(List<Sprite> array, int targetCharIndex)
    {
        // Returns null instead of throwing for an index outside the list.
        if (targetCharIndex >= 0 && targetCharIndex < array.Count)
        {
            return array[targetCharIndex];
        }
        else
        {
            return null;
        }
    }

    public List<Sprite> GetSourceSprite(string targetStr)
    {
        List<Sprite> spriteInfo = new List<Sprite>();

        for (int i = 0; i < targetStr.Length; i++)
        {
            int resultIndex = -1;


            resultIndex = -1;
            // A character's index in the lookup string is its index in the paired sprite list; '7'
            // in "0123456789" selects numberSpriteArray[7], and a list shorter than its string
            // throws here.
            resultIndex = dotSpriteString.IndexOf(targetStr[i]);


            if (resultIndex != -1)
            {
                spriteInfo.Add(dotSpriteArray[resultIndex]);
            }
            else
            {

                resultIndex = -1;
                resultIndex = dollarSpriteString.IndexOf(targetStr[i]);
                if (resultIndex != -1)
                {
                    spriteInfo.Add(dollarSpriteArray[resultIndex]);
                }
                else
                {
                    resultIndex = -1;
                    resultIndex = numberSpriteString.IndexOf(targetStr[i]);
                    // Characters in none of the three strings add nothing, so the result can be
                    // shorter than the input.
                    if (resultIndex != -1)
                    {
                        spriteInfo.Add(numberSpriteArray[resultIndex]);
                    }
                    else
                    {
                    }

                }
            }
        }
        return spriteInfo;
    }
}
