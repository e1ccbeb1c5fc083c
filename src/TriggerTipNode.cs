/*
 * Works like TipNode, but the delayTime countdown starts only when areaTrigger reports a hit while
 * the node is active. After the tip shows, a click completes the node and restores the time scale.
 */
using UnityEngine;
using DG.Tweening;
using FullInspector;

public class TriggerTipNode : MissionNode {
	public bool readOver=false;
	public bool DoOnce=true;
	public float delayTime=1;
	public GameObject tip;
	public ParkTriger areaTrigger;


	public override void MissionInit ()
	{
		base.MissionInit ();
		tip.SetActive (false);
	}

	public override void MissionStart ()
	{
		base.MissionStart ();
		isActive = true;
		name = nodeName + "--Running...";
	}

	void ShowTip(){
		tip.transform.parent = transform.root.parent;
		tip.SetActive (true);
		TimeManager.scale = 0;
		DOVirtual.DelayedCall (1f, ReadOver, true);
	}


	void ReadOver(){
		readOver = true;
	}

	void Update(){
		// DoOnce makes sure the tip is scheduled only once, however long the trigger stays hit.
		if (DoOnce && isActive) {
			if (areaTrigger.hitCount > 0) {
				DoOnce = false;
				// Invoke runs by method name, so renaming ShowTip breaks this call.
				Invoke ("ShowTip", delayTime);
			}
		}
		if (readOver && Input.GetMouseButtonDown (0)) {
			MissionComplete ();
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
