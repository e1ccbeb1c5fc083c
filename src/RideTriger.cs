/*
 * Lets the player mount or dismount the car while any collider is inside this trigger. V starts a
 * fade toward DoRide and C toward DoUnRide. The ride methods toggle the VehicleController's
 * isCanUse flag and post a notification that carries this trigger under the key "RideCar".
 */
using UnityEngine;
using System.Collections;

public class RideTriger : MonoBehaviour
{
    public GameObject car;

    public bool havePeople;
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            // DoRide and DoUnRide are referenced only through these strings.
            FadeEffect.DoFade(1.0f, gameObject, "DoRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1.0f, gameObject, "DoUnRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
    }

    void DoUnRide()
    {
        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        // Unlike DoRide, this checks that a VehicleController exists before using it.
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", table);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;

        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", table);
    }


    void OnTriggerEnter(Collider other)
    {
        // Any collider sets the flag, and any exit clears it, even if another collider remains
        // inside.
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
