/*
 * Keeps a collider root active only while the car is neither under control nor controlled by
 * another, and while any assigned truck animation is not open. Each show or hide also moves this
 * object onto the car's pose. At start it detaches from its parent and registers with the
 * notification center under FreshAirCollider.
 */
using UnityEngine;

public class VehicleAirCollider : MonoBehaviour {
	public RCCCarControllerV2 carTarget;
	public TruckAni truckAni;
	public Transform airCollideRoot;
	public bool preShowState;
	// Use this for initialization
	void Start () {
		name = carTarget.name+"AirCollider";
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshAirCollider");

		// Unparented so its pose comes only from the car's world position and rotation.
		transform.parent = null;
		HideAirCollider ();
		FreshAirCollider ();
	}
	
	// Update is called once per frame
	void Update () {
		if (carTarget.canControl || carTarget.controlByOther ||
		   	(truckAni!=null && truckAni.isOpen)) {
			if(preShowState ){
				preShowState = false;
			}
			HideAirCollider();
		} else {
			if(!preShowState){
				preShowState = true;
			}
			ShowAirCollider();
		}
	}
	[ContextMenu("FreshAirCollider")]
	public void FreshAirCollider(){
		FreshAirCollider (null);

	}
	public void FreshAirCollider(NotificationCenter.Notification note){
		Debug.Log (name + " Fresh Air Collider" + Time.time);
		if (carTarget.canControl || carTarget.controlByOther) {
			HideAirCollider();
		} else {
			ShowAirCollider();
		}
	}
	public void HideAirCollider(){
		airCollideRoot.gameObject.SetActive (false);
		FreshPosition ();
	}
	public void ShowAirCollider(){
		airCollideRoot.gameObject.SetActive (true);
		FreshPosition ();
	}

	/// <summary>
	/// Copies world pose, so this object matches the car wherever either sits in the hierarchy.
	/// </summary>
	void FreshPosition(){
		transform.position = carTarget.transform.position;
		transform.rotation = carTarget.transform.rotation;
	
	}
}
