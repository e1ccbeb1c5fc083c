/*
 * When a pointer is released over this object, plays the click sound and asks SDKManager to open
 * the game's rating page.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class RateShowScrpit : MonoBehaviour ,IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        MasterAudio.PlaySound("Menu_Click01");
        SDKManager.Instance().ShowGameRatePage();
    }
}
