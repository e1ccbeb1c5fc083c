using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using PromotSystemLibrary;
public class DemoScript1 :MonoBehaviour
{
    public bool includeInactive;
    public string targetTypeName;
    public List<Component> list = new List<Component>();
    public Component current;
    // Start is called before the first frame update
    void Start()
    {
        GetComponentList();
    }

    [ContextMenu("GetComponentList")]
    public void GetComponentList()
    {
        // Looks up components by type name rather than by type. includeInactive decides whether
        // disabled children are searched.
        current = gameObject.GetComponentInChildren(targetTypeName, includeInactive);
        list = gameObject.GetComponentsInChildren(targetTypeName, includeInactive);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
