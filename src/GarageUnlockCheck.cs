/*
 * Shows badges on the garage page when the player's coins can buy something for the selected car,
 * or can buy a locked car. Update counts down freshLeftTime and calls FreshState, which resets the
 * countdown to freshInterval. The check therefore repeats about every 0.2 seconds, after a first
 * check near 1 second. FreshState only recomputes the badges when the coin count or the selected
 * car has changed, or when that car is at level 5.
 */
using UnityEngine;


public class GarageUnlockCheck : MonoBehaviour
{
    /// <summary>
    /// 
    /// 车库页面检查当前车辆是否有可解锁的内容
    /// 
    /// </summary>
    public Garage targetGarage;
    public GameObject paintUnlockAvailable;
    public GameObject tyreUnlockAvailable;
    public GameObject upgradeAvailable;
    public GameObject buyCarAvailable;
    public GameDataEditor.GDEUserDataData userData;
    public GameDataEditor.GDECarData preCarData;
    public float freshInterval = .2f;
    public float freshLeftTime = 1;
    public int preCoinCount = -1;
    public void FreshState()
    {
        freshLeftTime = freshInterval;
        userData = Main.Sington().GetUserData();
        // preCoinCount starts at -1, so the first refresh always differs from any non-negative
        // coin count.
        if (preCoinCount != userData.money || preCarData != targetGarage.GetNowCar() || preCarData.nowLevel == 5)
        {
            preCarData = targetGarage.GetNowCar();
            preCoinCount = userData.money;
            // The paint, tyre and upgrade badges also need the car itself to be unlocked, while
            // the buy-car badge looks at every car in the garage.
            paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list, preCoinCount) && preCarData.isunlcok);
            tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlcok);

            upgradeAvailable.SetActive(CheckUpgrade(preCarData, preCoinCount) && preCarData.isunlcok);
            buyCarAvailable.SetActive(CheckBuyCar(targetGarage.cars, preCoinCount));
        }
    }
    public bool CheckUpgrade(GameDataEditor.GDECarData targetCar, int coinCount)
    {
        bool isAvailable = false;
        // A car at level 5 never offers an upgrade. For example, level 4 with 300 coins and
        // upDateMoney 250 does offer one.
        if (targetCar.nowLevel != 5 && coinCount >= targetCar.upDateMoney)
        {
            isAvailable = true;
        }
        return isAvailable;
    }
    public bool CheckBuyCar(System.Collections.Generic.List<GameDataEditor.GDECarData> carList, int coinCount)
    {
        bool isAvailable = false;
        for (int i = 0; i < carList.Count; i++)
        {
            if (!carList[i].isunlcok && coinCount >= carList[i].money)
            {
                isAvailable = true;
            }
        }
        return isAvailable;
    }
    bool CheckItemUnlock(System.Collections.Generic.List<GameDataEditor.GDEItemData> itemList, int coinCount)
    {
        bool isAvailable = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].isunlcok && coinCount >= itemList[i].money)
            {
                isAvailable = true;
            }
        }
        return isAvailable;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (freshLeftTime >= 0)
        {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime <= 0)
                FreshState();
        }
    }
}
