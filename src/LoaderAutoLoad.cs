/*
 * Lowers and raises a loader's crank and shovel by setting actionDirection on RotationItems, and
 * switches the SnowClearer on for the down motion and off for the up motion. GoDown and GoUp each
 * start a motion and use Invoke to schedule a reset after DoTime seconds. A reset stops the
 * rotation only if its own flag is still set, so reversing mid-motion is not cut short by the
 * earlier timer. Start registers this object with NotificationCenter for GoUp.
 */
using UnityEngine;
using DG.Tweening;

public class LoaderAutoLoad : MonoBehaviour
{
    public bool isDown=false;

    /// <summary>
    /// 装货区域遍历设置scale参数，打开清扫触发区域
    /// </summary>
    public SnowClearer snowClearer;
   
    
    public RotationItem[] crankRotationItems;
    public RotationItem[] shovelRotationItems;

    private bool resetStateFlag_Down = false;
    private bool resetStateFlag_Up = false;


    public float downSpeed=20;
    public float DoTime=3;

    public void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "GoUp");
}
	[ContextMenu("GoDown()")]
    public void GoDown()
    {
        for (int i = 0; i < crankRotationItems.Length;i++)
        {
            // downSpeed is cast to int, so 20.7 becomes 20; crank and shovel get opposite signs.
            crankRotationItems[i].actionDirection = (int)downSpeed;

        }
        for (int i = 0; i < shovelRotationItems.Length; i++)
        {
            shovelRotationItems[i].actionDirection = (int) -downSpeed;

        }

        resetStateFlag_Down = true;
        resetStateFlag_Up = false;
        snowClearer.ToggleClearer(true);
        Invoke("ResetState_Down", DoTime);
    }

    [ContextMenu("GoUp()")]
    public void GoUp()
    {

        for (int i = 0; i < crankRotationItems.Length; i++)
        {
            crankRotationItems[i].actionDirection = -(int)downSpeed;

        }
        for (int i = 0; i < shovelRotationItems.Length; i++)
    {
            shovelRotationItems[i].actionDirection = (int)downSpeed;

        }
        
        resetStateFlag_Down = false;
        resetStateFlag_Up = true;
        snowClearer.ToggleClearer(false);
        Invoke("ResetState_Up", DoTime);
    }

    public void ResetState_Down()
    {
        isDown = false;
        // Skipped when GoUp ran after this timer was scheduled, which leaves the newer motion
        // running until its own reset.
        if (resetStateFlag_Down)
        {
            for (int i = 0; i < crankRotationItems.Length; i++)
            {
                crankRotationItems[i].actionDirection = 0;

            }
            for (int i = 0; i < shovelRotationItems.Length; i++)
            {
                shovelRotationItems[i].actionDirection = 0;

            }
        }
    }

    public void ResetState_Up()
    {
        isDown = true;
        if (resetStateFlag_Up)
        {
            for (int i = 0; i < crankRotationItems.Length; i++)
            {
                crankRotationItems[i].actionDirection = 0;

            }
            for (int i = 0; i < shovelRotationItems.Length; i++)
            {
                shovelRotationItems[i].actionDirection = 0;

            }
        }
    }
}
