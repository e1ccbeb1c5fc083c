/*
 * Drives an RCCCarControllerV2 to a target Transform by writing its steering, motor and brake
 * inputs each frame, then hands control back once the car is close and slow.
 * BeginMoveTargetPosition takes over the car and enables the component. Update computes the
 * target's bearing in the car's local space, chooses forward or reverse, and applies the
 * thresholds of the current AiPointCondition. EndMoveAction restores the car and runs the finish
 * callback. Init disables the component, so Update does nothing until a move starts.
 */
using System;
using UnityEngine;

public class VehiclePositionAiControl : MonoBehaviour
{
    public WheelCollider[] steeringAngleWheels;
    public RCCCarControllerV2 carTarget;
    public Transform anchorPosition;
    public bool ignoreHeighDistance = true;
    public AiPointCondition pointCondition;
    public float steerInputMoveSpeed = 0.5f;
    public float carSteerInput;
    public float carMotoInput;
    public float carCurrentSpeed;

    public bool brakeState;
    public float carMinTurnDiameter;
    public float carWheelbase;
    public float radiuSteerAngle;
    public float radiuSteerAngleSin;

    public Action moveActionFinishCallBack;
    public float currentDistance;
    public float preDistance;
    public Transform targetPosition;
    public Vector3 currentDistanceVector;
    public Vector3 currentDistanceInverseVector;
    public float currentInitCaculateSteerAngle;
    public float currentCaculateSteerAngle;

    public float currentWantedSteerAngle;
    public float currentSteerInput;

    public bool inTestMode;
    public Transform testPosition;
    public bool inActionState;
    public void Init()
    {
        enabled = false;
    }

    // Use this for initialization
    void Start()
    {
	    
	}
	
