/*
 * Holds a car type for other code to read; it defaults to Truck.
 */
using UnityEngine;

public class NowCarType : MonoBehaviour {

    public CarType nowType = CarType.Truck;

    void Start() 
    {
	
	}

    void Update() 
    {
	
	}
}
