/*
 * Runs a daily login reward window whose streak lives in PlayerPrefs: one key stores the day of
 * year of the last visit and another the index of the last claimed day. On the first opening of a
 * new day it advances or restarts the streak, marks earlier items as claimed and animates today's
 * item. IsGot lets other code ask whether today has already been processed.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
public class DailyBonusCtrl : MonoBehaviour {
    public DayItem[] list;
    public GameObject closeButton;
    public int days = 5;
    // Use this for initialization
    void Start () {
        // The window is parked far off-screen at start and moved into view one second later, after
        // the data refresh.
        Invoke("ShowWindow", 1);
        transform.localPosition = new Vector3(0, -10000, 0);
    }
    
    void ShowWindow () {
        FreashData();
        transform.localPosition = new Vector3(0, 0, 0);
    }
    public void Close()
    {
        Destroy(gameObject);
    }
    void FreashData()
    {
        int lastGetDay = PlayerPrefs.GetInt ("DailyBouns", -1);
        int nowDay =  PlayerPrefs.GetInt ("NowDay", 0);
        if (System.DateTime.Now.DayOfYear != nowDay)
        {
            // A finished cycle wraps: with days = 5 and a last index of 4, the value becomes -1
            // here and then 0 below.
            if (lastGetDay == days - 1) {
                lastGetDay = -1;
                PlayerPrefs.SetInt ("DailyBouns", -1);
            }
            // Only a visit on the day right after the stored one continues the streak; a gap
            // restarts at 0. DayOfYear runs from 1 to 366, so the default 0 never matches and a
            // first visit lands in the else branch.
            if (System.DateTime.Now.AddDays(-1).DayOfYear == nowDay) {
                PlayerPrefs.SetInt ("NowDay", System.DateTime.Now.DayOfYear);
                lastGetDay ++;
                PlayerPrefs.SetInt ("DailyBouns", lastGetDay);
            }
            else {
                lastGetDay = 0; 
                PlayerPrefs.SetInt ("DailyBouns", lastGetDay);
                PlayerPrefs.SetInt ("NowDay", System.DateTime.Now.DayOfYear);
            }
            for (int i = 0; i < list.Length; i++) {
                if (i < lastGetDay) {
                    list [i].SetToHasGet ();
                }
            }
            list[lastGetDay].ShowAnimate();
            closeButton.SetActive(false);
            Invoke("ShowCloseButton", 1.0f);
        }
        else
        {
            // On a repeat visit the same day, today's item is already claimed, so <= includes it.
            for (int i = 0; i < list.Length; i++) {
                if (i <= lastGetDay) {
                    list [i].SetToHasGet ();
                }
            }
        }

    }
    
    void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }
    
    public static bool IsGot()
    {
        int lastGetDay = PlayerPrefs.GetInt ("DailyBouns", -1);
        int nowDay =  PlayerPrefs.GetInt ("NowDay", 0);
        if (System.DateTime.Now.DayOfYear != nowDay)
        {
            return false;
        }
        return true;
    }

}
