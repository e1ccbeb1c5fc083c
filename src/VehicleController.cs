using UnityEngine;

/// <summary>
/// The vehicle the driver gets into. RideTriger and GoUpTriger set isCanUse when the driver gets in
/// (true) or out (false).
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
