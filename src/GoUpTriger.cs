/*
 * While a collider is inside the trigger, V or C starts a fade, plays the Ride sound and hands
 * FadeEffect the method name DoRide or DoUnRide. Those methods switch the car's
 * VehicleController.isCanUse and post RideCar or UnRideCar with this component under the key
 * RideCar.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class GoUpTriger : MonoBehaviour 
{
    public GameObject car;
    public bool havePeople;

	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (havePeople && Input.GetKeyDown(KeyCode.V)) //RideCar
        {
            // The string must match the method name below exactly.
            FadeEffect.DoFade(1f, gameObject, "DoRide", 0.5f);
            MasterAudio.PlaySound("Ride", volumePercentage: 1.0f);
        }


        if (havePeople && Input.GetKeyDown(KeyCode.C))//UnRide
        {
            FadeEffect.DoFade(1f, gameObject, "DoUnRide", 0.5f);
            MasterAudio.PlaySound("Ride", volumePercentage: 1.0f);
        }
	}

    void DoUnRide()
    {
        Hashtable data = new Hashtable();
        data.Add("RideCar", this);
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", data);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable data = new Hashtable();
        data.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", data);
    }

    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving clears the flag, even if another is still inside.
        havePeople = false;
    }
}
