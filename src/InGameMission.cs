/*
 * Holds the running level's mission counters and the lists of navigation targets. Mission nodes
 * add themselves to these lists and remove themselves from them. GetNearestTarget picks the target
 * in those lists that is closest to a given transform on the ground plane.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
public class InGameMission : MonoBehaviour
{
    public bool star1;
    public bool star2;
    public bool star3;
    public List<string> missionInfos;
    public int allMissionNumber;
    public int nowmMissionNumber;
    public int nowstoneMissionNumber;
    public int allStoneMissionNumber;
    public float nowCarspeed;
    public float openLeftFlashTime;
    public float openRightFlashTime;
    public float doubleFlashKeepTime;
    public float swperKeepTime;
    public float firstCameraKeepTime;
    public float maxSpeedKeepTime;
    public bool isInCanNotHitTrigger = false;
    public int npcHitTimes = 0;
    public int totalHitTimes = 0;
    public float totalRunDistance = 0;
    public float arrowCtrlKeeptime;
    public float wheelCtrlKeepTime;
    public float gravityCtrlKeepTime;
    public int parkFailTimes;
    private GameDataEditor.GDELevelDataData levelData;
    public List<Transform> mainTarget = new List<Transform>();
    public List<Transform> othertarget = new List<Transform>();
    void Start()
    {
    }
    public void InitData(GameDataEditor.GDELevelDataData data)
    {
        this.levelData = data;
    }
    /// <summary>
    /// index is 1-based: FailInfo(1) gives TASK1 followed by missionInfos[0].
    /// </summary>
    public string FailInfo(int index)
    {
        return "TASK" + index + " " + missionInfos[index - 1];
    }

    private Vector3 point1;
    private Vector3 point2;
    public string SucceedInfo(int index)
    {
        return "TASK" + index + " " + missionInfos[index - 1];
    }
    public void OpenStar(int index)
    {
    }
    public void CloseStar(int index)
    {
    }
    public void FreashStars()
    {
    }

    /// <summary>
    /// Both hit counters only grow while isInCanNotHitTrigger is set.
    /// </summary>
    public void AddNpcHit()
    {
        if (isInCanNotHitTrigger)
        {
            npcHitTimes++;
        }
    }

    public void AddHit()
    {
        if (isInCanNotHitTrigger)
        {
            totalHitTimes++;
        }
    }

    /// <summary>
    /// Measures distance with y zeroed, so height differences are ignored; for example, (0,5,0) and
    /// (3,0,4) are 5 apart. point1 and point2 are reused scratch fields.
    /// </summary>
    private float GetTwoTargetDistance(Transform target1,Transform target2)
    {
        point1 = target1.position;
        point2 = target2.position;
        point1.y = 0;
        point2.y = 0;
        return Vector3.Distance(point1, point2);
    }

    /// <summary>
    /// Returns null for an empty list, and returns the single entry of a one-item list without
    /// measuring. Otherwise it scans from the first entry and switches only on a strictly shorter
    /// distance, so ties keep the earlier entry. isother selects othertarget instead of mainTarget.
    /// </summary>
    public Transform GetNearestTarget(Transform self, bool isother)
    {
        Transform tempTarget;
        if (isother == true)
        {
            if (othertarget.Count == 0)
            {
                return null;
            }
            else if (othertarget.Count == 1)
            {
                return othertarget[0];
            }
            tempTarget = othertarget[0];
            for (int i = 1; i < othertarget.Count; i++)
            {
                if (GetTwoTargetDistance(tempTarget,self) > GetTwoTargetDistance(othertarget[i], self))
                {
                    tempTarget = othertarget[i];
                }
            }

        }
        else
        {
            if (mainTarget.Count == 0)
            {
                return null;
            }
            else if (mainTarget.Count == 1)
            {
                return mainTarget[0];
            }
            tempTarget = mainTarget[0];
            for (int i = 1; i < mainTarget.Count; i++)
            {
                if (GetTwoTargetDistance(tempTarget, self) > GetTwoTargetDistance(mainTarget[i], self))
                {
                    tempTarget = mainTarget[i];
                }
            }
        }
        return tempTarget;
    }
}
