/*
 * Mission step with no behaviour of its own: starting it completes it at once.
 */
using UnityEngine;
using UnityEngine.Events;

public class NoUseNode : MissionNode
{

    public override void MissionInit()
    {
        base.MissionInit();
    }
      public override void MissionStart()
    {
        base.MissionStart();
        MissionComplete();
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
