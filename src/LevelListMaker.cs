/*
 * Clones a template level entry number times into the template's parent and lays the clones out in
 * pages of tileX by tileY cells. It can also add one background per page. MakeList builds the
 * list, then after the last clone it positions every clone through FreashPosition and destroys
 * both templates. Update repeats the layout every frame while freashPosition is set. Pages run
 * along x, or along y when useYDir is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
    public GameObject copyLevel;
    public GameObject pagebg;
    public int tileX = 5;
    public int tileY = 2;
    public float tileXDistance = 10;
    public float tileYDistance = 10;
    public float pageDistance = 1280;
    public int makeNumber = 30;
    public Vector2 positionOffset;
    public bool useYDir = false;
    public bool autoMaker = false;
    public bool freashPosition = false;
    private List<GameObject> list = new List<GameObject>();
    private void Awake()
    {
        if (autoMaker)
        {
            MakeList(makeNumber);
        }

    }
    public int GetPageCountPer()
    {
        return tileX * tileY;
    }
    /// <summary>
    /// (nowlevel - 1) / perPage is integer division, so with 5 by 2 tiles level 10 gives page 0 and
    /// level 11 gives page 1.
    /// </summary>
    public int GetLevelPage(int nowlevel)
    {
        return Mathf.CeilToInt((nowlevel - 1) / GetPageCountPer());
    }
    public List<GameObject> MakeList(int number)
    {
        list.Clear();
        int count = 0;
        int addPageNumber = 0;
        for (int j = 0; j < 1000000; j++)
        {
            GameObject level = GameObject.Instantiate(copyLevel);
            level.transform.SetParent(copyLevel.transform.parent);
            level.transform.localScale = copyLevel.transform.localScale;
            level.name = copyLevel.name + "_" + count;
            list.Add(level);
            count++;
            // Returning here, before the page step, means the pass that makes the last clone adds
            // no background, so number 1 makes none.
            if (number <= count)
            {
                FreashPosition();
                Destroy(copyLevel);
                Destroy(pagebg);
                return list;
            }

            //-------AddPage
            if (pagebg != null)
            {
                // Makes a background when (j + 1) / perPage first equals addPageNumber. With 10
                // per page, j = 0 makes page 0 and j = 9 makes page 1, so each next page's
                // background appears as the page before it fills.
                if ((j + 1) / (tileX * tileY) == addPageNumber)
                {
                    GameObject pagebgLevel = GameObject.Instantiate(pagebg);
                    pagebgLevel.transform.parent = pagebg.transform.parent;
                    pagebgLevel.transform.localScale = pagebg.transform.localScale;
                    pagebgLevel.name = pagebg.name + "_" + addPageNumber;
                    if (useYDir)
                    {
                        pagebgLevel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, addPageNumber * pageDistance);
                    }
                    else
                    {
                        pagebgLevel.GetComponent<RectTransform>().anchoredPosition = new Vector2(addPageNumber * pageDistance, 0);
                    }
                    // Sibling index 0 draws the background beneath the level entries that share
                    // its parent.
                    pagebgLevel.GetComponent<RectTransform>().SetSiblingIndex(0);
                    addPageNumber++;
                }
            }

        }
        return list;
    }
    void FreashPosition()
    {
        int count = 0;
        // The outer loop ends only through the return once every clone is placed. With 5 by 2
        // tiles and pages along x, clone 12 lands on page 1, row 0, column 2, at (pageDistance + 2
        // * tileXDistance, 0) + positionOffset.
        for (int page = 0; page < 1000000; page++)
        {
            for (int y = 0; y < tileY; y++)
            {
                for (int x = 0; x < tileX; x++)
                {
                    if (useYDir)
                    {
                        list[count].GetComponent<RectTransform>().anchoredPosition =
                          (new Vector2(tileXDistance * x, pageDistance * page + tileYDistance * y)) + positionOffset;
                    }
                    else
                    {
                        list[count].GetComponent<RectTransform>().anchoredPosition =
                          (new Vector2(pageDistance * page + tileXDistance * x, tileYDistance * y)) + positionOffset;
                    }

                    count++;
                    if (count >= list.Count)
                    {
                        return;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (list.Count == 0)
        {
            return;
        }
        if (freashPosition)
        {
            FreashPosition();
        }

    }
}
