/*
 * Moves the object along a chain of Curvy splines that are treated as one path. BeginAction joins
 * the splines end to start and measures them, then Update advances a travelled distance each frame
 * and turns it into a position and a facing. Each spline has a flag at the same index in
 * backwardFlagList; a set flag means the spline is travelled from its last control point to its
 * first. Start must run first, because it caches the transform and creates the child used for
 * rotation. AiPointCondition holds the per-target settings that VehiclePositionAiControl reads.
 */
using FluffyUnderware.Curvy;
using System.Collections.Generic;
using System;
using UnityEngine;

public class VehiclePathAI : MonoBehaviour
{
    public LoaderAnimator carTarget;
    public float moveSpeed;
    public float maxMoveSpeed = 4.0f;
    public float moveSpeedAccelerate = 2.0f;
    public float currentMoveLengthOffset;
    public float totalPathLength;
    public float totalCurrentPathLength;
    public float totalTargetLength;
    public float vehicleLength = 4.0f;

    public float vehicleLengthPercentOffset;
    public float moveSpeedPercentOffset;
	
    public float currentPositionPercent;
    public bool inAction;
    public  Action actionCallback;
    public Vector3 targetInversePoint;
    public Vector3 targetPosition;

    public List<CurvySpline> pathSplines = new List<CurvySpline>();
    public List<bool> backwardFlagList = new List<bool>();

    /// <summary>
    /// Child of this object, created in Start. Its forward is set to the path direction so that its
    /// rotation can serve as the Lerp target.
    /// </summary>
    public Transform targetRotationTransform;
    /// <summary>
    /// Index of the spline the object is on, written by GetPositonInPathByDistance; it stays -1
    /// until BeginAction sets it to 0.
    /// </summary>
    public int currentIndex = -1;

    public float maxSteerAngleOffset;
    public float rotationLerpValue;
    public Transform myTransform;
    private string  notice = string.Empty;

