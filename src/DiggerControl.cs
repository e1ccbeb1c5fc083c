/*
 * Runs a digger's scripted sequence: a "startAction" notification starts the joint sequence
 * action, and the public step methods lock or restore the player's driving and controls, switch
 * the camera, fill or empty the pit area and the user's truck, and finally post
 * "completeDiggerAnimationToComplete". Shared state sits on CarParkGameRule.single, whose
 * isChangeFullTruck flag picks the truck fill and whose isDiggerAnimationing flag is set by
 * animationStart and cleared by animationComplete.
 */
using UnityEngine;
using JointItems;

public class DiggerControl : MonoBehaviour {
    public JointItemSequenceAction sequenceAction;
    public PitArea_Dump groundArea;
    public GameObject particle;
	// Use this for initialization
	void Start () {
        // The notification name matches the startAction method below.
        NotificationCenter.DefaultCenter.AddObserver(this,"startAction");
	}
    public void startAction() {
        sequenceAction.BeginSequenceAction();
    }
	public void animationStart() {
        // Disables driving and hides the on-screen controls; animationComplete reverses each of
        // these steps.
        transform.GetComponent<RCCCarControllerV2>().canControl = false;
        CarParkGameRule.single.uiCtrl.controlRoots.SetActive(false);
        CarParkGameRule.single.followCamera.ChangeCameraByNameWithFade("UnLoadObject", 0.5f, 0.5f);
        CarParkGameRule.single.isDiggerAnimationing = true;
    }
    public void animationComplete() {
        CarParkGameRule.single.isDiggerAnimationing = false;
        transform.GetComponent<RCCCarControllerV2>().canControl = true;
        CarParkGameRule.single.uiCtrl.controlRoots.SetActive(true);
        NotificationCenter.DefaultCenter.PostNotification(this, "completeDiggerAnimationToComplete");
    }
    public void setDumpTruckFullArea()
    {
        
    }

    /// <summary>
    /// setFullArea and setEmptArea push 1 and 0 to the pit area's FreshValue; startParti uses the 0
    /// case.
    /// </summary>
    public void setFullArea() {
        groundArea.FreshValue(1f);
    }
    public void setEmptArea() {
        groundArea.FreshValue(0f);
    }
    /// <summary>
    /// Empties the pit area, shows the particle object and enables the user truck's
    /// FullTruckAnimation, filling it fully or a little depending on isChangeFullTruck.
    /// </summary>
    public void startParti() {
        setEmptArea();
        particle.SetActive(true);
        if (CarParkGameRule.single.isChangeFullTruck)
        {
            CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().enabled = true;
            CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().FillFull();
        }
        else {
            CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().enabled = true;
            CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().FillTruckLittle();
        }
    }
    public void endParti() {
        particle.SetActive(false);
        if (CarParkGameRule.single.isChangeFullTruck)
        {
            setDumpTruckFullArea();
        }
    }
}
