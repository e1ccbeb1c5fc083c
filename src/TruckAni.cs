/*
 * Runs the dump truck's unloading as a chain of callbacks. Open hides colliders and has the AI
 * back the truck up. Arrival calls OpenContainer, which tips the container, switches to ice
 * colliders and drains the pit value. The tip finishing calls CarMoveForward, and arrival ahead
 * calls Close, which rotates the parts back and ends with CloseComplete posting
 * DumpTruckUnloadMissionOver. Each step sets canControl to false. While isOpen is true, Update
 * refreshes the pit value and the snow particles.
 */
using UnityEngine;
using DG.Tweening;

public class TruckAni : MonoBehaviour {
	
	public Transform container;

	public Transform backCover;

	public bool isOpen;

	public float animationTime = 1.5f;

	public bool hideBackCover = true;

	public Vector3 containerTargetRotation;

	public Vector3 backCoverTargetRotation;

	public float keepContainerOpenDuration = 2f;

	public Vector3 containerCloseRotation = Vector3.zero;

	public Vector3 backCoverCloseRotation = Vector3.zero;

	public Vector3 obj01TargetRotation;

	public float objTargetScale_y;

	public float aiActionDelay = 1f;

	public float moveForwardOffset;

	public float moveBackwardOffset = 2;

	public Transform targetPosition; //目标点

	public VehiclePositionAiControl aiControl;

	public PhysicMaterial icePhysicMaterial;

	public System.Collections.Generic.List<Collider> containerCollider = new System.Collections.Generic.List<Collider>();

	public DumpTruckArea dumpTruckArea;

	public CarParkGameRule gameRule;

	void Awake () {
		
	}

	// Use this for initialization
	void Start () {
	
	}

	void Update()
	{

		// References are filled in lazily from CarParkGameRule.single on the first frame that
		// finds them empty.
		if (gameRule == null) {
			gameRule = CarParkGameRule.single;
		}
		if (dumpTruckArea == null) {
			dumpTruckArea = CarParkGameRule.single.userDumpArea;
		}

		if (isOpen) {
			dumpTruckArea.pitArea.FreshValue ();
			dumpTruckArea.UpdateSnowParticle (dumpTruckArea.pitArea.value);
		}
	}

	[ContextMenu("GetContainerColliderList")]
	public void GetContainerColliderList()
	{
		containerCollider.Clear ();
		// Must be run from the context menu before SetIceCollider has anything to change.
		// GetComponentsInChildren without arguments skips inactive children.
		containerCollider.AddRange (container.gameObject.GetComponentsInChildren<Collider>());
	}

	public void SetIceCollider()
	{
		for (int i = 0; i < containerCollider.Count; i++) {
			if (containerCollider [i] != null) {
				containerCollider [i].material = icePhysicMaterial;
			}
		}
	}

	public void CarMoveBackward()
	{
		// Detaching keeps the target from moving with the truck. With moveBackwardOffset 2, it
		// sits 2 units straight behind the truck.
		targetPosition.parent = null;
		targetPosition.position = this.transform.position - this.transform.forward * moveBackwardOffset;
		CarParkGameRule.single.userCar.canControl = false;
		aiControl.BeginMoveTargetPosition (targetPosition,aiControl.pointCondition, OpenContainer);
	}

	[ContextMenu("Open")]
	public void Open () {
		NotificationCenter.DefaultCenter.PostNotification (this, "HideCollider");
		CarMoveBackward ();
	}


	/// <summary>
	/// 倾翻车厢
	/// </summary>
	public void OpenContainer()
	{
		CarParkGameRule.single.userCar.canControl = false;
		//换雪地碰撞模型
		SetIceCollider();
		container.DOLocalRotate (containerTargetRotation, animationTime).OnComplete(CarMoveForward);
		if (hideBackCover) {
			backCover.gameObject.SetActive (false);
		} else {
			//后挡板打开
			backCover.DOLocalRotate (backCoverTargetRotation, animationTime);
		}

		if (GameObject.Find ("TuiBan")) {
			GameObject.Find ("TuiBan").transform.DOScale (Vector3.one, animationTime).SetEase (Ease.Linear).SetDelay(aiActionDelay);
		}

		// Tweens the pit value to zero over the game rule's clear duration, starting halfway
		// through the tip, which is 0.75 seconds with animationTime 1.5.
		DOTween.To (()=>dumpTruckArea.pitArea.value,x => dumpTruckArea.pitArea.value = x , 0, gameRule.dumpTruckPitAreaClearDuration).SetDelay(animationTime / 2);
		isOpen = true;

	}

	//移动完成
	private void OpenComplete()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, "MissionComplete");
	}

	//move forward
	public void CarMoveForward()
	{
		targetPosition.parent = null;
		targetPosition.position = this.transform.position + this.transform.forward * moveForwardOffset;
		CarParkGameRule.single.userCar.canControl = false;
		// Waits aiActionDelay after the container finishes tipping before driving forward.
		DOVirtual.DelayedCall (aiActionDelay, ()=>{
			aiControl.BeginMoveTargetPosition (targetPosition,aiControl.pointCondition, Close);
		});
	}

	//close container
	private void Close()
	{
		container.DOLocalRotate (containerCloseRotation, animationTime).SetDelay(keepContainerOpenDuration);
		// Only the back-cover tween carries the completion callback; with equal durations and
		// delays, both parts finish together.
		backCover.DOLocalRotate (backCoverCloseRotation, animationTime).SetDelay(keepContainerOpenDuration).OnComplete (CloseComplete);
		dumpTruckArea.ToggleSnowParticles (false);
		CarParkGameRule.single.userCar.canControl = false;
	}

	private void CloseComplete()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, "DumpTruckUnloadMissionOver");
		isOpen = false;
	}

}
