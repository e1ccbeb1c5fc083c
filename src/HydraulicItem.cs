/*
 * Drives a hydraulic part in one of two modes, chosen by whether itemSupportRotationTarget has
 * entries. With entries, each Update or FixedUpdate (matching updateType) polls those rotation
 * items. When any reported value has changed, it re-aims the root and target transforms at each
 * other and then refreshes connectedItems. Planle re-aims by setting an axis directly; Word3D
 * turns a local Euler angle one damped step at a time. Without entries, it moves itemSupportRoot's
 * local position along one axis at actionSpeed in actionDirection, clamps it to actionLimit, and
 * on reaching a limit stops and reports through FinishItem. FinishItem fires the stored callback
 * once the reports reach the number of sub items plus one.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using JointItems;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class HydraulicItem : JointItem
{
    public Transform                        itemSupportRoot;
    public Transform                        itemSupportTarget;
    /// <summary>
    /// Caps small Word3D corrections: GetAngleOffset clamps offsets at or below useLerpAngleOffset
    /// to plus or minus ten times this value before scaling them by frame time.
    /// </summary>
    public float                            word3dRotationMaxAngleDeltaOffset = 2.5f;
    public Vector3                          targetNormal;
    /// <summary>
    /// Offsets larger than this, in degrees, are shrunk with a Lerp toward zero instead of being
    /// clamped.
    /// </summary>
    public float                            useLerpAngleOffset = 5f;
    /// <summary>
    /// Lerp factor per second; it is multiplied by Time.deltaTime and then clamped to 1 by
    /// Mathf.Lerp.
    /// </summary>
    public float                            useLerpAngleOffsetLerpSpeed = 40f;
    public HydraulicType                    hydraulicType;
    public float                            angleOffset;
    public float                            angleSignOffset;
    public RotationItem[]                   itemSupportRotationTarget;
    /// <summary>
    /// Last value read from each entry of itemSupportRotationTarget, index for index; it must be at
    /// least as long as that array or FreshItem throws.
    /// </summary>
    public float[]                          itemSupportRotationTargetCurrentValue;
    public float                            actionSpeed;
    public bool                             rotationAdjust;
    public float                            rotationAdjustValue;
    /// <summary>
    /// These fields and actionSpeed share names with JointItem members but are declared anew here,
    /// so code in JointItem reads its own copies and not these.
    /// </summary>
    public List<JointItemConfigure>         subJointItem;   
    public List<GameObject>                 subJointItemFinishGameObject = new List<GameObject>();
    public JointItem[]                      connectedItems;
    

    #region Base Fuction
    private void Reset()
    {
        // Example: an object named ArmRoot looks for a sibling named ArmTarget; Find leaves the
        // field null when no sibling matches.
        itemSupportRoot = this.transform;
        if (transform.parent != null)
        {
            itemSupportTarget = this.transform.parent.Find(name.Replace("Root", "Target"));
        }
    }

    void Start()
    {
        // Word3D accumulates angles into actionCurrentValue, so it must start from the current
        // local rotation rather than from a position.
        if (itemSupportRotationTarget.Length > 0 && hydraulicType == HydraulicType.Word3D)
        {
            actionCurrentValue = transform.localRotation.eulerAngles;
        }
    }
    
    void Update()
    {
        if (updateType == UpdateType.Update)
        {
            // Rotation-driven items follow their rotation targets; the others step linearly in
            // actionDirection.
            if (itemSupportRotationTarget.Length > 0)
            {
                FreshItem();
            }
            else
            {
                StepAction(actionDirection);
            }
        }
    }
    
    void FixedUpdate()
    {
        if (updateType == UpdateType.Fixed)
        {
            if (itemSupportRotationTarget.Length > 0)
            {
                FreshItem();
            }
            else
            {
                StepActionFixed(actionDirection);
            }
        }
    }

    [ContextMenu("FreshItem")]
    public override void FreshItem()
    {
        if (itemSupportRotationTarget.Length < 1)
        {
            return;
        }

        // Re-aims only when at least one watched rotation value changed since the last call, so
        // idle frames cost one poll per target.
        if (FreshItemSupportRotationCurrentValue())
        {
            if (hydraulicType == HydraulicType.Planle)
            {
                TowardPlane();
            }
            else if (hydraulicType == HydraulicType.Word3D)
            {
                TowardWord3D();
            }
            
            // Connected items are refreshed after this one moves, so they see the new pose.
            for (int i = 0; i < connectedItems.Length; i++)
            {
                connectedItems[i].FreshItem();
            }
        }
    }
    
    public bool FreshItemSupportRotationCurrentValue()
    {
        bool changeValueFlag = false;
        for (int i = 0; i < itemSupportRotationTarget.Length; i++)
        {
            // Exact float comparison, so any change, however small, counts.
            if (itemSupportRotationTargetCurrentValue[i] != itemSupportRotationTarget[i].GetCurrentValue())
            {
                itemSupportRotationTargetCurrentValue[i] = itemSupportRotationTarget[i].GetCurrentValue();
                changeValueFlag = true;
            }
        }

        return changeValueFlag;
    }

    [ContextMenu("TowardPlane")]
    public void TowardPlane()
    {
        // Points from root toward target; an actionDirection of -1 flips the vector and 0 yields a
        // zero vector.
        targetNormal = ((itemSupportTarget.position - itemSupportRoot.position) * actionDirection).normalized;
        // Only the first set axis flag is used, in the order x, y, z. The target's chosen axis is
        // aimed along the line and the root copies it, so both transforms face the same way.
        if (xAxis)
        {
            itemSupportTarget.right = targetNormal;
            itemSupportRoot.right = itemSupportTarget.right;
            // Adds a fixed roll of rotationAdjustValue degrees about the aimed axis to both
            // transforms. It runs after aiming, so the aim itself is unchanged.
            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
            }
        }
        else if (yAxis)
        {
            itemSupportTarget.up = targetNormal;
            itemSupportRoot.up = itemSupportTarget.up;
            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
            }
        }
        else if (zAxis)
        {
            itemSupportTarget.forward = targetNormal;
            itemSupportRoot.forward = itemSupportTarget.forward;
            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
            }
        }
    }

    [ContextMenu("TowardWord3D")]
    public void TowardWord3D()
    {
        if (xAxis)
        {
            // Unlike TowardPlane, the line runs from target to root. angleOffset is the unsigned
            // angle between the root's right axis and the line, and the angle to the up axis
            // supplies the sign.
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            if (angleSignOffset < 90)
            { 
                angleOffset *= -1;
            }
            // The raw angle is damped to a small per-frame step before it is added to the
            // accumulated Euler z angle.
            angleOffset = GetAngleOffset();
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            // The target takes the root's world rotation so the pair stays aligned.
            itemSupportTarget.rotation = itemSupportRoot.rotation;
            
            // A second pass is measured from the pose just set, giving two damped correction steps
            // per call.
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            if (angleSignOffset < 90)
            {
                angleOffset *= -1;
            }
            angleOffset = GetAngleOffset();
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
        else if (yAxis)
        {
            // Same two-pass scheme as the x branch, measured against the root's up axis with the
            // sign taken from its right axis; the step also turns Euler z.
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = GetAngleOffset();
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
            
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = GetAngleOffset();
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
        else if (zAxis)
        {
            // For the z axis, the correction turns Euler x, measured against forward with the sign
            // taken from up.
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.forward, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = GetAngleOffset();
            actionCurrentValue.x += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
            
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.forward, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = GetAngleOffset();
            actionCurrentValue.x += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
    }

    public void StepActionFixed(int action)
    {
        // Distance per fixed step is actionSpeed times action times fixedDeltaTime; for example,
        // 0.5 × 1 × 0.02 moves 0.01 units.
        if (action != 0)
        {
            if (xAxis)
            {
                actionCurrentValue.x += actionSpeed * action * Time.fixedDeltaTime;
                // Clamping lands the value exactly on a bound, which the inclusive test in
                // CheckEndActionFlag treats as the end.
                actionCurrentValue.x =
                    Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.x)) EndAction();
            }
            else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.y =
                    Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y)) EndAction();
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.z =
                    Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z)) EndAction();
            }
            // The whole vector is written, so the other two components keep whatever Init loaded.
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }

    /// <summary>
    /// Same as StepActionFixed, but scaled by Time.deltaTime for per-frame updates.
    /// </summary>
    public void StepAction(int action)
    {
        if (action != 0)
        {
            if (xAxis)
            {
                actionCurrentValue.x += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.x =
                    Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.x)) EndAction();
            }
            else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.y =
                    Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y)) EndAction();
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.z =
                    Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z)) EndAction();
            }
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }

    #endregion

    public override void Init()
    {
        // Linear mode keeps the local position; Word3D rotation mode switches to local Euler
        // angles, the value TowardWord3D accumulates into.
        actionCurrentValue = itemSupportRoot.localPosition;
        if (itemSupportRotationTarget.Length > 0)
        {
            if (hydraulicType == HydraulicType.Word3D)
            {
                actionCurrentValue = itemSupportRoot.localRotation.eulerAngles;
            }
            // Aims only if a watched value differs from its cached entry.
            FreshItem();
        }
        else
        {
        }
    }
    
    public override void BeginAction(float percent, Action<GameObject> callBack = null)
    {
        endActionCallBack = callBack;
        if (itemSupportRotationTarget.Length < 1)
        {
            // In linear mode the completion list is reset and every sub item starts with
            // FinishItem as its callback, so each one reports back when done.
            subJointItemFinishGameObject.Clear();
            for (int i = 0; i < subJointItem.Count; i++)
            {
                subJointItem[i].BeginAction(FinishItem);
            }
        }
    }

    public override void EndAction()
    {
        if (itemSupportRotationTarget.Length < 1)
        {
            // Rotation-driven items never end here; a linear item stops and counts itself as one
            // of the finishers.
            actionDirection = 0;
            FinishItem(gameObject);
        }
    }

    public bool CheckEndActionFlag(float value)
    {
        if (value <= actionLimit.x || value >= actionLimit.y)
        {
            return true;
        }

        return false;
    }

    public void FinishItem(GameObject item)
    {
        subJointItemFinishGameObject.Add(item);
        // Fires when all sub items plus this item have reported; for example, with two sub items
        // the callback fires on the third report.
        if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
        {
            if (endActionCallBack != null)
                endActionCallBack(gameObject);
        }
    }

    public int GetCurrentValuePercent()
    {
        // Position within the limits as a truncated whole percent; for example, limits 0 to 2 and
        // a value of 0.5 give 25.
        return (int) (Mathf.Clamp01((GetCurrentValue() - actionLimit.x) / (actionLimit.y - actionLimit.x)) * 100);
    }
    
    public void SetPercentValue(int percent)
    {
        if (itemSupportRotationTarget.Length > 0)
        {
            return;
        }

        // Percent is clamped to 0..100 first; for example, limits 1 to 3 and percent 50 give 2 ×
        // 50 / 100 + 1 = 2.
        SetCurrentValue((actionLimit.y - actionLimit.x) * Mathf.Clamp(percent, 0, 100) / 100 + actionLimit.x);
    }

    public void SetCurrentValue(float targetValue)
    {
        if (itemSupportRotationTarget.Length > 0)
        {
            return;
        }

        // Unlike JointItem.SetCurrentValue, this does not clamp, and it moves the transform at
        // once.
        if (xAxis)
        {
            actionCurrentValue.x = targetValue;
        }
        else if (yAxis)
        {
            actionCurrentValue.y = targetValue;
        }
        else
        {
            actionCurrentValue.z = targetValue;
        }

        itemSupportRoot.localPosition = actionCurrentValue;
    }

    public float GetCurrentValue()
    {
        if (xAxis)
        {
            return actionCurrentValue.x;
        }
        else if (yAxis)
        {
            return actionCurrentValue.y;
        }
        else
        {
            return actionCurrentValue.z;
        }
    }

    public float GetAngleOffset()
    {
        // Example with dt 0.02 and the defaults: 30 degrees exceeds 5, so Lerp(0, 30, 0.8) gives
        // 24, and 24 × 0.01 turns 0.24 degrees this frame. An offset of 3 degrees stays within the
        // ±25 clamp and becomes 0.03.
        if (Mathf.Abs(angleOffset) > useLerpAngleOffset)
        {
            angleOffset = Mathf.Lerp(0, angleOffset, useLerpAngleOffsetLerpSpeed * Time.deltaTime);
        }
        else
        {
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset * 10, word3dRotationMaxAngleDeltaOffset * 10);
        }
        angleOffset *= Time.deltaTime / 2;
        return angleOffset;
    }
}
