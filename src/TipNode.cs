/*
 * Mission node that shows a tip delayTime seconds after it starts and pauses the game through
 * TimeManager.scale. After one second a mouse click completes it. Completing hides the tip,
 * returns it under this node and sets the scale back to 1.
 */
using UnityEngine;
using DG.Tweening;
using FullInspector;

public class TipNode : MissionNode {
	public bool readOver=false;
	public float delayTime=1;
	public GameObject tip;

	public override void MissionInit ()
	{
		base.MissionInit ();
		tip.SetActive (false);
	}

	public void Start(){
	}


	public override void MissionStart ()
	{
		base.MissionStart ();
		// Marks the node active and renames its GameObject so a running node is easy to spot.
		isActive = true;
		name = nodeName + "--Running...";

		Invoke ("ShowTip",delayTime);
	}

	void ShowTip(){
		Debug.Log ("ShowTip");
		// transform.root has no parent, so the tip moves to the top of the scene hierarchy.
		tip.transform.parent = transform.root.parent;
		tip.SetActive (true);
		TimeManager.scale = 0;
		// The true argument makes the tween ignore Unity's time scale, so the one-second guard
		// still runs.
		DOVirtual.DelayedCall (1f, ReadOver, true);
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue<float>(delayTime, "delayTime");
	}

	void ReadOver(){
		readOver = true;
	}

	void Update(){
		if (readOver && Input.GetMouseButtonDown (0)) {
			MissionComplete ();
			// Cleared so a single click completes the node only once.
			readOver = false;
		}
	}

	public override void MissionComplete ()
	{
		
		tip.SetActive (false);
		tip.transform.parent = transform;
		TimeManager.scale = 1;
		base.MissionComplete ();
	}
}
