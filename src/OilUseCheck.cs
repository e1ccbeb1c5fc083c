/*
 * Input watcher for free mode: while the throttle axis is nonzero it sets OilAdder's decreaseOil
 * so the tank drains, and when the oil percentage reaches 0 it zeroes the attached
 * AxisTouchButton's axisValue, restoring the remembered value once oil returns.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class OilUseCheck : MonoBehaviour
{
    public string oilAxis = "Vertical";

    AxisTouchButton DpadAxis;

    float DpadAxisValue;

    public bool useOil = true;

	void Start ()
    {
        // Outside free mode Update returns early, so nothing here drives the drain.
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            useOil = true;
        }
        else
        {
            useOil = false;
        }

        DpadAxis = GetComponent<AxisTouchButton>();
        if (DpadAxis != null)
        {
            DpadAxisValue = DpadAxis.axisValue;
        }
    }

    void Update()
    {
        if (!useOil) 
        { 
            return; 
        }

        CheckUse();
    }

    public void CheckUse()
    {
        if (CrossPlatformInputManager.GetAxis(oilAxis) != 0)
        {
            OilAdder.GetSington().decreaseOil = true;
        }
        else
        {
            OilAdder.GetSington().decreaseOil = false;
        }
     
        if (OilAdder.GetSington().OilPesent() > 0)
        {
            if (this.DpadAxis != null)
            {
                // A zeroed value is put back from the remembered one, which is then remembered
                // again for the next empty spell.
                this.DpadAxis.axisValue = this.DpadAxis.axisValue == 0 ? this.DpadAxisValue : this.DpadAxis.axisValue;
                this.DpadAxisValue = this.DpadAxis.axisValue;
            }
        }
        else
        {
            if (this.DpadAxis != null)
            {
                this.DpadAxis.axisValue = this.DpadAxis.axisValue * 0;
            }
        }
    }
}
