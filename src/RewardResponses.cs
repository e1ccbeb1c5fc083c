/*
 * Coin reward display. CoinReward adds a fixed amount, with or without a cash animation.
 * CoinRewardWithAnim reads the amount from TargetText, credits it at once and plays the cash
 * animation. When that finishes, it counts the labels upward through the DoAnim coroutine and
 * hides this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System;

public class RewardResponses : MonoBehaviour
{
    public GameObject cashAnim;
    public Text cashAnimText;

    public Text TargetText;
    public Text TargetTotalText;
    public Text TargetMultiText;

	void Start ()
    {
        if (cashAnim != null)
        {
            cashAnim.SetActive(false);
        }
	}

    public void CoinReward(int coin)
    {
        // When the animation exists, money and sound come only after animTime; without it they
        // happen at once.
        if (cashAnimText != null && cashAnim != null)
        {
            cashAnimText.text = "+" + coin.ToString();
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
             {
                 MasterAudio.PlaySound("Buy");
                 Main.Sington().GetUserData().money += coin;
             });
        }
        else
        {
            Main.Sington().GetUserData().money += coin;
            MasterAudio.PlaySound("Buy");
        }
    }

    public void CoinRewardWithAnim(float pesent = 1)
    {
        int reward = int.Parse(TargetText.text.ToString());
        // Only the base reward is credited; the later count-up changes the labels but adds no
        // further money.
        Main.Sington().GetUserData().money += reward;

        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + TargetText.text;
        }
        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
             {
                 MasterAudio.PlaySound("Buy");
                 if (TargetText != null)
                 {
                     MasterAudio.PlaySound("GetReward");
                     // Counts TargetText from reward to reward * (1 + pesent) over 1 s (100 with
                     // pesent 1 ends at 200), then hides this object 0.1 s later.
                     StartCoroutine(DoAnim(TargetText, reward, (int)(reward + reward * pesent), 1, delegate
                     {
                         DOVirtual.DelayedCall(0.1f, delegate
                          {
                              gameObject.SetActive(false);
                          });
                     }));
                 }
                 if (TargetTotalText != null)
                 {
                     // The total label rises by reward * pesent, e.g. 500 with a reward of 100 and
                     // pesent 1 ends at 600.
                     int totalCoin = int.Parse(TargetTotalText.text.ToString());
                     StartCoroutine(DoAnim(TargetTotalText, totalCoin, (int)(totalCoin + reward * pesent), 1, delegate
                     {
                     }));
                 }
                 if (TargetMultiText != null)
                 {
                     // Drops the first character (the "x" written below) and doubles the rest, so
                     // "x2" becomes "x4" whatever pesent is.
                     int coinMulti = int.Parse(TargetMultiText.text.Remove(0, 1));
                     TargetMultiText.text = "x" + (2 * coinMulti).ToString();
                 }
             });
        }
    }

    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0;
        while (timer <= time)
        {
            // When TimeManager.scale is 0, unscaled time drives the count so it still moves while
            // the game is paused.
            if (TimeManager.scale ==0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }
            // Linear and truncated: from 100 to 200 over 1 s shows 125 at 0.25 s; the last pass
            // can overshoot, so the exact target is set after the loop.
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();

            yield return null;
        }
        numberText.text = to.ToString();

        if (callback != null)
        {
            callback();
        }
    }
}

[System.Serializable]
public class AnimRewardItem
{
    
}
