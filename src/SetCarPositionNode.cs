/*
 * Runs a mission node that, on Start, initialises and starts itself. It then moves the player's
 * loader, truck or digger onto this node's position and rotation and completes at once. For a
 * truck it also copies truckValueIsFull into CarParkGameRule.
 */
using UnityEngine;

public class SetCarPositionNode : MissionNode {
	public GameObject view;
	public bool isLoader;
	public bool isTruck;
	public bool isDigger;
	public bool truckValueIsFull;

	void Awake(){
		
	}

	void Start(){

		MissionInit ();
		MissionStart ();
		// The flags are checked in the order loader, truck, digger, and only the first one that is
		// true is used. If none is set, the node does not complete.
		SetCarPosition ();
		if (isTruck) {
			if (truckValueIsFull) {
				CarParkGameRule.single.truckIsFull = true;
			}
			else {
				CarParkGameRule.single.truckIsFull = false;
			}
		}
	}

	public override void MissionInit(){
		// Hides the view before the base initialisation runs.
		view.SetActive (false);
		base.MissionInit ();
		hideTips ();
	}

	public override void MissionStart(){
		base.MissionStart ();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		// Registers each flag with the base under a fixed name.
		RegisterValue<bool>(isLoader, "isLoader");
		RegisterValue<bool>(isTruck, "isTruck");
		RegisterValue<bool>(isDigger, "isDigger");
		RegisterValue<bool>(truckValueIsFull, "truckValueIsFull");

	}

	public void hideTips(){
	
	}

	private void SetCarPosition(){

		if(isLoader){
			Transform t = CarParkGameRule.single.userLoader.transform;
			t.position = base.transform.position;
			t.eulerAngles = base.transform.eulerAngles;
			MissionComplete ();
		}
		else if(isTruck){
			Transform t = CarParkGameRule.single.userCar.transform;
			t.position = base.transform.position;
			t.eulerAngles = base.transform.eulerAngles;
			MissionComplete ();

		}
		else if(isDigger){
			Transform t = CarParkGameRule.single.userDigger.transform;
			t.position = base.transform.position;
			t.eulerAngles = base.transform.eulerAngles;
			MissionComplete ();
		}
	}

	public override void MissionComplete(){
		base.MissionComplete ();
	}
}
