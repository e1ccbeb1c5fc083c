/*
 * Runs as a mission step that, one second after it starts, switches the player to the truck,
 * loader or digger chosen by its flags and then completes. The flags are checked in that order and
 * only the first one set acts. With none set, DoChange does nothing and the mission never
 * completes.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ChangeVehicle : MissionNode
{
    public bool isLoader;
    public bool isTruck;
    public bool isDigger;
    public bool changeToTruck=true;

    public override void MissionInit()
    {
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
        // Invoke finds DoChange by its name, so renaming that method stops the switch without any
        // compile error.
        Invoke("DoChange", 1f);

    }
    public void DoChange() {
        if (isTruck)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);
            CarParkGameRule.single.ChangeToTruck();

            CarParkGameRule.single.uiCtrl.ChangeToHide();
            MissionComplete();
        }
        else if (isLoader)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);
            CarParkGameRule.single.ChangeToLoader();

            MissionComplete();
        }
        else if (isDigger)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);  //转换挖掘机时的黑色
            CarParkGameRule.single.ChangeToDigger();

            CarParkGameRule.single.uiCtrl.ChangeToHide();
            MissionComplete();
        }
    }
    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(changeToTruck, "changeToTruck");
        this.RegisterValue<bool>(isLoader, "isLoader");
        this.RegisterValue<bool>(isTruck, "isTruck");
        this.RegisterValue<bool>(isDigger, "isDigger");
    }
    /// <summary>
    /// Releases the virtual Jump button 0.2 seconds after completion, and that delay follows the
    /// game's time scale.
    /// </summary>
    public override void MissionComplete()
    {
        DOVirtual.DelayedCall(0.2f, () => {
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Jump");
        }, false);
        base.MissionComplete();
    }
}
