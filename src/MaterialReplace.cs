/*
 * Switches a map between day and night looks by swapping renderer materials between two parallel
 * lists and toggling point lights. Two context-menu searches first fill mapRendererList and
 * mapPointLightList by walking the hierarchy under root. ChangeToDay and ChangeToNight then act
 * only on what those lists hold. Day turns the point lights off, and night turns them on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialReplace : MonoBehaviour
{

    public Transform root;
    public string parentKeyStr;
    /// <summary>
    /// Parallel to dayMaterialList: the night material at index i is swapped with the day material
    /// at index i.
    /// </summary>
    public List<Material> nightMaterialList = new List<Material>();
    public List<Material> dayMaterialList = new List<Material>();
    public List<MeshRenderer> mapRendererList = new List<MeshRenderer>();

    public List<Light> mapPointLightList = new List<Light>();

    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("SearchChildrenTargetType")]
    public void SearchChildrenTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapRendererList.Clear();
        SearchChildrenTargetType(root, ref mapRendererList);
    }

    /// <summary>
    /// Depth-first walk. A child with a MeshRenderer is collected and not searched further, while a
    /// child without one is searched recursively. A child is collected only when its direct
    /// parent's name contains parentKeyStr, or when the key is empty.
    /// </summary>
    public void SearchChildrenTargetType(Transform target, ref List<MeshRenderer> resultList)
    {
        for (int index = 0; index < target.childCount; index++)
        {
            Transform childTransform = target.GetChild(index);
            MeshRenderer childRenderer = childTransform.gameObject.GetComponent<MeshRenderer>();
            if (childRenderer != null)
            {
                if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                    resultList.Add(childRenderer);
            }
            else
            {
                SearchChildrenTargetType(childTransform, ref resultList);
            }
        }
    }


    [ContextMenu("SearchChildrenPointLightTargetType")]
    public void SearchChildrenPointLightTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapPointLightList.Clear();
        SearchChildrenPointLightTargetType(root, ref mapPointLightList);
    }

    public void SearchChildrenPointLightTargetType(Transform target, ref List<Light> resultList)
    {
        for (int index = 0; index < target.childCount; index++)
        {
            Transform childTransform = target.GetChild(index);
            Light childLight = childTransform.gameObject.GetComponent<Light>();
            // Any child with a Light stops the descent, even if it is not a point light, so lights
            // nested under it are not found.
            if (childLight != null)
            {
                if (childLight.type == LightType.Point)
                {
                    if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                        resultList.Add(childLight);
                }
            }
            else
            {
                SearchChildrenPointLightTargetType(childTransform, ref resultList);
            }
        }
    }

    [ContextMenu("ChangeToDay")]
    public void ChangeToDay()
    {
        ChangeTimeType(true);
    }
    [ContextMenu("ChangeToNight")]
    public void ChangeToNight()
    {
        ChangeTimeType(false);
    }
    void ChangeTimeType(bool changeToDayTime)
    {
        for (int index = 0; index < mapRendererList.Count; index++)
        {
            if (mapRendererList[index] != null)
            {
                // The renderer hands back a copy of its material array, so the edit applies only
                // when the array is assigned back below.
                Material[] materials = mapRendererList[index].sharedMaterials;
                if (changeToDayTime)
                {
                    ReplaceMateriArray(ref materials, nightMaterialList, dayMaterialList);
                }
                else
                {
                    ReplaceMateriArray(ref materials, dayMaterialList, nightMaterialList);
                }
                mapRendererList[index].sharedMaterials = materials;
            }
        }
        TogglePointLights(!changeToDayTime);
    }

    [ContextMenu("TogglePointLightOn")]
    public void TogglePointLightOn()
    {
        TogglePointLights(true);
    }
    [ContextMenu("TogglePointLightOff")]
    public void TogglePointLightOff()
    {
        TogglePointLights(false);
    }

    public void TogglePointLights(bool isToggleOn) {
        for (int index = 0; index < mapPointLightList.Count; index++)
        {
            if (mapPointLightList[index] != null)
            {
                mapPointLightList[index].gameObject.SetActive(isToggleOn);
            }
        }
    }
    /// <summary>
    /// Replaces each slot found in old with the entry at the same index in targetNew, and leaves
    /// other slots as they are. Example: with old [A,B] and targetNew [C,D], current [B,X] becomes
    /// [D,X]. If old holds a material twice, the first index wins.
    /// </summary>
    public void ReplaceMateriArray(ref Material[] current, List<Material> old, List<Material> targetNew)
    {
        for (int index = 0; index < current.Length; index++)
        {
            if (old.Contains(current[index]))
            {
                current[index] = targetNew[old.IndexOf(current[index])];
            }
        }
    }
}
