/*
 * Holds the prefabs and candidate transform lists that levels are built from, and spawns prefab
 * copies at given poses. Awake stores a static instance, so GetInstance returns null until a
 * LevelMap has woken. The GameObject overload of CreateMissionPoint copies the target's transform
 * into a TransformInfo and forwards it to the TransformInfo overload, which instantiates the
 * prefab, applies the pose and sets the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMap : MonoBehaviour
{

    public GameObject carStartPointPrefab;
       /// <summary>
    /// 最后的停车区域
    /// </summary>
    public GameObject finalPointPrefab;

    /// <summary>
    /// 载货区域
    /// </summary>
    public GameObject getOnAreaPrefab;
    /// <summary>
    /// 卸货区域
    /// </summary>
    public GameObject getOffAreaPrefab;




    public List<GameObject> finallist=new List<GameObject> ();
    public float carHeight = 3;

 
    public List<GameObject> missionlist = new List<GameObject> ();
    /// <summary>
    /// treckPoint与missionPoint一一对应，所以使用同一个Transform
    /// </summary>
    public List<GameObject> missionPointOffList = new List<GameObject>();

    static LevelMap _Instance=null;
	public static LevelMap GetInstance()
	{
		return _Instance;
	}

	void Awake()
	{
		_Instance = this;
	}

	void Start ()
    {

	}



    /// <summary>
    /// 返回值是任务点宿主对象
    /// </summary>
    public GameObject CreateMissionPoint(GameObject targetPoint, GameObject targetPrefab, Transform targetParent)
    {
        TransformInfo tmpTransform = new TransformInfo();
        tmpTransform.SaveInfo(targetPoint.transform);
        return CreateMissionPoint(tmpTransform, targetPrefab, targetParent);
    }

    /// <summary>
    /// 返回值是任务点宿主对象
    /// </summary>
    public GameObject CreateMissionPoint(TransformInfo targetPointInfo, GameObject targetPrefab, Transform targetParent)
    {


        GameObject targetObject = null;
        if(targetObject==null)
        {
            // targetObject is null at this point, so every call instantiates a new copy.
            targetObject=GameObject.Instantiate(targetPrefab);
        }

        targetPointInfo.LoadInfo(targetObject.transform);
        targetObject.transform.parent = targetParent;
        return targetObject;
    }

}
