/*
 * Builds a horizontal row of item buttons from a list of item records. When copyobj is set,
 * CreatList destroys the previous clones, sizes the plane to fit and clones copyobj once per
 * record; otherwise it loads records into existing buttons collected by GetChildrenItemList, in
 * sibling order.
 */
using UnityEngine;
using ELRERIX.UI;
using ELRERIX.Templaterization;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour 
{
    public List<GameObject> list = new List<GameObject>();

    public RectTransform plane;
    public GameObject copyobj;

    // Use this for initialization
    void Start()
    {
        if(copyobj == null)
        {
            return;
        }
        // The template stays hidden so that only the clones appear in the row.
        copyobj.SetActive(false);
    }

    public Vector3 itemSize = Vector2.one * 100;

    public List<ItemBuyButton> itemButtonList = new List<ItemBuyButton>();

    public void CreatList(List<GameDataEditor.GDEItemData> datas)
    {
        if(copyobj!=null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();
            // The width is the record count times itemSize.x: 5 records with the default size of
            // 100 give 500 by 100.
            plane.sizeDelta = new Vector2(datas.Count * itemSize.x, itemSize.y);

            for (int i = 0; i < datas.Count; i++)
            {
                GameObject a = Instantiate(copyobj);
                a.transform.SetParent(plane);
                a.transform.localScale = Vector3.one;
                a.SetActive(true);
                // Spacing here is a fixed 63 units from a 50 offset, independent of itemSize: the
                // third clone sits at x = 176.
                a.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 + i * 63, 0);
                a.GetComponent<ItemBuyButton>().LoadData(datas[i]);
                list.Add(a);
            }
        } 
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // Requires itemButtonList to hold at least datas.Count buttons; any extra buttons
                // keep their old data.
                itemButtonList[i].LoadData(datas[i]);
            }
        }
        
    }
    [ContextMenu("GetChildrenItemList")]
    public void GetChildrenItemList()
    {
        itemButtonList.Clear();
        itemButtonList.AddRange(gameObject.GetComponentsInChildren<ItemBuyButton>());
        // The sort puts buttons in hierarchy order, so record i goes to the i-th sibling.
        itemButtonList.Sort((a, b) =>
        {

            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }
}
