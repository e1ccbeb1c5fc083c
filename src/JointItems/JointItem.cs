/*
 * Models an interaction as one scalar held on one axis of actionCurrentValue and bounded by
 * actionLimit. Each Update or FixedUpdate moves it toward targetValue at actionSpeed until
 * CheckEndActionFlag snaps it to the target or a limit. BeginAction sets a percent target and
 * starts the configured sub items. EndAction stops the item, and FinishItem counts reports from
 * the sub items and the item itself, calling the stored callback once all are in.
 * JointItemSequenceAction chains configured items so each completion starts the next, optionally
 * with a parallel group at the same index, while JointItemTargetPercentControl pushes a shared
 * percent or direction to a list of items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Random = UnityEngine.Random;

namespace JointItems
{
    /// <summary>
    /// 个别线性旋转移动的交互状态（顺序）
    /// </summary>
    [Serializable]
    public class JointItemConfigure
    {
        public JointItem                item;
        /// <summary>
        /// Percent on the 0..100 scale used by GetValueFromPercent, so the default of 1 means one
        /// percent of the range.
        /// </summary>
        public float                    targetPercent = 1;
        /// <summary>
        /// Seconds for the whole range; zero keeps the item's existing actionSpeed.
        /// </summary>
        public float                    targetTime    = 1;

        public void BeginAction(Action<GameObject> callBack)
        {
            if (item != null)
            {
                if (!Mathf.Approximately(targetTime, 0))
                {
                    // Sets the speed so crossing Length takes targetTime seconds, before the move
                    // starts.
                    item.RecaculateActionSpeed(targetTime);
                }
                item.BeginAction(targetPercent, callBack);
            }
        }

        public void Init()
        {
            if (item != null)
            {
                item.Init();
            }
        }
    }

    /// <summary>
    /// 交互基本物
    /// </summary>
    public abstract class JointItem : MonoBehaviour
    {
        /// <summary>
        /// 当前item根节点
        /// </summary>
        public                     Transform             itemRoot;
        /// <summary>
        /// 当前交互方向 0停止，-1为降低数值进度的值，1为增加数值进度的值
        /// </summary>
        public                     int                   actionDirection;
        /// <summary>
        /// 当前交互的数值
        /// </summary>
        public                     Vector3               actionCurrentValue;
        /// <summary>
        /// 变化数值的范围, y 最大值，x 最小值
        /// </summary>
        public                     Vector2               actionLimit;
        /// <summary>
        /// 交互的进度（速度），正反值代表交互的结束最大限制值的距离比例
        /// </summary>
        public                     float                 actionSpeed;
        /// <summary>
        /// 当前交互结束的条件数值，超出这个范围则交互结束
        /// </summary>
        public                     float                 targetValue;
        /// <summary>
        /// Selects which component of actionCurrentValue holds the value. The flags are checked in
        /// the order x, y, z, and z is used whenever neither x nor y is set.
        /// </summary>
        public                     bool                  xAxis;
        public                     bool                  yAxis;
        public                     bool                  zAxis;
        /// <summary>
        /// 刷新状态的方法
        /// </summary>
        public                     UpdateType            updateType;

        /// <summary>
        /// 交互结束之后触发的CallBack
        /// </summary>
        public                     Action<GameObject>    endActionCallBack;
        /// <summary>
        /// 是否自动刷新交互物件状态，优先级最高，使用这个标志决定每帧刷新此交互物件
        /// </summary>
        public                     bool                  autoFreshItem;
        /// <summary>
        /// 子交互物件，用于存储交互之后的子级关联交互物件
        /// </summary>
        public                     List<JointItemConfigure> subJointItem;
        
        /// <summary>
        /// 关联交互物件队列
        /// </summary>
        public                     List<JointItem>       connectedItems = new List<JointItem>();
        /// <summary>
        /// Objects that have reported completion since the last SetTargetValue; the count is
        /// compared against subJointItem.Count + 1.
        /// </summary>
        public                     List<GameObject>      subJointItemFinishGameObject = new List<GameObject>();
        /// <summary>
        /// 触发刷新的交互物件
        /// </summary>
        public                     List<JointItem>       checkFreshRelativeList = new List<JointItem>();
        /// <summary>
        /// 触发刷新的交互物件，具体值
        /// </summary>
        public                     List<float>           checkFreshRelativeValueList = new List<float>();

        public float Length
        {
            // Absolute span of the limits, positive even if actionLimit.x exceeds actionLimit.y.
            get { return Mathf.Abs(actionLimit.y - actionLimit.x); }
        }
        
        #region Base Fuction
        public virtual void Reset()
        {
            itemRoot = this.transform;
            Init();
        }
        
        public virtual void Start()
        {
            Init();
        }

        public virtual void Update()
        {
            // IgnoreTimeScale items step in Update, and StepDelta uses unscaled time for them.
            if (updateType == UpdateType.Update || updateType == UpdateType.IgnoreTimeScale)
            {
                if (actionDirection != 0)
                {
                    StepAction(actionDirection);
                }
            }
        }
        
        public virtual void FixedUpdate()
        {
            if (updateType == UpdateType.Fixed)
            {
                if (actionDirection != 0)
                {
                    StepAction(actionDirection);
                }
            }
        }

        public virtual void Init()
        {
            
        }

        [ContextMenu("FreshItem")]
        public virtual void FreshItem()
        {
            FreshConnectedItem();
        }
        
        public virtual void FreshItem(bool ignorePreState)
        {
            // Refreshes when forced, when autoFreshItem is set, or when a watched item's value has
            // moved.
            if (ignorePreState || autoFreshItem || CheckNeedFreshItem())
            {
                FreshItem();
            }
        }
        
        public virtual bool CheckNeedFreshItem()
        {
            bool changeValueFlag = false;
            for (int i = 0; i < checkFreshRelativeList.Count; i++)
            {
                // Pads missing cache slots with float.MaxValue, so a newly watched item normally
                // counts as changed on its first check.
                if (checkFreshRelativeValueList.Count <= i)
                {
                    checkFreshRelativeValueList.Add(float.MaxValue);
                }
                
                if (checkFreshRelativeValueList[i] != checkFreshRelativeList[i].GetCurrentValue())
                {
                    checkFreshRelativeValueList[i] = checkFreshRelativeList[i].GetCurrentValue();
                    changeValueFlag = true;
                }
            }

            return changeValueFlag;
        }

        public virtual void FreshConnectedItem()
        {
            for (int i = 0; i < connectedItems.Count; i++)
            {
                connectedItems[i].FreshItem();
            }
        }
        
        /// <summary>
        /// 判断交互是否结束
        /// </summary>
        public bool CheckEndActionFlag(ref float value)
        {
            // Two bands are tested, limit.x to targetValue and targetValue to limit.y, so a move
            // ends at the target from either side as well as at the outer limits. Example with
            // limits 0..10 and target 6: stepping up to 6.1 hits the first band's top and snaps to
            // 6; stepping down to 5.9 hits the second band's bottom and snaps to 6.
            if (CheckEndActionFlag(ref value, actionLimit.x, targetValue) || (CheckEndActionFlag(ref value, targetValue, actionLimit.y)))
            {
                return true;
            }
            return false;
        }

        public virtual bool CheckEndActionFlag(ref float value, float LowLimit, float highLimit)
        {
            float min = Mathf.Min(LowLimit, highLimit);
            float max = Mathf.Max(LowLimit, highLimit);
            bool endActionFlag = true;
            // The real signed step, reversed by a negative actionSpeed. An end is only taken in
            // the direction actually travelled, so a value past a bound but moving away from it
            // does not end the action.
            float stepDelta = StepDelta() * actionDirection;
            if (value <= min && stepDelta < 0)
            {
                value = min;
            }else if (value >= max && stepDelta > 0)
            {
                value = max;
            }
            else
            {
                endActionFlag = false;
            }

            return endActionFlag;
        }

        /// <summary>
        /// 交互移动一步
        /// </summary>
        public virtual void StepAction(float action)
        {
            // Items that watch others are positioned by refreshing from them rather than by
            // stepping.
            if (checkFreshRelativeList.Count > 0)
            {
                FreshItem(false);
            }
            else
            {
                float value = GetCurrentValue();
                float updateDeltaTime = StepDelta();
                value += updateDeltaTime * action;
                // The end check may first snap value onto the target or a limit. EndAction, and
                // with it the callback, runs before SetCurrentValue clamps and stores that value.
                if (CheckEndActionFlag(ref value)) EndAction();
                SetCurrentValue(value);
            }
        }
        
        /// <summary>
        /// Per-update distance, signed like actionSpeed; for example, speed 2 at deltaTime 0.016
        /// gives 0.032. Any other updateType yields 0.
        /// </summary>
        public float StepDelta()
        {
            float updateDeltaTime = 0;
            if (updateType == UpdateType.Update)
            {
                updateDeltaTime = actionSpeed * Time.deltaTime;
            }
            else if (updateType == UpdateType.IgnoreTimeScale) 
            {
                updateDeltaTime = actionSpeed * Time.unscaledDeltaTime;
            }
            else if (updateType == UpdateType.Fixed)
            {
                updateDeltaTime = actionSpeed * Time.fixedDeltaTime;
            }
            return updateDeltaTime;
        }
        #endregion

        public void RecaculateActionSpeed(float duration)
        {
            // Example: limits 0..10 and a duration of 4 give 2.5 units per second; the result is
            // never negative.
            actionSpeed = Mathf.Abs(Length / duration);
        }
        
        #region Item Fuction
        public virtual void BeginAction(float percent, Action<GameObject> callBack)
        {
            endActionCallBack = callBack;
            // Re-storing the current value clamps it into the limits and lets overrides such as
            // LineItem push it to connected items before the new target is set.
            SetCurrentValue(GetCurrentValue());
            // Non-immediate, so the item travels toward the percent target instead of jumping.
            SetPercentValue(percent, false);

            for (int i = 0; i < subJointItem.Count; i++)
            {
                subJointItem[i].BeginAction(FinishItem);
            }
        }
        
        
        public virtual void EndAction()
        {
            SetActionDirection(0);
            FinishItem(gameObject);
        }

        public void SetActionDirection(int targetDirection)
        {
            SetActionDirection(targetDirection, targetValue);
        }

        public virtual void SetActionDirection(int targetDirection, float newTargetValue)
        {
            // Repeating the current direction with the same target, or stopping an already stopped
            // item, changes nothing.
            if (targetDirection == actionDirection)
            {
                if (newTargetValue == targetValue || targetDirection == 0)
                {
                    return;
                }
            }

            if (targetDirection != 0)
            {
                float percent = GetPercentValue();
                // Refuses to move further in the increasing sense at 100 percent, or further in
                // the decreasing sense at 0 percent. Direction times the sign of actionSpeed gives
                // the sense of travel, and a zero speed skips both checks.
                if (targetDirection * Math.Sign(actionSpeed) > 0 && percent == 100)
                {
                    targetDirection = 0;
                }
                if (targetDirection * Math.Sign(actionSpeed) < 0 && percent == 0)
                {
                    targetDirection = 0;
                }
            }

            actionDirection = targetDirection;
            // A stop keeps the old targetValue.
            if (actionDirection != 0)
            {
                targetValue = newTargetValue;
            }
        }

        public virtual void FinishItem(GameObject item)
        {
            // Reports are only counted while a callback is registered, so items started with a
            // null callback never fire.
            if (endActionCallBack != null)
                subJointItemFinishGameObject.Add(item);
            if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
            {
                if (endActionCallBack != null)
                    endActionCallBack(gameObject);
            }
        }

        public float GetPercentValue()
        {
            return GetPercentFromValue(GetCurrentValue());
        }
        
        public void SetPercentValue(float percent)
        {
            SetPercentValue(percent, true);
        }

        public void SetPercentValue(float percent, bool immediatelyFlag)
        {
            SetTargetValue(GetValueFromPercent(percent), immediatelyFlag);
        }

        public void SetTargetValue(float value)
        {
            SetTargetValue(value, true);
        }

        public virtual void SetTargetValue(float value, bool immediatelyFlag)
        {
            subJointItemFinishGameObject.Clear();
            targetValue = value;
            int direction = -1;
            // Within one step of the target, the item snaps and ends at once; for example, target
            // 5, current 4.99 and step 0.032 snap because 0.01 < 0.032.
            if (Mathf.Abs(targetValue - GetCurrentValue()) < Mathf.Abs(StepDelta()))
            {
                immediatelyFlag = true;
                direction = 0;
            }
            // An immediate set jumps straight to the target. Unless the snap case above applied,
            // direction stays -1 and EndAction is not called.
            if (immediatelyFlag)
            {
                SetCurrentValue(targetValue);
            }
            else
            {
                // Otherwise travel starts in the sense CompareWithCurrentValue picks, and a zero
                // result ends the action right away.
                direction = CompareWithCurrentValue(targetValue);
                SetActionDirection(direction);
            }
            if (direction == 0)
            {
                EndAction();
            }
        }

        public virtual void SetCurrentValue(float value)
        {
            // Clamps into actionLimit; only actionCurrentValue changes here, not any transform.
            value = Mathf.Clamp(value, actionLimit.x, actionLimit.y);
            if (xAxis)
            {
                actionCurrentValue.x = value;
            }
            else if (yAxis)
            {
                actionCurrentValue.y = value;
            }
            else
            {
                actionCurrentValue.z = value;
            }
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

        public float GetValueFromPercent(float percent)
        {
            // Example: limits 2..6 and percent 25 give 4 × 0.25 + 2 = 3.
            return (Length * (Mathf.Clamp(percent, 0, 100) / 100) + actionLimit.x);
        }
        
        public float GetPercentFromValue(float value)
        {
            // Percent truncated to two decimals; for example, limits 0..3 and value 1 give 0.3333,
            // then 3333, then 33.33.
            return (int)(Mathf.Clamp01((value - actionLimit.x) / (Length)) * 10000) / 100.0f;
        }
        
        /// <summary>
        /// 和当前的进度相比
        /// </summary>
        /// <param name="value">进度值</param>
        /// <returns>0, 相等; 1, 目标比当前的大; -1, 目标比当前的小</returns>
        public int CompareWithCurrentValue(float value)
        {
            int flag = 0;
            float currentValue = GetCurrentValue();
            // Differences up to 0.01 count as equal. The result is flipped for a negative
            // actionSpeed so it can be used directly as a step direction.
            if (Mathf.Abs(currentValue - value) > 0.01)
            {
                if (value > currentValue)
                {
                    flag = 1;
                }
                else
                {
                    flag = -1;
                }
                if (actionSpeed < 0)
                {
                    flag *= -1;
                }
                return flag;
            }
            return flag;
        }

        /// <summary>
        /// True only while moving and not at exactly 0 or 100 percent.
        /// </summary>
        public bool InActionState()
        {
            bool flag = true;
            float percent = GetPercentValue();
            if (actionDirection == 0)
            {
                flag = false;
            }
            if (percent == 100)
            {
                flag = false;
            }
            if (percent == 0)
            {
                flag = false;
            }
            return flag;
        }

        public void LocalScalePositionToNormalScale(ref Vector3 localPosition)
        {
            // Scales each component by itemRoot's own localScale; LineItem applies it to a point
            // from InverseTransformPoint.
            localPosition.x *= itemRoot.localScale.x;
            localPosition.y *= itemRoot.localScale.y;
            localPosition.z *= itemRoot.localScale.z;
        }
        #endregion
    }

    #region 序列交互物

    [Serializable]
    public class JointItemParallelAction
    {
        /// <summary>
        /// 同步对应的顺序Action
        /// </summary>
        public JointItemSequenceAction      sequenceAction;
        /// <summary>
        /// 同时交互的具体物件
        /// </summary>
        public List<JointItemConfigure>     parallelAction = new List<JointItemConfigure>();

        public void BeginAction()
        {
            // Clearing the busy flag first makes BeginSequenceAction restart the linked sequence
            // even if it is mid-run.
            if (sequenceAction != null)
            {
                if (sequenceAction.inSequenceActionState)
                {
                    sequenceAction.inSequenceActionState = false;
                }
                sequenceAction.BeginSequenceAction();
            }


            for (int i = 0; i < parallelAction.Count; i++)
            {
                // Parallel items start with no callback, so their completion is not tracked.
                parallelAction[i].BeginAction(null);
            }
        }
    }
    
    /// <summary>
    /// 可同步的交互物
    /// </summary>
    public class JointItemSequenceAction : MonoBehaviour
    {
        public bool                                 inSequenceActionState;
        private Action                              sequenceActionCallBack;
        public UnityEvent begineEvent = new UnityEvent();
        public UnityEvent finishEvent = new UnityEvent();
        /// <summary>
        /// 顺序交互的物件
        /// </summary>
        public List<JointItemConfigure>             sequenceAction = new List<JointItemConfigure>();
        /// <summary>
        /// 同步交互的物件
        /// </summary>
        public List<JointItemParallelAction>        sequenceActionSynchronization = new List<JointItemParallelAction>();

        public List<GameObject>                     currentActionList = new List<GameObject>();
        
        
        public void Init()
        {
            for (int i = 0; i < sequenceAction.Count; i++)
            {
                if(sequenceAction[i] != null)
                {
                    sequenceAction[i].Init();
                }
            }
        }

        [ContextMenu("BeginSequenceAction")]
        public void BeginSequenceAction()
        {
            BeginSequenceAction(null);
        }
        
        public void BeginSequenceAction(Action callBack)
        {
            // A running sequence ignores new starts until its last step reports.
            if (inSequenceActionState)
            {
                return;
            }
            begineEvent.Invoke();

            currentActionList.Clear();
            inSequenceActionState = true;
            sequenceActionCallBack = callBack;
            // Starts step 0, since currentActionList was just cleared.
            if (sequenceAction.Count > 0)
                ExecuteIndexAction(currentActionList.Count);
        }
        
        /// <summary>
        /// 每次交互结束之后调用的CallBack
        /// </summary>
        public void SequenceActionFinish(GameObject item)
        {
            if (sequenceAction.Count < 1)
            {
                return;
            }
            
            // Each report advances the sequence; the next index equals the number of steps
            // finished, so steps run one after another in list order.
            currentActionList.Add(item);
            // When the count reaches the step count, the finish event and the callback run, and
            // the sequence can be started again.
            if (currentActionList.Count >= sequenceAction.Count)
            {
                DeblogUnityEvent(finishEvent);
                finishEvent.Invoke();
                inSequenceActionState = false;
                if (sequenceActionCallBack != null)
                {
                    sequenceActionCallBack();
                }
            }
            else
            {
                ExecuteIndexAction(currentActionList.Count);
            }
        }

        private void DeblogUnityEvent(UnityEvent targetEvent)
        {
            int count = targetEvent.GetPersistentEventCount();
            for (int i = 0; i < count; i++)
            {
                UnityEngine.Object target = targetEvent.GetPersistentTarget(i);
            }
        }

        private void ExecuteIndexAction(int index)
        {
            if (sequenceAction.Count > index)
            {
                sequenceAction[index].BeginAction(SequenceActionFinish);
            }
            // A parallel group at the same index starts alongside the step; missing or null
            // entries are skipped.
            if (sequenceActionSynchronization.Count > index && sequenceActionSynchronization[index] != null)
            {
                sequenceActionSynchronization[index].BeginAction();
            }
        }

        [ContextMenu("ReverseSequence")]
        public void ReverseSequence()
        {
            for (int i = 0; i < sequenceAction.Count; i++)
            {
                // Pads the synchronization list with nulls up to the step count so reversing keeps
                // each group paired with its step. For example, three steps with one group [g]
                // become [g, null, null], which reverses to [null, null, g], still beside the old
                // first step.
                if (sequenceActionSynchronization.Count <= i)
                {
                    sequenceActionSynchronization.Add(null);
                }
            }
            sequenceAction.Reverse();
            sequenceActionSynchronization.Reverse();
        }
    }
    #endregion
    
    #region 百分比目标控制组件
    /// <summary>
    /// 交互物目标按百分比进度开始交互的控制组件
    /// </summary>
    public class JointItemTargetPercentControl : MonoBehaviour
    {
        /// <summary>
        /// 目标交互物件，自身以及子级的交互物件集合
        /// </summary>
        public          List<JointItem>         itemList = new List<JointItem>();
        /// <summary>
        /// 目标进度
        /// </summary>
        public float                targetPercentValue;
        /// <summary>
        /// 刷出进度（用于监听目标进度值的关系）
        /// </summary>
        public float                currentPercentValue;
        /// <summary>
        /// 是否立即刷新目标进度
        /// </summary>
        public bool                 immediatelyFlag;
        public bool                 reverseSliderValue;
        public bool                 ignoreTargetValue;


        private void Reset()
        {
            GetJointItems();
        }

        [ContextMenu("GetJointItems")]
        public void GetJointItems()
        {
            itemList.Clear();
            // Collects JointItem components from this object and its children.
            itemList.AddRange(gameObject.GetComponentsInChildren<JointItem>());
        }
        
        private void Start()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].Init();
                    // Each item starts snapped to targetPercentValue.
                    itemList[i].SetPercentValue(targetPercentValue, true);
                }
            }
        }
        
        private void Update()
        {
            // Runs once per change: SetTargetPercentValue stores the percent in
            // currentPercentValue, so later frames match until the target moves again.
            if (targetPercentValue != currentPercentValue)
            {
                SetTargetPercentValue(targetPercentValue, immediatelyFlag);
            }
        }

        [ContextMenu("SetTargetPercentValue")]
        public void SetTargetPercentValue()
        {
            // Re-applies the last pushed percent.
            SetTargetPercentValue(currentPercentValue, immediatelyFlag);
        }

        public void SetTargetPercentValue(float percent, bool immediately = false)
        {
            currentPercentValue = percent;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].SetPercentValue(percent, immediately);
                }
            }
        }

        public void SetSpeedByTime(float time)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].RecaculateActionSpeed(time);
                }
            }
        }

        public void OnSliderValueControl(Slider slider)
        {
            targetPercentValue = slider.value;
            if (reverseSliderValue)
                targetPercentValue = slider.maxValue - slider.value;
        }

        public void OnValueControl(float value)
        {
            targetPercentValue = value;
        }
        
        public void SetActionDirection(int direction)
        {
            // The target is placed at the far end of the float range in the chosen direction. A
            // stop passes each item's existing target, so SetActionDirection returns early for
            // items already stopped.
            float directionValue = (direction * float.MaxValue);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    if (direction == 0)
                    {
                        itemList[i].SetActionDirection(direction, itemList[i].targetValue);
                    }
                    else
                    {
                        itemList[i].SetActionDirection(direction, directionValue);
                    }
                }
            }
        }
    }
    #endregion
}
