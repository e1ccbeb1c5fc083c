/*
 * A money label that polls the user's money every 0.5s and passes it to FreashCoins, which
 * animates the label whenever the value changes. The base class starts this coroutine on enable
 * and stops it on disable.
 */
using UnityEngine;
using System.Collections;

public class moneyShow : NumberShowWithAnim
{

    /// <summary>
    /// 枚举类型
    /// </summary>
    public enum moneyType
    {
        money = 0,
    }

    public moneyType _moneyType;

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override IEnumerator DoUpdate()
    {
        // The first refresh runs at once, so the label is current without waiting for the first
        // interval.
        FreashCoins(Main.Sington().GetUserData().money);

        while (true)
        {

            // WaitForSeconds follows Unity's scaled time, so when TimeManager.scale is 0 the loop
            // waits on real time instead.
            if (TimeManager.scale == 0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            FreashCoins(Main.Sington().GetUserData().money);
        }
    }

}