	// Use this for initialization
	void Start ()
    {
        myTransform = GetComponent<Transform>();
        targetRotationTransform = new GameObject("TargetRotationTransform").transform;
        targetRotationTransform.parent = myTransform;
        targetRotationTransform.localPosition = Vector3.zero;
	}

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // The Return key starts a run whose completion callback only logs.
            BeginAction(Reverse);
        }
        if (inAction)
        {
            // The 0.01 tolerance ends the run just short of the full length, so float rounding
            // cannot leave it one step from finishing.
            if (totalCurrentPathLength >= totalPathLength - 0.01f)
            {
                EndAction();
            }
            else
            {
                ReFreshPaths();
                // moveSpeed keeps the sign of maxMoveSpeed, which the wheel rotation uses; the
                // distance travelled uses its absolute value below.
                moveSpeed = Mathf.MoveTowards(moveSpeed, maxMoveSpeed, moveSpeedAccelerate * Time.deltaTime);
                if (carTarget != null)
                {
                    carTarget.RotationWheel(moveSpeed, 1);
                }
                else
                {
                    Debug.Log("Car Target is null");
                }
                // The spline helper returns a vector pointing back along travel, so it is negated
                // to face forward.
                targetRotationTransform.forward = 
                    -GetForwardDirectionInPathByDistance(totalCurrentPathLength, 0.2f);
                myTransform.rotation = Quaternion.Lerp (
                    myTransform.rotation,
                    targetRotationTransform.rotation,
                    rotationLerpValue * Time.deltaTime);

                currentMoveLengthOffset = Mathf.Abs(moveSpeed) * Time.deltaTime;
                totalCurrentPathLength += currentMoveLengthOffset;
                myTransform.position = GetPositonInPathByDistance(totalCurrentPathLength, out currentIndex);
                // Makes the sign of maxMoveSpeed match the current spline: negative on a backward
                // spline, positive otherwise. moveSpeed then ramps through zero toward the new
                // sign at moveSpeedAccelerate.
                if(backwardFlagList[currentIndex] && maxMoveSpeed > 0 || !backwardFlagList[currentIndex] && maxMoveSpeed < 0)
                {
                    maxMoveSpeed = -maxMoveSpeed;
                }
            }
        }
    }

    public void Reverse()
    {
        Debug.Log("Reverse " + Time.deltaTime);
    }
    /// <summary>
    /// Needs Start to have run and a backward flag for every spline. The first spline's entry point
    /// (its last control point when backward) is moved onto the object, and RecaculatePath chains
    /// the others from it. Lengths are summed only after the refresh, so they reflect the moved
    /// points. With no splines the run ends at once and the callback still fires.
    /// </summary>
    public void BeginAction(Action callBack)
    {
        actionCallback = callBack;
        if(pathSplines.Count > 0)
        {
            inAction = true;
            currentIndex = 0;
            moveSpeed = 0;
            totalCurrentPathLength = 0;
            ReFreshPaths();
            if(backwardFlagList[0])
            {
                pathSplines[0].LastVisibleControlPoint.Position = myTransform.position;
            }
            else
            {
                pathSplines[0].FirstVisibleControlPoint.Position = myTransform.position;
            }
            RecaculatePath();
            ReFreshPaths();
            RecaculatePathTotalLength();
        }
        else
        {
            EndAction();
        }
    }

    /// <summary>
    /// Invokes the callback and then drops it, so a second EndAction does not call it again.
    /// </summary>
    public void EndAction()
    {
        if (carTarget != null)
        {
            carTarget.EndRotationWheel();
        }
        else
        {
            Debug.Log("Car Target is null");
        }
        inAction = false;
        if(actionCallback != null)
        {
            actionCallback();
            actionCallback = null;
        }
    }

    public bool IsBackwarPath(CurvySpline path)
    {
        if((path.FirstVisibleControlPoint.Position - myTransform.position).magnitude > (path.LastVisibleControlPoint.Position - myTransform.position).magnitude)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a length to a fraction of the spline's Length, clamped to 0..1, and both writes and
    /// returns it. For Length 10, a length of 4 gives 0.4 and a length of 12 gives 1.
    /// </summary>
    public float CaculatePercentOffset(CurvySpline path, float length, out float percent)
    {
        if(length <= 0)
        {
            percent = 0;
        }
        else if(length > path.Length)
        {
            percent = 1;
        }
        else
        {
            percent = length / path.Length;
        }
        return percent;
    }

    /// <summary>
    /// Walks the splines in order, subtracting each full length until the remainder falls inside
    /// one. With lengths 10 and 5 and distance 12, the first spline is skipped, leaving 2; on a
    /// backward second spline the sample is taken at 5 - 2 = 3 from its start. A distance that uses
    /// up every spline falls to the code after the loop, which interpolates the leftover on the
    /// last spline. Needs at least one spline.
    /// </summary>
    public Vector3 GetPositonInPathByDistance(float distance, out int index)
    {
        distance = Mathf.Clamp(distance, 0, totalPathLength);
        for (int a = 0; a < pathSplines.Count; a++)
        {
            if (distance >= pathSplines[a].Length)
            {
                distance -= pathSplines[a].Length;
            }
            else
            {
                index = a;
                if(backwardFlagList[a])
                {
                    return pathSplines[a].InterpolateByDistance(pathSplines[a].Length - distance);
                }
                return pathSplines[a].InterpolateByDistance(distance);
            }
        }
        index = pathSplines.Count - 1;
        distance = Mathf.Clamp(distance, 0, pathSplines[pathSplines.Count - 1].Length);
        return pathSplines[pathSplines.Count - 1].InterpolateByDistance(distance);
    }
    public Vector3 GetForwardDirectionInPathByDistance(float distance, float defaultMaxOffsetLength = 0.2f)
    {
        distance = Mathf.Clamp(distance, 0, totalPathLength);
        for (int a = 0; a < pathSplines.Count; a++)
        {
            if (distance >= pathSplines[a].Length)
            {
                distance -= pathSplines[a].Length;
            }
            else
            {
                return GetForwardDirectionInSplineByDistance(pathSplines[a],backwardFlagList[a], distance, 0.2f);
            }
        }
        distance = Mathf.Clamp(distance, 0, pathSplines[pathSplines.Count-1].Length);
        return pathSplines[pathSplines.Count - 1].InterpolateByDistance(distance);
    }
    /// <summary>
    /// Returns the unit vector from a point offset further along travel back to the point at
    /// distance, for example from 3.2 to 3. On a backward spline both samples are measured from the
    /// end.
    /// </summary>
    public Vector3 GetForwardDirectionInSplineByDistance(CurvySpline path, bool backwardFlag, float distance, float defaultMaxOffsetLength = 0.2f)
    {
        // Offsets at or below 0.02 fall back to 0.2.
        if(defaultMaxOffsetLength <= 0.02f)
        {
            defaultMaxOffsetLength = 0.2f;
        }
        float maxDistance = distance + defaultMaxOffsetLength;
        if (backwardFlag)
        {
            return (path.InterpolateByDistance(path.Length - distance) - path.InterpolateByDistance(path.Length - maxDistance)).normalized;
        }
        return (path.InterpolateByDistance(distance) - path.InterpolateByDistance(maxDistance)).normalized;
    }
    public Vector3 GetPositonInSplineByPercent(CurvySpline path, float percent)
    {
        return path.Interpolate(percent);
    }
    /// <summary>
    /// Turns the length offset into a fraction and returns the unit vector from percent to percent
    /// plus that fraction, capped at 1. For Length 10 and offset 0.1 the fraction is 0.01, and at
    /// percent 0.995 the window shifts back to 0.99..1 so the samples stay apart.
    /// </summary>
    public Vector3 GetForDirectionInSplineByPercent(CurvySpline path, float percent, float defaultStepInterval = 0.01f, float defaultMaxOffsetLength = 0.1f)
    {
        if (defaultMaxOffsetLength <= 0.01f)
        {
            defaultMaxOffsetLength = 0.1f;
        }
        percent = Mathf.Clamp01(percent);
        float maxPercent;
        CaculatePercentOffset(path, defaultMaxOffsetLength, out maxPercent);
        if (defaultStepInterval > maxPercent)
        {
            defaultStepInterval = maxPercent;
        }
        if (defaultStepInterval <= 0.01f)
        {
            defaultStepInterval = 0.01f;
        }
        maxPercent = Mathf.Min(percent + maxPercent, 1f);
        if (percent >= 1 - defaultStepInterval)
        {
            percent = 1 - defaultStepInterval;
            maxPercent = 1f;
        }
        return (GetPositonInSplineByPercent(path, maxPercent) - GetPositonInSplineByPercent(path, percent)).normalized;
    }
    /// <summary>
    /// Moves each next spline's entry control point onto the current spline's exit, choosing first
    /// or last by each spline's flag, so neighbours share a joint. The last spline has no successor
    /// and is left as is.
    /// </summary>
    public void RecaculatePath()
    {
        Transform currentTransform;
        Transform nextTransform;
        for (int a = 0; a < pathSplines.Count; a++)
        {
            if (a < pathSplines.Count - 1)
            {
                if (backwardFlagList[a])
                {
                    currentTransform = pathSplines[a].FirstVisibleControlPoint.transform;
                }
                else
                {
                    currentTransform = pathSplines[a].LastVisibleControlPoint.transform;
                }
                if (backwardFlagList[a + 1])
                {
                    nextTransform = pathSplines[a + 1].LastVisibleControlPoint.transform;
                }
                else
                {
                    nextTransform = pathSplines[a + 1].FirstVisibleControlPoint.transform;
                }
                nextTransform.position = currentTransform.position;
            }
        }
    }
    
    public float RecaculatePathTotalLength()
    {
        float totalLength = 0;
        for (int a = 0; a < pathSplines.Count; a++)
        {
            totalLength += pathSplines[a].Length;
        }
        totalPathLength = totalLength;
        return totalLength;
    }
    /// <summary>
    /// Update calls this every frame while running, so control points that have moved are picked
    /// up.
    /// </summary>
    public void ReFreshPaths()
    {
        for (int a = 0; a < pathSplines.Count; a++)
        {
            pathSplines[a].RefreshImmediately();
        }
    }
}

/// <summary>
/// Per-target driving settings: distances for slowing, braking and stopping, speed limits, motor
/// input, and the angle beyond which reversing is allowed.
/// </summary>
[Serializable]
public class AiPointCondition
{
    public bool backwardEnable = false;
    public bool brakeEnable = true;
    public float backwardMinAngleOffset = 90;
    public float maxMotorInput = 1;
    public float brakeDistacne = 1;
    public float stopMaxSpeed = 1;
    public float actionMinSpeed = 1;
    public float speedDownDistacne = 1;
    public float stopMaxDistance = 1;
    /// <summary>
    /// Lists brakeEnable before backwardEnable and leaves out backwardMinAngleOffset.
    /// </summary>
    public override string ToString()
    {
        string content = string.Empty;
        content += " -> " + brakeEnable;
        content += " -> " + backwardEnable;
        content += " -> " + maxMotorInput;
        content += " -> " + brakeDistacne;
        content += " -> " + stopMaxSpeed;
        content += " -> " + actionMinSpeed;
        content += " -> " + speedDownDistacne;
        content += " -> " + stopMaxDistance;
        return content;
    }
}
