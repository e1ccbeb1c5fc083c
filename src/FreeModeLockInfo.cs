/*
 * On start, shows the free-mode lock state. When free mode is unlocked, it hides the lock objects
 * and shows the tip only while the player has enough stars but has not yet entered free mode.
 * Otherwise it hides the tip and writes the required and current star totals into every label.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeLockInfo : MonoBehaviour
{
    public Text[] destStarNumber;
    public Text[] nowStarNumber;
    public GameObject[] freeModeObj;

    public GameObject tip;
    

    public void Start()
    {
        // UnlockFreeMode also saves the unlock flag once the star total is high enough, so this
        // check can write to PlayerPrefs.
        if (ModeInfo.GetSington().UnlockFreeMode() == true)
        {
            if (freeModeObj.Length > 0)
            {
                for (int i = 0; i < freeModeObj.Length; i++)
                {
                    freeModeObj[i].SetActive(false);
                }
            }

            if (ModeInfo.GetSington().ShowCanPlayFreeMode())
            {
                if (tip != null)
                {
                    tip.SetActive(true);
                }
            }
            else
            {
                if (tip != null)
                {
                    tip.SetActive(false);
                }
            }
        }
        else
        {
            if (tip != null)
            {
                tip.SetActive(false);
            }
            SetStarNumberShow();
        }
    }

    public void SetStarNumberShow()
    {
        // The same two totals are copied into each label of their array.
        int unlockStars = Main.Sington().GetUserData().FreeModeUnockStarNumber;
        int nowStars = ModeInfo.GetSington().NowStarNumber();

        for (int i = 0; i < destStarNumber.Length; i++)
        {
            destStarNumber[i].text = unlockStars.ToString();
        }

        for (int i = 0; i < nowStarNumber.Length; i++)
        {
            nowStarNumber[i].text = nowStars.ToString();
        }
    }
}
