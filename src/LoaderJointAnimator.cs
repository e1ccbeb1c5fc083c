/*
 * Runs the loader's load and unload routines as a queue of steps. LoadObject and UnloadObject fill
 * missionActionList with steps: driving to a position, shovel joint sequences, car forward and
 * backward moves, and a final end step. They then call NextMission, which hands each step
 * NextMission as its continuation. Car moves continue instead through LoaderAnimator's finish
 * path, which calls FinishCarForward or FinishCarBackward here. inActionState blocks overlapping
 * actions, while the per-pose flags block starting the same shovel pose twice in a row. Ore
 * visibility and the end of each routine are signalled through NotificationCenter posts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JointItems;

public class LoaderJointAnimator : MonoBehaviour
{
    public LoaderAnimator carTarget;

    public VehiclePositionAiControl aiControl;

    public float loaderBackwardOffset = 1.0f;
    public float loaderForwardOffset = 1.0f;
    public float carMoveDuration = 1.0f;
    public float carMoveOffset
    {
        get
        {
            // Indexed by the user car index, so carsMoveOffsetValue needs an entry for every index
            // Main can return.
            return carsMoveOffsetValue[Main.Sington().GetUserCarIndex()];
        }
    }
    public float[] carsMoveOffsetValue;//根据不同车型制定铲车前进倒退距离
    public bool inActionState;//指铲车处于不可叠加的连续动作状态，用于优先级决策

    public bool inLoadState;//装货状态
    /// <summary>
    /// Routine-level callbacks are kept apart from the per-step ones and run last, in EndLoadObject
    /// or EndUnloadObject.
    /// </summary>
    System.Action loadStateCallBack;
    public bool inUnloadState;//卸货状态
    System.Action unloadStateCallBack;

    public Transform targetLoadPosition;
    public System.Action moveToLoadPositionCallBack;
    public Transform targetUnloadPosition;
    public System.Action moveToUnloadPositionCallBack;

    public JointItemSequenceAction upShovelToTopSequence;
    public bool inUpShovelToTopState;
    System.Action upShovelToTopCallBack;
    public JointItemSequenceAction upShovelToUnloadSequence;
    public bool inUpShovelToUnloadState;
    System.Action upShovelToUnloadCallBack;
    public float keepUnloadStateDuration;
    public bool inKeepUnloadState;
    public System.Action keepUnloadStateCallBack;
    public JointItemSequenceAction downShovelToHoldSequence;
    public bool inDownShovelToHoldState;
    System.Action downShovelToHoldCallBack;
    public JointItemSequenceAction upShovelToHoldSequence;
    public bool inUpShovelToHoldState;
    System.Action upShovelToHoldCallBack;
    public JointItemSequenceAction downShovelToBottomSequence;//铲车复原到地面-准备开始搬运的状态
    public bool inDownShovelToBottomState;
    System.Action downShovelToBottomCallBack;
    public GameObject tempOres;//临时矿石加载在铲子的LoadOres中
    public List<GameObject> oreInstances = new List<GameObject>();
    public bool hasShowOres = false;

    /// <summary>
    /// Each step receives the continuation it must call when it completes.
    /// </summary>
    List<Action<Action>> missionActionList = new List<Action<Action>>();

    public GoodTriger goodTriger;
    public Transform shovelAirCollider;

    public bool inCollectingTrashState { get; set; }

    public ArrowTriger arrowTrigger;
    public bool lockPositionFlag;

    public void Awake()
    {
        // These four names match the public methods of the same names on this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "LoadObject");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnloadObject");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowOres");
        NotificationCenter.DefaultCenter.AddObserver(this, "DestroyOreInstances");
    }

    private void Start()
    {
        CheckGoodTrigger();
        // This object's own states are reset before the LoaderAnimator collects its car
        // references.
        Init();
        carTarget.Init();
    }

    private void CheckGoodTrigger()
    {
        if (goodTriger == null)
        {
        }
    }

    // 加载各种状态复位
    public void Init()
    {
        tempOres.gameObject.SetActive(false);

        upShovelToTopSequence.Init();

        upShovelToUnloadSequence.Init();

        downShovelToHoldSequence.Init();

        upShovelToHoldSequence.Init();

        downShovelToBottomSequence.Init();

        inActionState = false;
        // Starting with the hold flag set means UpShovelToHoldAction does nothing until another
        // shovel action has cleared the flags through ToggleAllActionState(false).
        inUpShovelToHoldState = true;
        inUpShovelToUnloadState = false;
        inUpShovelToTopState = false;
        inDownShovelToHoldState = false;
        inDownShovelToBottomState = false;

        if (tempOres != null)
        {
            tempOres.SetActive(false);
        }
    }

    private void Update()
    {
        if(lockPositionFlag)
        {
            // Only the vertical velocity is kept, so the car can still settle under gravity but
            // cannot drift or spin; for example, (2, -1, 3) becomes (0, -1, 0).
            carTarget.targetCar.Rigidbody.velocity = carTarget.targetCar.Rigidbody.velocity.y*Vector3.up;
            carTarget.targetCar.Rigidbody.angularVelocity = Vector3.zero;
        }
    }

    //告知铲车当前动作已经完成
    public void NextMission()
    {
        // Steps are taken from the front, so they run in the order they were added; an empty list
        // ends the chain quietly.
        if (missionActionList.Count > 0)
        {
            Action<Action> action = missionActionList[0];
            missionActionList.RemoveAt(0);
            action(NextMission);
        }
    }

    //前进
    public void CarForward(Action callBack)
    {
        // Completion does not go through callBack: the LoaderAnimator's finish path calls
        // FinishCarForward below, which continues the queue.
        carTarget.CarForward(callBack);
    }
    //结束前进
    public void FinishCarForward()
    {
        // Reached from LoaderAnimator.FinishCarForward after the wheels have been stopped.
        NextMission();
    }

    //后退
    public void CarBackward(Action callBack)
    {
        carTarget.CarBackward(callBack);
    }
    //结束后退
    public void FinishCarBackward()
    {
        NextMission();
    }

    //装配过程
    //装料-进入铲车装料状态
    [ContextMenu("LoadObject")]
    public void LoadObject()
    {
        LoadObject(null);
    }

    public void LoadObject(Action callBack)
    {
        // A second request while a load or any other action is running is dropped without calling
        // callBack.
        if (inActionState || inLoadState)
        {
            return;
        }
        lockPositionFlag = false;//Load过程期间，解锁位置信息

        // The camera switches to the load view for the whole routine and back to none in
        // EndLoadObject.
        CarParkGameRule.single.ToggleActionCameraView(ActionFlags.LoadObject);
        carTarget.targetCar.canControl = false;//禁止车辆移动
        inLoadState = true;
        loadStateCallBack = callBack;
        // Clearing drops any steps left over from an earlier routine before the load steps are
        // queued in order.
        missionActionList.Clear();
        missionActionList.Add(MoveToLoadPositionAction);//进入装货位置
        missionActionList.Add(DownShovelToBottomAction);//放低铲子
        missionActionList.Add(CarForward);//向前走
        missionActionList.Add(UpShovelToHoldAction);//举起铲子
        missionActionList.Add(CarBackward);//后退
        missionActionList.Add(EndLoadObject);//结束
        // EndLoadObject is the last step and does not call its continuation, so the chain stops
        // there.
        NextMission();
    }

    /// <summary>
    /// 结束Loader装载货物的状态
    /// </summary>
    /// <param name="callBack"></param>
    public void EndLoadObject(Action callBack)
    {
        inLoadState = false;//结束装载过程状态
        CarParkGameRule.single.ToggleActionCameraView(ActionFlags.None);
        carTarget.targetCar.canControl = true;//允许车辆操作
        NotificationCenter.DefaultCenter.PostNotification(this, "EndLoaderLoad");//结束装载过程通知
        if (loadStateCallBack != null)
        {
            loadStateCallBack();
        }
    }

    //卸货-进入铲车装卸状态
    [ContextMenu("UnloadObject")]
    public void UnloadObject()
    {
        UnloadObject(null);
    }

    public void UnloadObject(Action callBack)
    {
        if (inActionState || inUnloadState)
        {
            return;
        }
        lockPositionFlag = false;//Unload过程期间，解锁位置信息

        CarParkGameRule.single.ToggleActionCameraView(ActionFlags.UnloadObject);
        carTarget.targetCar.canControl = false;//禁止车辆移动
        inUnloadState = true;
        unloadStateCallBack = callBack;
        missionActionList.Clear();
        missionActionList.Add(MoveToUnloadPositionAction);//进入卸货位置
        missionActionList.Add(UpShovelToTopAction);//举起铲子到顶部
        missionActionList.Add(CarForward);//向前走
        missionActionList.Add(UpShovelToUnloadAction);//铲子高位往前倾，进入卸货状态
        missionActionList.Add(KeepUnloadStateAction);//维持卸货状态
        missionActionList.Add(CarBackward);//后退
        missionActionList.Add(EndUnloadObject);//结束
        // Ores are shown before the first step; ShowOres ignores the repeat if they were already
        // shown during loading.
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowOres");//卸货通知，提前开启铲车上的矿石
        NotificationCenter.DefaultCenter.PostNotification(this, "HideArrow");//隐藏指向
        NextMission();
    }

    /// <summary>
    /// 结束铲车卸载状态
    /// </summary>
    /// <param name="callBack"></param>
    public void EndUnloadObject(Action callBack)
    {
        inUnloadState = false;
        CarParkGameRule.single.ToggleActionCameraView(ActionFlags.None);
        carTarget.targetCar.canControl = true;//允许车辆操作
        NotificationCenter.DefaultCenter.PostNotification(this, "EndLoaderUnload");
        if (unloadStateCallBack != null)
        {
            unloadStateCallBack();
        }
    }

    //向装货地点行进
    [ContextMenu("MoveToLoadPositionAction")]
    public void MoveToLoadPositionAction()
    {
        MoveToLoadPositionAction(null);
    }

    public void MoveToLoadPositionAction(Action callBack)
    {
        // When this returns early, the continuation is never stored or called, so a queued routine
        // does not get past this step.
        if (inActionState || aiControl.inActionState)
        {
            return;
        }
        inActionState = true;//铲车进入动作状态
        moveToLoadPositionCallBack = callBack;
        // aiControl's own pointCondition is used here, while the LoaderAnimator's forward and
        // backward moves pass forwardAndBackwardPointCondition.
        aiControl.BeginMoveTargetPosition(targetLoadPosition, aiControl.pointCondition, EndMoveToLoadPositionAction);
    }
    public void EndMoveToLoadPositionAction()
    {
        inActionState = false;//铲车退出动作状态
        // Control stays off after arrival, so the following shovel and car steps run with the car
        // held.
        aiControl.carTarget.canControl = false;//禁止车辆移动
        if (moveToLoadPositionCallBack != null)
        {
            moveToLoadPositionCallBack();
        }
    }
    //向卸货地点行进
    [ContextMenu("MoveToUnloadPosition")]
    public void MoveToUnloadPositionAction()
    {
        MoveToUnloadPositionAction(null);
    }
    public void MoveToUnloadPositionAction(Action callBack)
    {
        if (inActionState || aiControl.inActionState)
        {
            return;
        }
        inActionState = true;//铲车进入动作状态
        moveToUnloadPositionCallBack = callBack;
        aiControl.BeginMoveTargetPosition(targetUnloadPosition, aiControl.pointCondition, EndMoveToUnloadPositionAction);
    }
    public void EndMoveToUnloadPositionAction()
    {
        inActionState = false;
        aiControl.carTarget.canControl = false;//禁止车辆移动
        if (moveToUnloadPositionCallBack != null)
        {
            moveToUnloadPositionCallBack();
        }
    }

    //铲子举到顶部
    [ContextMenu("UpShovelToTopAction")]
    public void UpShovelToTopAction()
    {
        UpShovelToTopAction(null);
    }
    public void UpShovelToTopAction(Action callBack)
    {
        if (inActionState || inUpShovelToTopState)
        {
            return;
        }

        // Clearing every pose flag and then setting only this one lets any other pose start next
        // while refusing a repeat of this one.
        ToggleAllActionState(false);
        inActionState = true;
        inUpShovelToTopState = true;
        upShovelToTopCallBack = callBack;
        // The sequence calls EndUpShovelToTopAction when it completes, which passes control to the
        // stored callback.
        upShovelToTopSequence.BeginSequenceAction(EndUpShovelToTopAction);
    }
    public void EndUpShovelToTopAction()
    {
        // Only inActionState is cleared; the pose flag stays set until another pose action clears
        // it.
        inActionState = false;
        if (upShovelToTopCallBack != null)
        {
            upShovelToTopCallBack();
        }
    }

    [ContextMenu("UpShovelToUnload")]
    public void UpShovelToUnloadAction()
    {
        UpShovelToUnloadAction(null);
    }
    public void UpShovelToUnloadAction(Action callBack)
    {
        if (inActionState || inUpShovelToUnloadState)
        {
            return;
        }
        ToggleAllActionState(false);
        inActionState = true;
        inUpShovelToUnloadState = true;
        upShovelToUnloadCallBack = callBack;
        upShovelToUnloadSequence.BeginSequenceAction(EndUpShovelToUnloadAction);

        // UnloadOres is posted 0.5 s before the first step's targetTime; for a targetTime of 2, it
        // fires at 1.5 s.
        DOVirtual.DelayedCall(upShovelToUnloadSequence.sequenceAction[0].targetTime-0.5f, delegate ()    //0.5s设定为铲车卸料延迟时间
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "UnloadOres");
        });
    }
    public void EndUpShovelToUnloadAction()
    {
        inActionState = false;
        shovelAirCollider.gameObject.SetActive(false);//过程稳定后关闭卸载碰撞器
        if (upShovelToUnloadCallBack != null)
        {
            upShovelToUnloadCallBack();
        }
    }

    [ContextMenu("KeepUnloadStateAction")]
    public void KeepUnloadStateAction()
    {
        KeepUnloadStateAction(null);
    }
    public void KeepUnloadStateAction(Action callBack)
    {
        if(inActionState||inKeepUnloadState)
        {
            return;
        }
        Debug.Log("KeepUnloadStateAction : " + Time.time);
        ToggleAllActionState(false);
        inActionState = true;
        inKeepUnloadState = true;
        keepUnloadStateCallBack = callBack;
        // After keepUnloadStateDuration seconds, EndKeepUnloadStateAction clears both its flags
        // and calls the stored callback, which in the unload routine starts CarBackward.
        DOVirtual.DelayedCall(keepUnloadStateDuration, delegate () {
            EndKeepUnloadStateAction();
        });
    }

    public void DestroyOreInstances(NotificationCenter.Notification note)
    {
        // Resetting hasShowOres lets the next ShowOres notification display the ores again;
        // oreInstances is left untouched.
        hasShowOres = false;
        if (tempOres != null)
        {
            tempOres.SetActive(false);
        }
    }

    public void EndKeepUnloadStateAction()
    {
        Debug.Log("EndKeepUnloadStateAction : " + Time.time);
        inActionState = false;
        inKeepUnloadState = false;
        if (keepUnloadStateCallBack != null)
        {
            keepUnloadStateCallBack();
        }
    }

    //铲车向下收回动作
    [ContextMenu("DownShovelToHoldAction")]
    public void DownShovelToHoldAction()
    {
        DownShovelToHoldAction(null);
    }
    public void DownShovelToHoldAction(Action callBack)
    {
        if (inActionState || inDownShovelToHoldState)
        {
            return;
        }
        ToggleAllActionState(false);
        inActionState = true;
        inDownShovelToHoldState = true;
        downShovelToHoldCallBack = callBack;
        downShovelToHoldSequence.BeginSequenceAction(EndDownShovelToHoldAction);
    }
    public void EndDownShovelToHoldAction()
    {
        inActionState = false;
        if (downShovelToHoldCallBack != null)
        {
            downShovelToHoldCallBack();
        }
    }

    //铲车向上收回动作(装载模式)
    [ContextMenu("UpShovelToHoldAction")]
    public void UpShovelToHoldAction()
    {
        UpShovelToHoldAction(null);
    }

    public void UpShovelToHoldAction(Action callBack)
    {
        if (inActionState || inUpShovelToHoldState)
        {
            return;
        }

        ToggleAllActionState(false);
        inActionState = true;
        inUpShovelToHoldState = true;
        upShovelToHoldCallBack = callBack;
        upShovelToHoldSequence.BeginSequenceAction(EndUpShovelToHoldAction);
        // In the load routine, the ores appear as the shovel starts rising with its load.
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowOres");
    }

    public void ShowOres(NotificationCenter.Notification note)
    {
        // Guards against ShowOres being posted by both UnloadObject and UpShovelToHoldAction.
        if (hasShowOres) { return; }

        hasShowOres = true;
        Debug.Log("Show Ores "+Time.time);
        if (tempOres != null)
        {
            tempOres.SetActive(true);
        }
    }

    public void EndUpShovelToHoldAction()
    {
        inActionState = false;
        if (upShovelToHoldCallBack != null)
        {
            upShovelToHoldCallBack();
        }
    }

    //铲车移动到底部动作
    [ContextMenu("DownShovelToBottomAction")]
    public void DownShovelToBottomAction()
    {
        DownShovelToBottomAction(null);
    }
    public void DownShovelToBottomAction(Action callBack)
    {
        if (inActionState || inDownShovelToBottomState)
        {
            return;
        }
        ToggleAllActionState(false);
        inActionState = true;
        inDownShovelToBottomState = true;
        downShovelToBottomCallBack = callBack;
        downShovelToBottomSequence.BeginSequenceAction(EndDownShovelToBottomAction);
    }
    public void EndDownShovelToBottomAction()
    {
        inActionState = false;
        if (downShovelToBottomCallBack != null)
        {
            downShovelToBottomCallBack();
        }
    }

    /// <summary>
    /// Covers the six pose flags only; inActionState and the load and unload flags are left as they
    /// are.
    /// </summary>
    public void ToggleAllActionState(bool targetFlag)
    {
        inDownShovelToBottomState = targetFlag;
        inDownShovelToHoldState = targetFlag;
        inUpShovelToHoldState = targetFlag;
        inUpShovelToTopState = targetFlag;
        inUpShovelToUnloadState = targetFlag;
        inKeepUnloadState = targetFlag;
    }

    Transform _transform;
    public Transform MyTransform
    {
        get
        {
            // Caches the component's transform on first use.
            if (_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }
}
