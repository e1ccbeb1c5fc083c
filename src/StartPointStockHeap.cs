/*
 * Reacts to four notifications about the player's loader. While it loads, the heap's mesh
 * colliders are turned off, and they are turned back on at the end. The ores and load positions
 * nearest the loader are hidden by setting their scale to zero. getCloseTransform does the nearest
 * search and skips anything already at zero scale, so repeated hides work outward one item at a
 * time.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class StartPointStockHeap : MonoBehaviour
{
    public Transform OreParent;
    public Transform loadPositionParent;

    public List<Transform> oreList = new List<Transform>();
    public List<Transform> loadPositionList = new List<Transform>();

    public List<MeshCollider> stockHeapMeshColliderList = new List<MeshCollider>();

    public void Awake()
    {
        // Each registered name matches a public method below that takes a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "LoadObject");
        NotificationCenter.DefaultCenter.AddObserver(this, "EndLoaderLoad");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckLoadPosition");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowOres");
    }

        // Start is called before the first frame update
        void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckLoadPosition(NotificationCenter.Notification note)
    {
        // Passing true skips load positions that are already hidden, so each call hides the next
        // nearest visible one. With none left, the result is null and nothing changes.
        Transform closeTransform = getCloseTransform(loadPositionList, CarParkGameRule.single.userLoader.transform, true);
        for (int index = 0; index < loadPositionList.Count; index++)
        {
            // Zero scale is the hidden marker that getCloseTransform skips; only the nearest is hidden.
            if (loadPositionList[index] == closeTransform)
            {
                loadPositionList[index].localScale = Vector3.zero;
            }
        }
    }
    public void LoadObject(NotificationCenter.Notification note)
    {
        ToggleCollider(false);          
    }

    public void EndLoaderLoad(NotificationCenter.Notification note)
    {
        ToggleCollider(true);
    }

    public void ToggleCollider(bool targetFlag)
    {
        for (int index = 0; index < stockHeapMeshColliderList.Count; index++)
        {
            stockHeapMeshColliderList[index].enabled = targetFlag;
        }
    }
    [ContextMenu("GetOreList")]
    public void GetOreList()
    {
        // Appends without clearing, so running it twice lists every child twice.
        for(int index = 0; index < OreParent.childCount; index++)
        {
            oreList.Add(OreParent.GetChild(index));
        }
    }

    public void ShowOres(NotificationCenter.Notification note)
    {
        HideStockHeapOres(CarParkGameRule.single.userLoader.transform, 5);
    }

    public void HideStockHeapOres(Transform targetPosition,int targetCount)
    {
        Transform closeOre = null;
        // Each pass hides the nearest visible ore, so a count of 5 hides the five nearest in turn.
        // Once none are visible, the remaining passes find null and change nothing.
        for(int index = 0; index < targetCount; index++)
        {
            closeOre = getCloseTransform(oreList, targetPosition, true);
            if (closeOre != null)
            {
                closeOre.localScale = Vector3.zero;
            }
        }
    }

    public Transform getCloseTransform(List<Transform> array, Transform targetPosition, bool ignoreHideObject)
    {
        Transform resultTransform = null;
        float distance = float.MaxValue;
        float tempDistance = float.MaxValue;
        int TargetIndex = -1;

        // A linear scan with a strict comparison, so on equal distances the earlier entry wins. An
        // empty list, or one where every entry is hidden, returns null.
        for (int i = 0; i < array.Count; i++)
        {
            if(array[i].localScale == Vector3.zero && ignoreHideObject)//if a ore is hide , ignore it
            {
                continue;
            }
            distance = Vector3.Distance(targetPosition.position, array[i].position);
            if (distance < tempDistance)
            {
                tempDistance = distance;
                TargetIndex = i;
            }
         }

        if (TargetIndex != -1)
        {
            resultTransform = array[TargetIndex];
        }
        return resultTransform;
    }
}
