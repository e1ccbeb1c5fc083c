/*
 * When clicked, advances the garage's car-choose button, calls Garage.OnChangeCar, then destroys
 * this tip object.
 */
using UnityEngine;

public class GarageChangeCarTip : MonoBehaviour 
{
    public void OnClick()
    {
        Garage garage = GameObject.FindObjectOfType<Garage>();
        garage.threeStateButton_CarChoose.OnButtonClick();
        garage.OnChangeCar();
        GameObject.Destroy(this.gameObject);

    }
}
