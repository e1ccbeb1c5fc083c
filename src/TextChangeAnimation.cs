/*
 * Animates a Text label's trailing integer from its current value to a target value. ChangeNum
 * records the start, the target, the direction and the start time. Update then advances the number
 * each frame, either over changeTime seconds (TimerChange) or by a growing step (SpeedChange).
 * ResetData runs once the target is reached. A ChangeNum call made while a count is running only
 * changes the target and the start time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;

[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour {

    private Text text;
    //速度递增方式
    public bool isSpeedIncrease;
    public float changeTime = 1;
    public float speed = 1;
    /// <summary>
    /// This applies to both modes: the elapsed time in timer mode and the per-frame step in speed
    /// mode.
    /// </summary>
    public bool ignoreTimeScale = true;//true不受timescale影响
    public Action EndEvent;
    /// <summary>
    /// 音效名。默认无音效
    /// </summary>
    public string soundName = string.Empty;
    
    public bool isStartChange;

    int targetNum;
    int currentNum;
    int startNum;
    bool upChange;
    bool downChange;
    /// <summary>
    /// In speed mode, this is the step added per frame. It grows by speed × deltaTime every frame,
    /// so the count accelerates.
    /// </summary>
    float addNum;
    string prefix;
    bool isEnd;
    float nowTime;

    private float GetChangeSpan()
    {
        // Negative for downward counts: start 500 and target 200 give -300.
        return targetNum - startNum;
    }

    public void ChangeNum(string prefix, int num, Action eve = null, bool isspeed = false, float time = -1)
    {
        this.prefix = prefix;
        ChangeNum(num, eve, isspeed, time);
    }

    public void ChangeNum(int num, Action eve = null,bool isspeed = false, float time = -1)
    {
        // Zero means "unknown". It is reread from the label here, which also happens after
        // ResetData or when the real value is 0.
        if(currentNum == 0)
        {
            currentNum = GetNume();
        }
        // An equal value starts nothing and does not register eve.
        if (currentNum == num)
        {
            return;
        }
        // eve is skipped only when it equals the whole current EndEvent delegate.
        if(eve != null && EndEvent != eve )
        {
            EndEvent += eve;
        }
        if (currentNum < num)
        {
            upChange = true;
        }
        else
        {
            downChange = true;
        }

        // Start time that GetAddNum measures elapsed time against in timer mode.
        if(ignoreTimeScale)
        {
            nowTime = Time.unscaledTime;
        }
        else
        {
            nowTime = Time.time;
        }
        // During a running count, only the target changes; startNum, changeTime and the sound stay
        // as they were.
        if (isStartChange)
        {
            targetNum = num;
        }
        else
        {
            // A positive time stays in changeTime and is used by later counts too.
            if(time > 0)
            {
                this.changeTime = time;
            }
            if(soundName != string.Empty)
            {
                MasterAudio.PlaySound(soundName);
            }

            startNum = currentNum;
            targetNum = num;
            isStartChange = true;
        }
    }

    /// <summary>
    /// Runs once on arrival. EndEvent is cleared with the count's state, then called, so each
    /// handler fires once per count and may start a new one; zeroing currentNum makes the next
    /// ChangeNum reread the label.
    /// </summary>
    void ResetData()
    {
        Action endEvent = EndEvent;
        EndEvent = null;
        addNum = 0;
        currentNum = 0;
        prefix = string.Empty;
        isEnd = false;
        upChange = false;
        downChange = false;
        isStartChange = false;

        if(soundName != string.Empty)
        {
            MasterAudio.StopAllOfSound(soundName);
        }
        if(endEvent != null)
            endEvent();
    }
    public int GetNume()
    {
        // The Text is fetched lazily because another script can call GetNume before Start has run.
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // The number is read from the end of the label, after any prefix it was written with.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(text.text, @"-?\d+$").Value);
    }

	// Use this for initialization
	void Start () 
    {
        text = GetComponent<Text>();
    }
    [ContextMenu("测试转换")]
    void TestChange()
    {
        ChangeNum(1000);
    }
	// Update is called once per frame
	void Update () 
    {
        // Idle until ChangeNum sets isStartChange.
        if(!isStartChange)
        {
            return;
        }
        if(!isSpeedIncrease)
        {
            TimerChange();
        }
        else
        {
            SpeedChange();
        }
	}

    void SpeedChange()
    {
        if(upChange)
        {
            // The step is truncated to an int, so nothing moves until addNum reaches 1. With speed
            // 60 at 60 fps, that takes one frame, and the next frame adds 2.
            currentNum += (int)GetAddNum();
            text.text = prefix + currentNum;

            // An overshoot past the target is replaced by the exact target before finishing.
            if(currentNum >= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }
        }
        else if(downChange)
        {
            currentNum -= (int)GetAddNum();
            text.text = prefix + currentNum;

            if (currentNum <= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }
        }
    }

    void TimerChange()
    {   
        float progress = GetAddNum();
        // Example: start 100, target 400, changeTime 1 and 0.5s elapsed give progress 0.5, so 100
        // + (int)(300 × 0.5) = 250.
        currentNum = startNum + (int)(GetChangeSpan() * progress);

        // Progress can go past 1 on the last frame, so the value is snapped to the target.
        if (progress >= 1)
        {
            currentNum = targetNum;
            isEnd = true;
        }
        text.text = prefix + currentNum;
        if(isEnd)
        {
            ResetData();
        }
    }

    private float GetAddNum()
    {
        // Timer mode returns the elapsed fraction of changeTime, and speed mode returns the
        // accumulated step.
        if(!isSpeedIncrease)
        {
            if (ignoreTimeScale)
            {
                return (Time.unscaledTime - nowTime) / changeTime;
            }
            else
            {
                return (Time.time- nowTime) / changeTime;
            }
        }
        else 
        {
            if (ignoreTimeScale)
            {
                addNum += speed * Time.unscaledDeltaTime;
            }
            else
            {
                addNum += speed * Time.deltaTime;
            }
            return addNum;
        }
    }
}
