/*
 * Stone-collecting mission step. MissionInit hides the stone trigger and counts the step in
 * nowstoneMissionNumber. MissionStart shows and arms the trigger and adds this node to the
 * navigation targets. Next counts the step in allStoneMissionNumber before completing.
 */
using UnityEngine;

public class GetStoneArea : MissionNode
{
    public GameObject stoneTrigger;
    public override void MissionInit()
    {
        stoneTrigger.gameObject.SetActive(false);
        CarParkGameRule.single.ingameMission.nowstoneMissionNumber++;
        base.MissionInit();
    }
    public override void MissionStart()
    {
        stoneTrigger.gameObject.SetActive(true);
        stoneTrigger.GetComponent<Stonetrigger>().hitted = true;
        CarParkGameRule.single.ingameMission.mainTarget.Add(this.transform);
        base.MissionStart();
    }
    public void Next()
    {
        CarParkGameRule.single.ingameMission.allStoneMissionNumber++;
        MissionComplete();
    }
    public override void MissionComplete()
    {
        stoneTrigger.gameObject.SetActive(false);
        CarParkGameRule.single.ingameMission.mainTarget.Remove(this.transform);
        base.MissionComplete();
    }
}
