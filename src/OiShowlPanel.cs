/*
 * Oil status panel that each frame copies the OilAdder singleton's refill countdown and oil
 * percentage into its text and fill image, and opens the OilAddCanvas prefab when the "OnBuyOil"
 * notification arrives.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OiShowlPanel : MonoBehaviour
{

    [SerializeField]
    public Text pesentText;

    [SerializeField]
    public Image pesentImage;

    [SerializeField]
    public Text remainText;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");   
    }

    void Update()
    {
        FreshData();
    }

    public void FreshData()
    {
        float time = OilAdder.GetSington().remainAddoilTime;
        OilAdder.GetSington().SetTime(this.remainText, time);
        this.pesentText.text = ((int)OilAdder.GetSington().OilPesent()).ToString() + "%";
        // fillAmount takes 0 to 1, so 75 percent becomes 0.75.
        this.pesentImage.fillAmount = OilAdder.GetSington().OilPesent() / 100;
    }

    public void OnBuyOil()
    {
        DOVirtual.DelayedCall(0.1f, delegate() {
            GameObject BuyOilObject = (GameObject)GameObject.Instantiate(Resources.Load("OilAddCanvas"));
        }, true);
    }
}
