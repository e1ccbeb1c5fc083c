/*
 * Shows one page-indicator dot per page of a PageSelect and highlights the current page. Start
 * delays Creat by 0.1 seconds. Creat then rebuilds the dots from selector.maxPage and lays them
 * out. Update re-marks the current dot every frame and, if freashPositionInRuntime is set,
 * re-applies the layout so inspector tweaks show live.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour {

    
    /// <summary>
    /// 有黑色小点的图片
    /// </summary>
    public Sprite choosePoint;

    /// <summary>
    /// 无黑色小点的图片
    /// </summary>
    public Sprite noChoosePoint;

    /// <summary>
    /// 存储小点的list
    /// </summary>
    public List<Image> points = new List<Image>();

    /// <summary>
    /// 换行距离
    /// </summary>
    public float xDistance = 10;

    /// <summary>
    /// 纵向距离
    /// </summary>
    public float yDistance;

    /// <summary>
    /// 位置偏移
    /// </summary>
    public Vector2 positionOffset;

    public PageSelect selector;

    public bool freashPositionInRuntime;
	// Use this for initialization
	void Start ()
    {
        points.Clear();
        // Until Creat runs, points is empty and FreashPoint skips its work.
        Invoke("Creat", 0.1f);
    }


    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }
        points.Clear();

        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject newObject = new GameObject();
            // Size starts at zero; FreashPoint later applies the sprite's native size.
            newObject.AddComponent<Image>().rectTransform.sizeDelta=Vector2.zero;
            newObject.name = "point" + i;
            newObject.transform.SetParent(transform);
            newObject.transform.localScale = Vector3.one;
            points.Add(newObject.GetComponent<Image>());
        }
        FreashPosition();
    }

    void FreashPosition()
    {
        for(int i=0;i<points.Count;i++)
        {
          // Dots step diagonally by the two distances: with xDistance 10, dot 2 sits at (20, 2 ×
          // yDistance) plus the offset.
          points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance)+positionOffset;
        }
    }

    void FreashPoint()
    {
        if (points.Count != 0)
        {
            
            for(int i=0;i<points.Count;i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }
            // selector.nowPage must lie between 0 and points.Count minus 1.
            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if(freashPositionInRuntime)
        {
            FreashPosition();
        }

        FreashPoint();
	}
}
