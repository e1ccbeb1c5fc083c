using UnityEngine;

public class ParkingPoint : ParkingPointBase
{
    // Use this for initialization
    void Start()
    {
        base.Start ();
    }

    // Update is called once per frame
    void Update()
    {
    }

}
