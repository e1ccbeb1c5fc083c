/*
 * Loader mission step in two phases: first the player clears an area with the loader, then empties
 * the loaded shovel into the dump truck. MissionStart runs only once. It looks up the loader's
 * shovel area and the truck's dump area, shows the clear area and makes it the target. Once
 * clearing is over, Update moves the target to the truck. It also calls UnLoad every frame while
 * the step is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class SandMissionNode : MissionNode
{
    public bool isLoader;
    public ClearMission clearMission;
    public LoaderArea loaderShovelArea;
    public DumpTruckArea userDumpArea;
    
    public bool doStartOnce=true,doOnce=true,chnageFlag1=true, chnageFlag2=true;
    public override void MissionInit()
    {
        clearMission.gameObject.SetActive(false);
        // The step is counted in allMissionNumber at init; nowmMissionNumber grows when clearing
        // finishes.
        CarParkGameRule.single.ingameMission.allMissionNumber++;
        base.MissionInit();
    }
    public override void MissionStart()
    {
        if (doStartOnce)
        {
            clearMission.gameObject.SetActive(true);
            loaderShovelArea = CarParkGameRule.single.userLoader.GetComponentInChildren<LoaderArea>();
            userDumpArea = CarParkGameRule.single.userCar.GetComponentInChildren<DumpTruckArea>();

            CarParkGameRule.single.ingameMission.mainTarget.Add(clearMission.transform);
            base.MissionStart();
            doStartOnce = false;
            CarParkGameRule.single.uiCtrl.ChangeToCrank();
        }

    }

    public void Update()
    {
        if (isActive)
        {
            if (clearMission.clearOver && doOnce)
            {
                doOnce = false;
                NotificationCenter.DefaultCenter.PostNotification(this, "LoaderClearMissionOver");
                clearMission.gameObject.SetActive(false);

                CarParkGameRule.single.ingameMission.nowmMissionNumber++;
                CarParkGameRule.single.ingameMission.mainTarget.Remove(clearMission.transform);
                CarParkGameRule.single.ingameMission.mainTarget.Add(userDumpArea.transfer);
            }
            UnLoad();
        }


    }
    public void UnLoad()
    {
        // Whether the shovel is over the truck only changes while the shovel is full, and it uses
        // two tests. Once inside, it stays inside until no part is in range. From outside, any
        // part in range brings it in.
        if (CarParkGameRule.single.loaderSnowClearer.shovelFull)
        {
            if (loaderShovelArea.inDumpArea)
            {
                loaderShovelArea.inDumpArea = !userDumpArea.isLoaderShovelAllNoInRange(loaderShovelArea);
            }
            else
            {
                loaderShovelArea.inDumpArea = userDumpArea.isLoaderShovelInRange(loaderShovelArea);
            }
            // Acts only when this state differs from the UI slider state. Entering starts the
            // unload and shows a tip. Leaving with material still in the shovel gives control back
            // to the loader.
            if (loaderShovelArea.inDumpArea != CarParkGameRule.single.uiCtrl.currentSliderControlState)
            {
                CarParkGameRule.single.uiCtrl.ToggleLoaderSliderControl(loaderShovelArea.inDumpArea);
                if (loaderShovelArea.inDumpArea)
                {
                    CarParkGameRule.single.LoaderBeginUnloadMission();
                    CarParkGameRule.single.ShowLevelTip(1, 6, 1f);
                }
                else
                {
                    if (loaderShovelArea.pitArea.value > 0 && !CarParkGameRule.single.userLoader.canControl)
                    {
                        CarParkGameRule.single.userLoader.canControl = true;
                    }
                }
            }
            if (loaderShovelArea.inDumpArea)
            {
                // Each frame over the truck steps the truck's pit by currentDownSpeed. The step
                // completes once the shovel's own pit value is 0.
                userDumpArea.pitArea.MoveStep(loaderShovelArea.currentDownSpeed);
                if (loaderShovelArea.pitArea.value == 0)
                {
                    MissionComplete();
                }
            }
        }
        else
        {
            loaderShovelArea.inDumpArea = false;
        }
    }
    public override void GetExData()
    {
        base.GetExData();
    }
    public override void MissionComplete()
    {
        CarParkGameRule.single.uiCtrl.ChangeToHide();

        CarParkGameRule.single.ingameMission.mainTarget.Remove(userDumpArea.transfer);
        CarParkGameRule.single.LoaderUnloadMissionOver();
        clearMission.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
