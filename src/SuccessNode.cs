/*
 * Mission node that, once started, posts a "MissionComplete" notification. Its init and complete
 * steps only call MissionNode.
 */
using UnityEngine;

public class SuccessNode : MissionNode
{
	public SuccessNode(){}

	public override void MissionInit ()
	{
		base.MissionInit ();
	}


	public override void MissionStart ()
	{
		base.MissionStart ();
		NotificationCenter.DefaultCenter.PostNotification (this, "MissionComplete");
	}

	public override void MissionComplete ()
	{
		base.MissionComplete ();
	}
}
