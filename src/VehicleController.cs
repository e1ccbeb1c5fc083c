using UnityEngine;

/// <summary>
/// The vehicle the driver gets into. RideTriger and GoUpTriger set isCanUse when the driver gets in
/// (true) or out (false): it gives or takes the player's control of the vehicle.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse
    {
        get { return GetComponent<RCCCarControllerV2>().canControl; }
        set { GetComponent<RCCCarControllerV2>().canControl = value; }
    }
}
