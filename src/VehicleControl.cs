/*
 * Drives a wheel-collider vehicle from input flags set by the public handlers. Each frame it
 * applies motor torque to the drive wheels and brake torque to all wheels, eases steering toward
 * its target, caps body speed and turns the wheel meshes to match. Wheels and meshes are paired by
 * array index.
 */
using UnityEngine;

public class VehicleControl : MonoBehaviour {

	public WheelCollider []steeringWheels;//前轮
	public WheelCollider []capstanWheels;//后轮驱动
	public WheelCollider []allWheels;//全部轮子
	public GameObject []wheelObjects;// 轮子对象

	public float steeringAngleSpeed = 30;//角度调整速度,以度/秒计
	public float maxSteeringAngle;//最大角度
	public float maxSpeed = 60;
	public float brakeTorque;
	public float normalBrakeTorque;
	public float motorTorque;
	public float currentAngle;
	public float targetAngle;

	public int acceleratorDir = 0; //油门方向
	public bool isAcceleratorDown;// 是否踩油门
	public bool isBrakeDown;//是否踩刹车

	//初始位置信息
	public Vector3 initPosition;
	public Quaternion initRotation;
	public Vector3 initScale;

	// Use this for initialization
	void Start () {
		initPosition = transform.position;
		initRotation = transform.rotation;
		initScale = transform.localScale;
		for (int i = 0; i < allWheels.Length; i++) {
			allWheels[i].gameObject.AddComponent<WheelColliderInfo>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
		//踩动加速器
		if (isAcceleratorDown) {
			for (int i = 0; i < capstanWheels.Length; i++) {
				// acceleratorDir sets the torque sign, so OnAcceleratorDown(-1) drives backward.
				capstanWheels[i].motorTorque =  motorTorque*acceleratorDir;
			}
		} else {
			for (int i = 0; i < capstanWheels.Length; i++) {
				capstanWheels[i].motorTorque =  0;
			}
		}
		//改变刹车力度
		if (isBrakeDown) {
			for (int i = 0; i < allWheels.Length; i++) {
				allWheels[i].brakeTorque = brakeTorque;
			}
		} else {
			for (int i = 0; i < allWheels.Length; i++) {
				// normalBrakeTorque stays applied while the brake is up, so wheels roll free only
				// when it is zero.
				allWheels[i].brakeTorque = normalBrakeTorque;
			}
		}
		//速度转动角度调整
		currentAngle = Mathf.MoveTowards (currentAngle, targetAngle, steeringAngleSpeed * Time.deltaTime);
		//前转向轮角度调整
		for (int i = 0; i < steeringWheels.Length; i++) {
			steeringWheels [i].steerAngle = currentAngle;
		}

		if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed) {
			// Keeps the heading but rescales the speed; e.g. 80 with maxSpeed 60 becomes 60 in the
			// same direction.
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
		}

		Vector3 euler = Vector3.zero;
		// Stops at the shorter array, so extra wheels or meshes are skipped.
		for (int i = 0; i < allWheels.Length && i < wheelObjects.Length; i++) {
			euler = wheelObjects [i].transform.localRotation.eulerAngles;
			euler.y = allWheels [i].steerAngle;
			wheelObjects [i].transform.localRotation = Quaternion.Euler (euler);
			wheelObjects [i].transform.Rotate (Vector3.right * allWheels [i].rpm);
		}
		
	}
	//按下加速
	public void OnAcceleratorDown(int dir = 1){
		acceleratorDir = dir;
		isAcceleratorDown = true;
	}
	//释放加速
	public void OnAcceleratorUp(){
		isAcceleratorDown = false;
		acceleratorDir = 0;
	}

	//按下刹车
	public void OnBrakeDown(){
		isBrakeDown = true;
	}
	//释放刹车
	public void OnBrakeUp(){
		isBrakeDown = false;
	}

	public void SteeringAngle(float value){
		// Scales a steering input by maxSteeringAngle; e.g. 0.5 with a maximum of 30 targets 15
		// degrees.
		targetAngle = value * maxSteeringAngle;
		
	}

	public void ResetVehicle(){
		Application.LoadLevel (Application.loadedLevelName);
	}

}
