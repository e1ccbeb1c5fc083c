/*
 * Enables or disables every collider in its list when the HideCollider and ShowCollider
 * notifications arrive, registering for both in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class StockHeapCollider : MonoBehaviour
{
    public List<Collider> stockHeapColliderList = new List<Collider>();
    
    public void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "HideCollider");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowCollider");
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void HideCollider(NotificationCenter.Notification note)
    {
        ToggleCollider(false);
    }
    public void ShowCollider(NotificationCenter.Notification note)
    {
        ToggleCollider(true);
    }
    /// <summary>
    /// Sets each listed collider to the same state. An empty list leaves nothing to change.
    /// </summary>
    public void ToggleCollider(bool targetFlag)
    {
        for (int index = 0; index < stockHeapColliderList.Count; index++)
        {
            stockHeapColliderList[index].enabled = targetFlag;
        }
    }
}
