/*
 * Base class for one daily reward entry. The state setters are empty virtual hooks for subclasses.
 * The two reward getters only run the callback they are given, and InvokeRewardEvent fires the
 * inspector-configured UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class OneDayItem : MonoBehaviour {

    [Header("一般奖励内容")]
    public UnityEvent todayReward;
    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;
    // Use this for initialization

    public virtual void Int()
    {

    }

    /// <summary>
    /// The base versions grant nothing themselves and only call callBack, skipping it when it is
    /// null.
    /// </summary>
    public virtual void GetNomalReward(System.Action callBack = null)
    {
        if(callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    public virtual void GetADsReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    //设置为普通奖励已领取
    public virtual void SetGetNomalReward(bool isNomal = true)
    {

    }
    //设置为看广告领取
    public virtual void SetWatchAds()
    {

    }
    //设置为广告已领取
    public virtual void SetToHasGet()
    {

    }
    //设置今天已选中
    public virtual void SetTodayChoosed()
    {

    }

    /// <summary>
    /// The two flags are checked separately, so one call can fire both events. With the defaults,
    /// only todayReward fires.
    /// </summary>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        if(nomalReward && todayReward != null)
        {
            todayReward.Invoke();
        }
        if (watchAdsReward && watchADsReward != null)
        {
            watchADsReward.Invoke();
        }
    }

}
