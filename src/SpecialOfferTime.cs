/*
 * Cycles a special-offer widget between a hidden wait of waitTime seconds and a visible window of
 * showTime seconds. Deadlines are kept in PlayerPrefs as strings of seconds. SpecialOfferShowFlag
 * picks the phase: at 0 it counts down to lastRemainTime while hidden, and at zero sets the flag
 * to 1 and schedules both deadlines. At 1 it shows and counts down to futureTime_30min, then sets
 * the flag back to 0. Hiding uses zero scale, not deactivation, so Update keeps running.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SpecialOfferTime : MonoBehaviour
{
    public Text remainTime;
    public Text remainTime2;
    public Text remainShowTime;

    public float waitTime = 3600f;
    public float showTime = 1800f;
    private string lastRemainTime = "lastRemainTime";
    private double _lastRemainTime;

    private string futureTime_30min = "futureTime_30min";
    private double futureTime_24Hour;
    private string SpecialOfferShowFlag = "SpecialOfferShowFlag";

    void Start()
    {
        hideSpecialOffer();
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);

            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            // A timestamp is DayOfYear * 86400 plus the seconds of the day; e.g. day 10 at 01:00
            // gives 864000 + 3600 = 867600.
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds + showTime).ToString());
        }
        // Read once here; the first-launch block above ensures the key exists before it is parsed.
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }

    void Update()
    {
        if (CanUpdateTime())
        {
            hideSpecialOffer();
            // Seconds left until the offer opens.
            float curTime = (float)(_lastRemainTime - ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds));

            if (remainShowTime != null)
            {
                SetTime(remainShowTime, curTime);
            }

            if (curTime <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                // The next opening is showTime + waitTime ahead, so with the defaults the offer
                // reopens 5400 s after it opened: a 1800 s window followed by a 3600 s wait.
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds + showTime ).ToString());
            }
        }
        else
        {
            showSpecialOffer();
            // Seconds left in the visible window.
            float _Rmain = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - ((DateTime.Now.DayOfYear * 24f * 3600f) + DateTime.Now.TimeOfDay.TotalSeconds));
            SetTime(remainTime, _Rmain);
            SetTime(remainTime2, _Rmain);
            if (_Rmain <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }
        }
    }

    public void OnShow()
    {
        UITween.ShowTween("SpecialPanel");
    }
    public void OnClose()
    {
        UITween.HideTween("SpecialPanel");
    }
    public bool CanUpdateTime()
    {
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
        {
            return false;
        }

        return true;
    }

    public void showSpecialOffer()
    {
        if (this.transform.localScale != Vector3.one)
        {
            this.transform.localScale = Vector3.one;
        }
    }
    public void hideSpecialOffer()
    {
        if (this.transform.localScale != Vector3.zero)
        {
            this.transform.localScale = Vector3.zero;
            OnClose();
        }
    }
    public void SetTime(Text text, float time)
    {
        // Below an hour the text is mm:ss (125 gives "02:05"); otherwise it is hh:mm:ss through
        // TimeSpan (5400 gives "01:30:00").
        if (time < 3600)
        {
            int min = (int)(time / 60.0f);
            int second = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + second.ToString("00");
        }
        else
        {
            TimeSpan timespan = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                             timespan.Hours,
                             timespan.Minutes,
                             timespan.Seconds);
        }
    }

}
