/*
 * Rotates a joint root about one axis, checked in the order x, y, z, within actionLimit. Each
 * Update or FixedUpdate steps it by actionSpeed while actionDirection is nonzero, and the action
 * ends when a limit is reached. BeginAction clamps the current angle, resets the finished list and
 * starts every sub joint item with FinishItem as its callback. EndAction reports this item itself,
 * and the caller's callback fires once the finished list holds one more entry than subJointItem.
 * The tool methods convert between the angle and a percentage of the range, or nudge the angle
 * toward the middle.
 */
using System.Collections.Generic;
using UnityEngine;
using JointItems;

public class RotationItem : JointItem
{
    public Transform itemRoot;
	public float actionSpeed;
	public List<JointItemConfigure> subJointItem;
    public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();
	//其他Item
    public JointItem[] connectedItems;

    private void Reset()
    {
        itemRoot = transform;
    }

    void Start()
	{
	}

	void Update()
	{
        // Exactly one of Update and FixedUpdate steps the item, chosen by updateType, and only
        // while actionDirection is nonzero.
        if (updateType == UpdateType.Update && actionDirection!=0)
        {
            StepAction(actionDirection);
		}
	}

	void FixedUpdate()
	{
        if (updateType == UpdateType.Fixed && actionDirection!=0)
		{
            StepActionFixed(actionDirection);
		}
	}

    public void StepActionFixed(float action)
    {
        if (xAxis)
        {
            // Example: actionSpeed 90, direction 1 and a fixed step of 0.02 s move the angle 1.8
            // degrees per physics step.
            actionCurrentValue.x += actionSpeed * action * Time.fixedDeltaTime;
            actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
            // Because the value was just clamped, this one-argument check fires exactly when a
            // limit is reached and pins the value there.
            if (CheckEndActionFlag(ref actionCurrentValue.x))
            {
                EndAction();
            }
        }
        else if (yAxis)
        {
            actionCurrentValue.y += actionSpeed * action * Time.fixedDeltaTime;
            actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
            if (CheckEndActionFlag(ref actionCurrentValue.y))
            {
                EndAction();
            }
        }
        else if (zAxis)
        {
            actionCurrentValue.z += actionSpeed * action * Time.fixedDeltaTime;
            actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
            if (CheckEndActionFlag(ref actionCurrentValue.z))
            {
                EndAction();
            }
        }

        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
        FreshItem();
    }

    public override void FreshItem()
    {
        for (int i = 0; i < connectedItems.Length; i++)
        {
            connectedItems[i].FreshItem();
        }
    }

    /// <summary>
    /// Same as the fixed step but scaled by frame time; RebackMiddlePosition also calls it
    /// directly.
    /// </summary>
    public void StepAction(float action)
	{
		if (xAxis)
		{
            actionCurrentValue.x += actionSpeed * action * Time.deltaTime;
			actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x,actionLimit.x,actionLimit.y);
			if (CheckEndActionFlag(ref actionCurrentValue.x))
			{
                EndAction();	
			}
		}
		else if (yAxis)
		{
            actionCurrentValue.y += actionSpeed * action * Time.deltaTime;
			actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y,actionLimit.x,actionLimit.y);
			if (CheckEndActionFlag(ref actionCurrentValue.y))
			{
                EndAction();
            }
		}
		else if (zAxis)
		{
            actionCurrentValue.z += actionSpeed * action * Time.deltaTime;
			actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z,actionLimit.x,actionLimit.y);
			if (CheckEndActionFlag(ref actionCurrentValue.z))
			{
                EndAction();
            }
        }
        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
        FreshItem();
    }

    public override void Init()
    {
    }

    //开始动作，若动作范围小于实际范围，将自动调整至应有范围内
    public override void BeginAction(float percent, System.Action<GameObject> callBack)
    {
        endActionCallBack = callBack;
        if (xAxis)
        {
            actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
        }
        else if (yAxis)
        {
            actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
        }
        else if (zAxis)
        {
            actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
        }
        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);

        // The finished list is emptied before the sub items start, so reports from an earlier
        // action are not counted.
        subJointItemFinishGameObject.Clear();
        for (int i = 0; i < subJointItem.Count; i++)
        {
            subJointItem[i].BeginAction(FinishItem);
        }
    }
    public override void EndAction()
    {
        actionDirection = 0;
        FinishItem(gameObject);
    }

    public bool CheckEndActionFlag(ref float value)
    {
        if (value <= actionLimit.x)
        {
            value = actionLimit.x;
            return true;
        }
        if (value >= actionLimit.y)
        {
            value = actionLimit.y;
            return true;
        }
        return false;
    }

    public void FinishItem(GameObject item)
    {
        if (endActionCallBack != null)
        {
            subJointItemFinishGameObject.Add(item);
        }
        // The threshold is one report per sub item plus this item's own report from EndAction;
        // with two sub items, the third report fires the callback. Reports are kept only while a
        // callback exists, and entries are not de-duplicated.
        if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
        {
            if (endActionCallBack != null)
            {
                endActionCallBack(gameObject);
            }
        }
    }

    #region Tools_Api
    public void RebackMiddlePosition()
    {
        float middleValue = (actionLimit.y + actionLimit.x) * 0.5f;
        int dir = 0;
        // A dead band of 1 around the middle stops the item from hunting. With limits 0 and 90,
        // the middle is 45: a value of 47 steps down, while 45.5 gives direction 0 and only
        // reapplies the rotation.
        if (GetCurrentValue() > middleValue + 1)
        {
            dir = -1;
        }
        else if (GetCurrentValue() < middleValue - 1)
        {
            dir = 1;
        }
        // One call moves one frame's worth, so a caller has to repeat it each frame to reach the
        // middle.
        StepAction(dir);
    }

    public int GetCurrentValuePercent()
    {
        // Example: limits -30 and 60 with a value of 15 give (15 + 30) / 90 = 0.5, returned as 50.
        return (int)(Mathf.Clamp01((GetCurrentValue() - actionLimit.x) / (actionLimit.y - actionLimit.x)) * 100);
    }

    public void SetPercentValue(int percent)
    {
        // The percentage is clamped to 0..100 first; 25 with limits -30 and 60 gives 90 * 0.25 -
        // 30 = -7.5.
        SetCurrentValue((actionLimit.y - actionLimit.x) * Mathf.Clamp(percent, 0, 100) / 100f + actionLimit.x);
    }

    public void SetCurrentValue(float targetValue)
    {
        // Falls back to z when neither x nor y is set, and does not refresh connected items,
        // unlike the stepping methods.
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
        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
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
        return actionCurrentValue.z;
    }
    #endregion
}
