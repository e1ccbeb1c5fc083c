/*
 * Checkpoint mission step that shows a marker when started. It completes when the collider named
 * ParkCube drives into its trigger, and then removes itself from the navigation targets.
 */
using UnityEngine;

public class GuidePointNode : MissionNode
{
    public GameObject view;
    public bool isOther;
    public int num;
    private void Awake()
    {
        // Nodes flagged isOther turn their minimap point and marker red. Reading material gives
        // this renderer its own copy, so other markers keep their colour.
        if (isOther)
        {
            view.GetComponent<MiniMapPoint>().uiColor = Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
    }
    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(isOther, "isOther");
    }
    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
        
    }
    public override void MissionStart()
    {
        // num lets only the first MissionStart call take effect.
        if (num == 0)
        {
            base.MissionStart();
            view.SetActive(true);
            CarParkGameRule.single.ingameMission.mainTarget.Add(this.transform);
            num++;
        }
    }
    public override void MissionComplete()
    {
        view.SetActive(false);

        base.MissionComplete();
    }
    void OnTriggerEnter(Collider other)
    {
        if (isActive)
        {
            if (other.gameObject.name == "ParkCube")
            {
                // An optional GuideNodeReward on the same object is told about the vehicle before
                // the step completes.
                if (GetComponent<GuideNodeReward>() != null)
                {
                    GetComponent<GuideNodeReward>().BusEnter(other);
                }
                MissionComplete();
                CarParkGameRule.single.ingameMission.mainTarget.Remove(this.transform);
            }
        }
    }
}
