using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The garage screen's controller. It loads the Car records and shows the user's current vehicle of the
/// kind the car-choose button is on: 0 the truck (nowCar), 1 the loader (nowLoader), 2 the dump truck
/// (nowDump). carRoot holds one model per vehicle, named by its key. OnChangeCar is called once the
/// button has moved on; it also fills the paint and wheel rows with the shown vehicle's items.
/// </summary>
public class Garage : MonoBehaviour
{
    public ThreeStateButton_CarChoose threeStateButton_CarChoose;
    public List<GDECarData> cars = new List<GDECarData>();
    public Transform carRoot;
    public ItemListCtrl paintList;
    public ItemListCtrl wheelList;
    private GDECarData nowCar;

    void Awake()
    {
        cars = Main.Sington().GetAnyData<GDECarData>("Car");
    }

    void Start()
    {
        OnChangeCar();
    }

    public void OnChangeCar()
    {
        GDEUserDataData userData = Main.Sington().GetUserData();
        string nowKey = userData.nowCar;
        if (threeStateButton_CarChoose.nowButtonStateNumber == 1)
        {
            nowKey = userData.nowLoader;
        }
        else if (threeStateButton_CarChoose.nowButtonStateNumber == 2)
        {
            nowKey = userData.nowDump;
        }
        nowCar = cars.Find(car => car.Key == nowKey);
        paintList.CreatList(nowCar.paint_list);
        wheelList.CreatList(nowCar.wheel_list);
        for (int i = 0; i < carRoot.childCount; i++)
        {
            carRoot.GetChild(i).gameObject.SetActive(carRoot.GetChild(i).name == nowKey);
        }
    }

    public GDECarData GetNowCar()
    {
        return nowCar;
    }
}
