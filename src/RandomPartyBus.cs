/*
 * On Awake, picks a random body and wheel texture for a truck and applies them to the assigned
 * materials.
 */
using UnityEngine;

public class RandomPartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;

    public GameObject[] borads;
    public GameObject[] boradHolders;
    public GameObject[] boradItems;

    public string CarName = "truck1";


    public Transform lan ;

    // Use this for initialization
    void Awake()
    {
        FreashPartyBusSurface();
    }

    public void FreashPartyBusSurface()
    {
        // CarParkGameRule.single must already exist when Awake runs.
        int truckNum = CarParkGameRule.single.truckNum;
        // The integer overload excludes the upper bound, giving 1 to 4.
        int bodyIndex = Random.Range(1, 5);
        int wheelIndex = Random.Range(1, 5);

        // truckNum 2 with body 3 loads "CarTex/truck_02_03".
        Texture _tex2d = (Texture)Resources.Load("CarTex/truck_0" + truckNum + "_0" + bodyIndex);

        body.SetTexture("_MainTex", _tex2d);


        _tex2d = (Texture)Resources.Load("CarTex/truck_wheel0" + wheelIndex);

        wheel.SetTexture("_MainTex", _tex2d);

        // Steering and speed limits are set only if a car controller is present.
        if (GetComponent<RCCCarControllerV2>() != null)
        {
            GetComponent<RCCCarControllerV2>().steerAngle = 30f;
            GetComponent<RCCCarControllerV2>().maxspeed = 50f;
        }
    }
}
