using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 停车信息界面
/// </summary>
public class ParkInfo : MonoBehaviour
{
    public Image bar;


    // Use this for initialization
    void Start()
    {
    }

  
    public void SetBar(float t)
    {
        bar.fillAmount = t;
    }

    
}
