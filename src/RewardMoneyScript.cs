/*
 * Pays out the current level's money reward. LevelRewardMultiply reads the amount earned, adds it
 * to the numbers shown on two TextChangeAnimation labels (animated), credits it to the user's
 * money through RewardMoney, and then hides its own object. RewardMoney plays a sound, shows
 * "+amount" on showMoney and replays that label's tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using TDTK;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class RewardMoneyScript : MonoBehaviour
{
    public Text showMoney;
    public Text Extratext;

    public TextChangeAnimation Oextrat;
    public TextChangeAnimation Oextrat2;
    public TextChangeAnimation Totaltext;

    public void RewardMoney(int num)
    {
        MasterAudio.PlaySound("Buy");
        Main.Sington().GetUserData().money += num;
        if (showMoney)
        {
            showMoney.text = "+" + num;
            showMoney.gameObject.SetActive(true);
            // Each UITween on the label is first put in its shown state with SetShow, then Show is
            // called on it 0.1 seconds later through DOVirtual.DelayedCall.
            var uitweens = showMoney.GetComponents<UITween>();
            for (int i = 0; i < uitweens.Length; i++)
            {
                uitweens[i].SetShow();
                DOVirtual.DelayedCall(0.1f, uitweens[i].Show);
            }
        }
    }

    /// <summary>
    /// 金钱领取按钮响应方法
    /// </summary>
    public void LevelRewardMultiply()
    {
        //整个小关会得到的奖励
        int cashEarned = CarParkGameRule.single.uiCtrl.nowGameGetMoney * 1;
        int cashEarned2 = CarParkGameRule.single.uiCtrl.nowGameGetMoney2 * 1;

        // The new value is read back from the label, so if Oextrat shows 300 and 50 was earned, it
        // counts up to 350.
        int newExtra = Oextrat.GetNume() + cashEarned;
        Oextrat.ChangeNum(newExtra);
        Debug.Log("额外奖励1：" + newExtra);
        int newTotal = Totaltext.GetNume() + cashEarned;
        Totaltext.ChangeNum(newTotal);
        Debug.Log("额外奖励2：" + newTotal);
        RewardMoney(cashEarned);
        // Scaling to zero hides this object without deactivating it.
        gameObject.transform.localScale = Vector3.zero;
    }
}
