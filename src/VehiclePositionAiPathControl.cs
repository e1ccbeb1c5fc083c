/*
 * Drives a car through a list of points in order. Each point goes to VehiclePositionAiControl with
 * NextAiPathPoint as the finish callback, so every arrival starts the next leg. Middle points use
 * middlePointCondition and the last uses finalPointCondition; after the last arrival the path
 * callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehiclePositionAiPathControl : MonoBehaviour
{
    public int currentPointIndex = -1;
    public int lastPointIndex = -1;
    public List<Transform> pathPoint;
    public VehiclePositionAiControl aiControl;
    public System.Action aiPathActionCallBack;
    public AiPointCondition middlePointCondition;
    public AiPointCondition finalPointCondition;
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}

    [ContextMenu("BeginAiPathControl")]
    public void BeginAiPathControl()
    {
        BeginAiPathControl(null);
    }
    public void BeginAiPathControl(System.Action callBack)
    {
        if (aiControl.inActionState)
        {
            return;
        }
        aiPathActionCallBack = callBack;
        // Clearing the target makes IndexOf return -1, so the walk starts at index 0.
        aiControl.targetPosition = null;
        NextAiPathPoint();
    }
    [ContextMenu("NextAiPathPoint")]
    public void NextAiPathPoint()
    {
        // The next point follows the one just reached. A target not in the list restarts the walk
        // at 0, and a repeated Transform resumes after its first occurrence; an empty list ends at
        // once.
        lastPointIndex = pathPoint.IndexOf(aiControl.targetPosition);
        currentPointIndex = lastPointIndex + 1;
        Debug.Log("NextAiPathPoint: " + currentPointIndex);
        if (currentPointIndex >= pathPoint.Count)
        {
            EndAiPathControl();
        }
        else
        {
            if (currentPointIndex == pathPoint.Count - 1)
            {
                aiControl.BeginMoveTargetPosition(pathPoint[currentPointIndex], finalPointCondition, NextAiPathPoint);
            }
            else
            {
                aiControl.BeginMoveTargetPosition(pathPoint[currentPointIndex], middlePointCondition, NextAiPathPoint);
            }
        }
    }

    public void EndAiPathControl()
    {
        Debug.Log("EndAiPathControl");
        if(aiPathActionCallBack != null)
        {
            aiPathActionCallBack();
        }
    }
}
