/*
 * Drives the vehicle's side of the loader routines: it moves the car forward or backward through
 * AI control to a computed point, spins the wheels for show, and holds the car still while locked.
 * Init collects the wheel adjusters, car controller and rigidbody from the root object. CarForward
 * and CarBackward hand an unparented target transform to aiControl. On arrival, their finish
 * methods stop the wheels, call back into LoaderJointAnimator to advance its mission queue, and
 * clear carForwardOrBackward. While lockIsKinematicFlag is set, Update zeroes both velocities and
 * either restores or refreshes the stored pose.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoaderAnimator : MonoBehaviour
{
    public RCCCarControllerV2 targetCar;
    public CarParkGameRule gameRule;
    public Rigidbody carRigidbody;
    public bool carForwardOrBackward;//true代表车辆正在执行前进或后退的搬运过程
    public bool lockIsKinematicFlag;//true代表禁止rigidbody刚体效果，用于完成某些动作时保持车正位;（位置强制复原效果）
    public Vector3 oldPosition;
    public Quaternion oldRotation;
    public Transform trashMasterRoot;
    public LoaderJointAnimator loaderJointAnimator;
    public WheelRotationAdjust[] wheelRotationAdjustList;
    public List<Vector3> carClampFrameHeightAdjust = new List<Vector3>();//根据不同载重车辆调整铲子离地高度
    public Transform currentStopStageTransform;//closest point to stop
    public Vector3 targetOpenContainerPosition;//计算前后如何复原姿态位置所需
    public Transform clampFrameTransform;
    public Material fill;
    float alpha;
    public AiPointCondition forwardAndBackwardPointCondition;
    public AiPointCondition tempPosition;
    public Transform targetAiPosition;
    public void Awake()
    {
    }

    public void Init()
    {
        // Init fills the references that Update (while locked) and the movement methods
        // dereference, so it has to run first. LoaderJointAnimator.Start calls it after its own
        // Init.
        wheelRotationAdjustList = transform.root.gameObject.GetComponentsInChildren<WheelRotationAdjust>();
        targetCar = transform.root.GetComponent<RCCCarControllerV2>();
        carRigidbody = targetCar.gameObject.GetComponent<Rigidbody>();
        trashMasterRoot = targetCar.transform;
        AdjustClampFrameLocalPosition(Main.Sington().GetUserCarIndex());
    }

    public void AdjustClampFrameLocalPosition(int index)
    {
    }

    public void Update()
    {
        if (lockIsKinematicFlag)
        {
            carRigidbody.velocity = Vector3.zero;
            carRigidbody.angularVelocity = Vector3.zero;
        }

        // While locked and not moving, the pose is snapped back every frame. While locked and
        // moving, the stored pose follows the car, so the car is held where the move ends rather
        // than where it began.
        if (lockIsKinematicFlag && !carForwardOrBackward)
        {
            ReplaceWithOldTransformInfo();
        }
        else if (lockIsKinematicFlag)
        {
            StoreTransformInfo();
        }
    }
    void ReplaceWithOldTransformInfo()
    {
        trashMasterRoot.position = oldPosition;
        trashMasterRoot.rotation = oldRotation;
    }

    void StoreTransformInfo()
    {
        oldPosition = trashMasterRoot.position;
        oldRotation = trashMasterRoot.rotation;
    }

    //所有车型轮组的模拟旋转
    public void RotationWheel(float distance, float time)
    {        
        targetCar.keepEmitNormalExhaust = true;
        targetCar.controlByOther = true;
        for (int i = 0; i < wheelRotationAdjustList.Length; i++)
        {
            wheelRotationAdjustList[i].AdjustRotation(distance, time);
        }
    }

    public void EndRotationWheel()
    {
        targetCar.keepEmitNormalExhaust = false;
        targetCar.controlByOther = false;
        for (int i = 0; i < wheelRotationAdjustList.Length; i++)
        {
            wheelRotationAdjustList[i].AdjustRotation(0f);
        }
    }

    [ContextMenu("GetWheelRotationAdjustList")]
    public void GetWheelRotationAdjustList()
    {
        wheelRotationAdjustList = transform.root.gameObject.GetComponentsInChildren<WheelRotationAdjust>();
    }

    //往车辆前方向前进
    public void CarForward(System.Action callBack)
    {
        float carMoveOffset = loaderJointAnimator.carMoveOffset;
        float carMoveDuration = loaderJointAnimator.carMoveDuration;
        if (loaderJointAnimator.inLoadState)
        {
            // Example: carMoveOffset 2, carMoveDuration 1 and loaderForwardOffset 1 give a
            // duration of 1 + 1 * 2 / 1 = 3 and an offset of 3.
            carMoveDuration += carMoveDuration * carMoveOffset / loaderJointAnimator.loaderForwardOffset;
            carMoveOffset += loaderJointAnimator.loaderForwardOffset;
        }
        carForwardOrBackward = true;
        // The target sits carMoveOffset ahead of the car and is unparented, so it stays fixed in
        // the world while the car drives toward it.
        targetAiPosition.position = trashMasterRoot.position + trashMasterRoot.forward * carMoveOffset;
        targetAiPosition.parent = null;
        // Arrival runs FinishCarForward, which stops the wheels and advances the loader's mission
        // queue.
        loaderJointAnimator.aiControl.BeginMoveTargetPosition(targetAiPosition, forwardAndBackwardPointCondition, FinishCarForward);
    }

    public void FinishCarForward()
    {
        EndRotationWheel();//车辆停止滚动
        loaderJointAnimator.FinishCarForward();
        carForwardOrBackward = false;
    }

    //往车辆反方向后退
    public void CarBackward(System.Action callBack)
    {
        float carMoveOffset = loaderJointAnimator.carMoveOffset;
        float carMoveDuration = loaderJointAnimator.carMoveDuration;
        if (loaderJointAnimator.inLoadState)
        {
            carMoveDuration += carMoveDuration * carMoveOffset / loaderJointAnimator.loaderBackwardOffset;
            carMoveOffset += loaderJointAnimator.loaderBackwardOffset;
        }

        if (currentStopStageTransform==null)
        {
            currentStopStageTransform = trashMasterRoot;
        }
        // Only horizontal distance counts. A stop stage more than 5 units away, such as one offset
        // by (4, 0, 4) at about 5.66, is replaced by the car's own transform.
        Vector3 tempdis = currentStopStageTransform.position - trashMasterRoot.position;
        tempdis.y = 0;
        Debug.Log("Doistance With StopStaage" + tempdis.magnitude);
        if (tempdis.magnitude > 5f)
        {
            currentStopStageTransform = trashMasterRoot;
        }

        // The target lies carMoveOffset behind the stop stage along its backward axis, at the
        // car's own height so the AI target is level with it.
        targetOpenContainerPosition = currentStopStageTransform.position - currentStopStageTransform.forward * carMoveOffset;
        targetOpenContainerPosition.y = trashMasterRoot.position.y;
        targetAiPosition.position = targetOpenContainerPosition;
        targetAiPosition.parent = null;
        loaderJointAnimator.aiControl.BeginMoveTargetPosition(targetAiPosition, forwardAndBackwardPointCondition, FinishCarBackward);
        carForwardOrBackward = true;
    }

    public void FinishCarBackward()
    {
        EndRotationWheel();
        loaderJointAnimator.FinishCarBackward();
        carForwardOrBackward = false;
    }

    //切换刚体效果
    private void ToggleCarRigidbodyIsKinematic(bool isKinematicFlag)
    {
        if (isKinematicFlag)
        {
            // The pose is stored before the flag is set, so the first locked Update restores the
            // current pose and not an older one.
            StoreTransformInfo();
            lockIsKinematicFlag = true;
            targetCar.canControl = false;//禁止车辆移动
        }
        else
        {
            lockIsKinematicFlag = false;
            targetCar.canControl = true;//可以车辆移动
        }
    }
}
