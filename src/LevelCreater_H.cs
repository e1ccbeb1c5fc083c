/*
 * Builds a level under this transform, either from random picks among LevelMap's candidate
 * transforms or from saved TransformInfo values. CreartLevel and InstantiateLevel both call
 * ClearAll first, spawn a final point, a loader start point and mission/truck pairs through
 * LevelMap.CreateMissionPoint, then call RenameLevelChildren to fix names and sibling order.
 * SavePointPosition stores the current poses in the Info fields so InstantiateLevel can rebuild
 * the same layout. missionPointList and truckPointList are parallel: index i of each forms one
 * pair.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;
using System.Linq;
using System;
using ExtensityMethodLibrary;


public class LevelCreater_H : MonoBehaviour
{
    public LevelMap levelMap;// 拥有全部的关卡信息

    public GameObject finalPoint;
    public ParkArea finalPointParkArea;
    public TransformInfo finalPointInfo;

    public GameObject loaderStartPoint;
    public TransformInfo loaderStartPointInfo;


    /// <summary>
    /// Pairs spawned by CreartLevel; missionlist and missionPointOffList each need at least
    /// missionPointNumber + 1 entries, since one candidate goes to the loader start.
    /// </summary>
    public int missionPointNumber = 2;
    


    
    /// <summary>
    /// Parallel to truckPointList; HideAll and SavePointPosition loop over this list's count and
    /// index both lists with it.
    /// </summary>
    public List<GameObject> missionPointList = new List<GameObject>();
    public List<TransformInfo> missionPointInfo=new List<TransformInfo>();

    
    public List<GameObject> truckPointList=new List<GameObject> ();
    public List<TransformInfo> truckPointInfoList=new List<TransformInfo> ();


    /// <summary>
    /// Throws when truckPointList is empty, for instance before any level has been built.
    /// </summary>
    public GameObject carStartPoint
    {
        get { return truckPointList[0];}
    }
    [ContextMenu("CreatLevel")]
    public void CreartLevel()
    {
        ClearAll();
        // Random.Range with int arguments excludes the upper bound, so the index lies in
        // 0..Count-1.
        finalPoint = levelMap.CreateMissionPoint(levelMap.finallist[UnityEngine.Random.Range(0, levelMap.finallist.Count)], levelMap.finalPointPrefab, this.transform);
        finalPointParkArea = finalPoint.GetComponentInChildren<ParkArea>();

        int randomIndex = 0;


        // Working copies let chosen candidates be removed without changing LevelMap's lists; both
        // copies are always trimmed at the same index, keeping them aligned.
        List<GameObject> tmpMissionList = new List<GameObject>();
        tmpMissionList.AddRange(levelMap.missionlist);

        List<GameObject> tmpMissionPointOffList = new List<GameObject>();
        tmpMissionPointOffList.AddRange(levelMap.missionPointOffList);

 
    
        // Car
        randomIndex = UnityEngine.Random.Range(0, levelMap.missionlist.Count);
        // The loader start takes one mission candidate, and its matching off-point is dropped at
        // the same index so the remaining pairs stay aligned.
        loaderStartPoint = levelMap.CreateMissionPoint(tmpMissionList[randomIndex], levelMap.carStartPointPrefab, this.transform);
        tmpMissionList.RemoveAt(randomIndex);
        tmpMissionPointOffList.RemoveAt(randomIndex);

        // Example: with 5 candidates and missionPointNumber 2, one goes to the loader, two pairs
        // are drawn from the remaining 4, and 2 stay unused; no candidate is used twice.
        for(int i=0;i<missionPointNumber;i++)
        {
            randomIndex = UnityEngine.Random.Range(0, tmpMissionList.Count);
            GameObject tmpMission = levelMap.CreateMissionPoint(tmpMissionList[randomIndex], levelMap.getOnAreaPrefab, this.transform);
            missionPointList.Add(tmpMission);

            // Uses the off-list entry at the same index as the mission point, so each pickup gets
            // its matching drop-off.
            GameObject tmpParkArea = levelMap.CreateMissionPoint(tmpMissionPointOffList[randomIndex], levelMap.getOffAreaPrefab, this.transform);
            truckPointList.Add(tmpParkArea);


            tmpMissionList.RemoveAt(randomIndex);
            tmpMissionPointOffList.RemoveAt(randomIndex);
        }

        RenameLevelChildren();
    }
    [ContextMenu("RenameLevelChildren")]
    public void RenameLevelChildren()
    {
        // Resulting order: final point at 0, loader start at 1, MissionPoint i at 2+2i and
        // TruckPoint i at 3+2i; pair 1, for example, sits at 4 and 5.
        finalPoint.name = "finalPoint";
        finalPoint.transform.SetSiblingIndex(0);

        loaderStartPoint.name = "loaderStartPoint";
        loaderStartPoint.transform.SetSiblingIndex(1);


        int defaultIndex=2;
        for (int i = 0; i < missionPointList.Count;i++ )
        {
            missionPointList[i].name = "MissionPoint"+i;
            missionPointList[i].transform.SetSiblingIndex(i*2+defaultIndex);

            truckPointList[i].name = "TruckPoint"+i;
            truckPointList[i].transform.SetSiblingIndex(i * 2 + 1 + defaultIndex);
            
        }

    }
    /// <summary>
    /// 开始运行前，保存对象
    /// </summary>
    [ContextMenu("SavePointsPosition")]
    public void SavePointPosition()
    {


        // If the reference is lost, the child is looked up by the name RenameLevelChildren gave
        // it.
        if (loaderStartPoint == null)
        {
            Transform loaderStartPointTarget = this.transform.FindChild("loaderStartPoint");
            if (loaderStartPointTarget != null)
            {
                loaderStartPoint = loaderStartPointTarget.gameObject;
            }
        }


        if (loaderStartPoint != null)
        {
            loaderStartPointInfo.position = loaderStartPoint.transform.position;
            loaderStartPointInfo.rotation = loaderStartPoint.transform.rotation.eulerAngles;
        }
        else
        {
            // With no loader start found, the saved info is reset rather than keeping earlier
            // values.
            loaderStartPointInfo.Reset();
        }

        Transform finalPointTarget = null;
        if (finalPoint == null)
        {
            finalPointTarget = this.transform.FindChild("finalPoint");
        }
        else
        {
            finalPointTarget=finalPoint.transform;
        }
        if (finalPointTarget != null)
        {
            finalPoint = finalPointTarget.gameObject;
            finalPointInfo.position = finalPoint.transform.position;
            finalPointInfo.rotation = finalPoint.transform.rotation.eulerAngles;
        }
        else
        {
            finalPointInfo.Reset();
        }


        // Rebuilt from scratch so the saved info matches the current lists one to one.
        missionPointInfo.Clear();
        truckPointInfoList.Clear();
        for (int i = 0; i < missionPointList.Count;i++)
        {
            TransformInfo tmpTransform = new TransformInfo();
            tmpTransform.SaveInfo(missionPointList[i].transform);
            missionPointInfo.Add(tmpTransform);

            TransformInfo tmpTransform2 = new TransformInfo();
            tmpTransform2.SaveInfo(truckPointList[i].transform);
            truckPointInfoList.Add(tmpTransform2);
        }
    }

    [ContextMenu("ClearAllPoints")]
    public void ClearAll()
    {
    
        // Children are gathered in one pass and destroyed in a second, so the destroy calls do not
        // run inside the index-based GetChild walk.
        int childCount = transform.childCount;
        List<Transform> childrenList = new List<Transform>();
        for (int i = 0; i < childCount; i++)
        {
            childrenList.Add(transform.GetChild(i));
        }

        for (int i = 0; i < childCount; i++)
        {
            childrenList[i].gameObject.DestroyObject();
        }

        missionPointList.Clear();
        truckPointList.Clear();
    }

    /// <summary>
    /// Debug时，测试用的SavePointPosition
    /// </summary>
    [ContextMenu("InstantiateLevel")]
    public void InstantiateLevel()
    {

        ClearAll();
        
        // Uses saved Info values instead of random picks; truckPointInfoList needs at least as
        // many entries as missionPointInfo.
        finalPoint = levelMap.CreateMissionPoint(this.finalPointInfo, levelMap.finalPointPrefab, this.transform);
        finalPointParkArea = finalPoint.GetComponentInChildren<ParkArea>();

        loaderStartPoint = levelMap.CreateMissionPoint(this.loaderStartPointInfo, levelMap.carStartPointPrefab, this.transform);

        missionPointList.Clear();
        truckPointList.Clear();
        for (int i = 0; i < missionPointInfo.Count; i++)
        {
            GameObject tmpMission = levelMap.CreateMissionPoint(missionPointInfo[i], levelMap.getOnAreaPrefab, this.transform);
            missionPointList.Add(tmpMission);

            GameObject tmpParkArea = levelMap.CreateMissionPoint(truckPointInfoList[i], levelMap.getOffAreaPrefab, this.transform);
            truckPointList.Add(tmpParkArea);
        }

        RenameLevelChildren();
    }

    /// <summary>
    /// 开启某个任务点
    /// </summary>
    public bool ToggleClearMissionPoint(int index, bool flag)
    {
        // Returns false for an index past the end instead of toggling anything.
        if (index >= missionPointList.Count)
        {
            return false;
        }
        missionPointList[index].SetActive(flag);
        return true;
    }
    public bool ToggleTruckPoint(int index, bool flag)
    {
        if (index >= truckPointList.Count)
        {
            return false;
        }
        truckPointList[index].SetActive(flag);
        return true;
    }
    public void HideAll()
    {
        for (int i = 0; i < missionPointList.Count;i++ )
        {
            missionPointList[i].SetActive(false);
            truckPointList[i].SetActive(false);
        }
    }
    public void ToggleFinalPoint(bool flag)
    {
        Debug.Log("ToggleFinalPoint " + flag);

        // Looks the ParkArea up again when no cached reference is held.
        if (finalPointParkArea == null)
        {
            finalPointParkArea = finalPoint.GetComponentInChildren<ParkArea>();
        }


        finalPoint.SetActive(flag);
        // Clears the timer and center hit count on every toggle; succeed is set to the opposite of
        // flag, so enabling the final point marks it as not yet succeeded.
        finalPointParkArea.time = 0;
        finalPointParkArea.center.hitCount = 0;
        finalPointParkArea.succeed = !flag;

        finalPointParkArea.gameObject.SetActive(flag);

        finalPointParkArea.TogleEffect(flag);
    }

}
