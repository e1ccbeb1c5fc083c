using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DarkTonic.MasterAudio;

/// <summary>
/// Base for coin labels. Subclasses override DoUpdate to poll a value and call FreashCoins, which
/// counts the text from its shown number to the new one.
/// </summary>
public class NumberShowWithAnim : MonoBehaviour 
{
    public Text text;

    int money = 232;
    bool firstEnter = true;
    bool FreshFlag = true;
    IEnumerator updateRoutine;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Each enable starts a new DoUpdate and each disable stops it, so polling runs only while the
    /// label is active. A count cut off by deactivating the object (which stops its coroutines) is
    /// finished at once, so later values still count.
    /// </summary>
    public virtual void OnEnable()
    {
        StartUpdate();
    }

    public virtual void OnDisable()
    {
        StopUpdate();
        if (!FreshFlag && !gameObject.activeInHierarchy)
        {
            text.text = money.ToString();
            FreshFlag = true;
        }
    }

    public void StartUpdate()
    {
        updateRoutine = DoUpdate();
        StartCoroutine(updateRoutine);
    }

    public void StopUpdate()
    {
        if (updateRoutine != null)
            StopCoroutine(updateRoutine);
    }

    public virtual IEnumerator DoUpdate()
    {
        yield return null;
    }

    /// <summary>
    /// 内容更改
    /// </summary>
    #region async
    public void FreashCoins(int targetNumber)
    {
        // Calls made during a running count are dropped. A later call still finds its value
        // differs from money and counts again.
        if(!FreshFlag)
        {
            return;
        }
        // The first value is written at once with no count or sound.
        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }
        if (targetNumber != money)
        {
            FreshFlag = false;
            money = targetNumber;
            // The count starts from the displayed text, which must parse as an integer.
            int param = int.Parse(text.text.ToString());
            StartCoroutine(DoAnim(text, param, targetNumber, 1f, () =>
            {
                FreshFlag = true;
            }));
            MasterAudio.PlaySound("GetReward");
        }
    }

    /// <summary>
    /// 动画过程
    /// </summary>
    /// <param name="numberText">Number text.</param>
    /// <param name="from">From.</param>
    /// <param name="to">To.</param>
    /// <param name="time">Time.</param>
    /// <param name="callback">Callback.</param>
    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float realtime = 0;
        while (realtime <= time)
        {

            // When TimeManager.scale is 0 it advances on unscaled time, so the count still
            // finishes while paused.
            if (TimeManager.scale == 0)
            {
                realtime += Time.unscaledDeltaTime;
            }
            else 
            {
                realtime += Time.deltaTime;
            }
            // Linear: from 100 to 200 over 1 s, at 0.25 s it shows 125.
            numberText.text = ((int)(from + (realtime / time * (to - from)))).ToString();
            yield return null;
        }
        // realtime can pass time on the last step, so the exact target is written after the loop.
        numberText.text = to.ToString();
        if (callback != null)
            callback();
    }
    #endregion

    /// <summary>
    /// 实时等。用于暂停返回主界面后第一次进入主界面。
    /// </summary>
    public static class CoroutineUtil
    {
        /// <summary>
        /// 在游戏暂停时也允许WaitForSeconds.(使用Time.realtimeSinceStartup代替Time.deltaTime)
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            // realtimeSinceStartup ignores Time.timeScale, so this wait also ends while paused.
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
