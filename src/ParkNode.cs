/*
 * Parking mission step. When started it shows a park area and becomes a navigation target, and
 * Update finishes it once that area reports success. What success does depends on the flags,
 * checked in order. A final point starts the dump truck unload and waits for unLoadOver. A loader
 * point switches to the loader. A digger point switches to the digger and waits for a
 * notification. Any other point completes at once.
 */
using UnityEngine;
using DG.Tweening;

public class ParkNode : MissionNode
{
    public bool isFinalPoint;
    public ParkArea parkArea;
    public int num;
    public bool isLoader;
    public bool isDigger;
    public GameObject truckPosition;
    public Transform effect;
    public bool isChangeFullTruck;
    private bool doOnce = true;
    [ContextMenu("货车位置")]
    public void getTruckPosition() {
        truckPosition.SetActive(true);
    }

    public override void MissionInit()
    {
        // Digger points narrow the effect to half width on x and copy isChangeFullTruck into the
        // shared game rule.
        if (isDigger)
        {
            effect.localScale = new Vector3(0.5f, effect.localScale.y, effect.localScale.z);
            if (isChangeFullTruck)
            {
                CarParkGameRule.single.isChangeFullTruck = true;
            }
            else
            {
                CarParkGameRule.single.isChangeFullTruck = false;
            }
        }

        parkArea.gameObject.SetActive(false);
        base.MissionInit();
    }
    public override void MissionStart()
    {
        // The observer is registered on every MissionStart call, outside the num guard; the
        // notification name matches the handler method below.
        NotificationCenter.DefaultCenter.AddObserver(this, "completeDiggerAnimationToComplete");//执行完毕订阅“完成铲土动作”消息
        if (num == 0)
        {
            base.MissionStart();
            if (!isFinalPoint)
            {
                // Clears the shared unLoadOver flag, which the final-point branch in Update waits
                // on.
                CarParkGameRule.single.unLoadOver = false;
            }
            parkArea.gameObject.SetActive(true);
            CarParkGameRule.single.ingameMission.mainTarget.Add(this.transform);
            num++;
        }

        // On level 3 a tip prefab is spawned one second after each MissionStart call.
        if (CarParkGameRule.single.level == 3) {
            DOVirtual.DelayedCall(1, () =>
            {
                Instantiate(Resources.Load("LevelTip3_1"));
            }, false);
        }
    }
    public void Update()
    {
        if (isActive)
        {
            if (parkArea.succeed)
            {
                if (isFinalPoint)
                {
                    // doOnce stops the unload from being started again on later frames.
                    if (doOnce)
                    {
                        CarParkGameRule.single.DumpTruckBeginUnloadMission();
                        doOnce = false;
                    }
                    if (CarParkGameRule.single.unLoadOver)
                    {
                        CarParkGameRule.single.ChangeToTruck();
                        MissionComplete();
                    }
                }
                else if (isLoader)
                {
                    CarParkGameRule.single.ChangeToLoader();
                    MissionComplete();
                }
                else if (isDigger)
                {
                    // Runs every frame while the digger is not animating; completion comes from
                    // completeDiggerAnimationToComplete.
                    if (!CarParkGameRule.single.isDiggerAnimationing)
                    {
                        CarParkGameRule.single.ChangeToDigger();  //当进入下一个节点时，开始执行切换挖掘机操作
                        NotificationCenter.DefaultCenter.PostNotification(this, "startAction");//发出消息，通知开始“完成铲土动作”的执行动作
                    }
                }
                else
                {
                    MissionComplete();
                }
            }
        }
    }
    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(isFinalPoint, "isFinalPoint");
        this.RegisterValue<bool>(isLoader, "isLoader");
        this.RegisterValue<bool>(isDigger, "isDigger");
        this.RegisterValue<bool>(isChangeFullTruck, "isChangeFullTruck");
    }
    public void completeDiggerAnimationToComplete() {
        MissionComplete();
    }
    public void UnLoadOver()
    {
        MissionComplete();
    }
    public override void MissionComplete()
    {
        CarParkGameRule.single.ingameMission.mainTarget.Remove(this.transform);
        parkArea.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