	// Update is called once per frame
	void Update()
    {
        // Mirrors the car's state into public fields for inspection; nothing below reads them
        // back.
        carSteerInput = carTarget.steerInput;
        carMotoInput = carTarget.motorInput;
        carCurrentSpeed = carTarget.Rigidbody.velocity.magnitude;
        brakeState = carTarget.brakeInput;
        carMinTurnDiameter = carTarget.minTurnRadiu * 2;
        radiuSteerAngle = carTarget.steerAngle;
        radiuSteerAngleSin = Mathf.Sin(carTarget.steerAngle * Mathf.Deg2Rad);
        carWheelbase = carTarget.wheelbase;
        if (inTestMode)
        {
            if (!inActionState)
            {
                BeginMoveTargetPosition(testPosition, pointCondition, null);  
            }
            else
            {
                targetPosition = testPosition;
            }
        }
        if (targetPosition == null)
        {
            return;
        }
        currentDistanceVector = (targetPosition.position - anchorPosition.position);
        Debug.DrawLine(targetPosition.position, anchorPosition.position);
        if (ignoreHeighDistance)
        {
            currentDistanceVector.y = 0;
        }
        currentDistance = (currentDistanceVector).magnitude;
        currentDistanceInverseVector = carTarget.transform.InverseTransformPoint(targetPosition.position);
        // Bearing of the target in degrees: 0 is straight ahead, positive is to the right, and
        // ±180 is behind.
        currentInitCaculateSteerAngle = Mathf.Atan2(currentDistanceInverseVector.x, currentDistanceInverseVector.z) * Mathf.Rad2Deg;
        currentCaculateSteerAngle = currentInitCaculateSteerAngle;
        // When the target lies beyond backwardMinAngleOffset, reversing is enabled and the car is
        // outside stopMaxDistance, the angle is mirrored so the car steers while backing up. With
        // an offset of 90, a bearing of 150 becomes 30 and -150 becomes -30.
        if ((currentCaculateSteerAngle > pointCondition.backwardMinAngleOffset || currentCaculateSteerAngle < -pointCondition.backwardMinAngleOffset) && pointCondition.backwardEnable && currentDistance > pointCondition.stopMaxDistance)
        {
            if (currentCaculateSteerAngle > pointCondition.backwardMinAngleOffset)
            {
                currentCaculateSteerAngle = 180f-currentCaculateSteerAngle;
            }
            else if (currentCaculateSteerAngle < -pointCondition.backwardMinAngleOffset)
            {
                currentCaculateSteerAngle = -180f-currentCaculateSteerAngle;
            }
            carTarget.motorInput = -pointCondition.maxMotorInput;
        }
        else
        {
            carTarget.motorInput = pointCondition.maxMotorInput;
        }
        // Clamped to the car's maximum steer angle and scaled to -1..1; with steerAngle 30, a
        // wanted 45 gives an input of 1.
        currentWantedSteerAngle = Mathf.Clamp(currentCaculateSteerAngle, -carTarget.steerAngle, carTarget.steerAngle);
        currentSteerInput = currentWantedSteerAngle / carTarget.steerAngle;
        if (currentDistance < pointCondition.speedDownDistacne)
        {
            SetCarTargetSteering(0f, steerInputMoveSpeed * Time.deltaTime);
            if (currentDistance <= pointCondition.brakeDistacne)
            {
                if (pointCondition.brakeEnable && carTarget.Rigidbody.velocity.magnitude > pointCondition.actionMinSpeed)
                {
                    carTarget.brakeInput = true;
                }
                else
                {
                    carTarget.brakeInput = false;
                }
            }
            // Cuts the motor while the car already moves toward the target faster than
            // actionMinSpeed, so it coasts in.
            if (carTarget.forwardSpeed > pointCondition.actionMinSpeed && currentDistanceInverseVector.z > 0 || carTarget.forwardSpeed < -pointCondition.actionMinSpeed && currentDistanceInverseVector.z < 0)
            {
                carTarget.motorInput = 0;
            }
            // Returns right after finishing, so the steering call below does not write to a car
            // that has been handed back.
            if(currentDistance <= pointCondition.stopMaxDistance)
            {
                if (carTarget.Rigidbody.velocity.magnitude < pointCondition.stopMaxSpeed)
                {
                    EndMoveAction();
                    return;
                }
            }
        }
        else
        {
            carTarget.brakeInput = false;
        }
        SetCarTargetSteering(currentSteerInput, steerInputMoveSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Moves steering by at most maxDelta per call; at a steerInputMoveSpeed of 0.5, going from 0
    /// to full lock takes two seconds.
    /// </summary>
    private void SetCarTargetSteering(float targetSteeringInput, float maxDelta)
    {
        carTarget.steerInput = Mathf.MoveTowards(carTarget.steerInput, targetSteeringInput, maxDelta);
    }
    /// <summary>
    /// Enabling the component starts Update; the car's own control stays off until EndMoveAction.
    /// </summary>
    public void BeginMoveTargetPosition(Transform targetPositionTrasnform, AiPointCondition targetPointCondition, Action callBack)
    {
        inActionState = true;
        enabled = true;
        targetPosition = targetPositionTrasnform;
        pointCondition = targetPointCondition;
        moveActionFinishCallBack = callBack;
        carTarget.controlByOther = true;
        carTarget.brakeInput = false;
        carTarget.canControl = false;
        carTarget.motorInput = 0;
    }
    public void EndMoveAction()
    {
        enabled = false;
        carTarget.steerInput = 0;
        carTarget.controlByOther = false;
        carTarget.brakeInput = false;
        carTarget.canControl = true;
        carTarget.motorInput = 0;
        inActionState = false;
        carSteerInput = carTarget.steerInput;
        carMotoInput = carTarget.motorInput;
        brakeState = carTarget.brakeInput;
        // With braking enabled, the car is stopped dead by zeroing its velocity.
        if (pointCondition.brakeEnable)
        {
            carTarget.Rigidbody.velocity = Vector3.zero;
        }
        // The callback is cleared before it runs, so it can start another move and set a new
        // callback without that being wiped. VehiclePositionAiPathControl chains its points this
        // way.
        if(moveActionFinishCallBack != null)
        {
            Action previewAction = moveActionFinishCallBack;
            moveActionFinishCallBack = null;
            previewAction();
        }
    }
}
