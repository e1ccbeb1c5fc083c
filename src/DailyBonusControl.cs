/*
 * Runs a daily login bonus. It keeps the current day index and two claim flags in PlayerPrefs,
 * rolls the day forward on Start, and then paints every OneDayItem and shows or hides the two
 * buttons. A claim goes through GetRewards: the day item animates first, and its callback then
 * stores the flag, repaints, posts "FreshCheckState" and raises OnGetReward. The ad route goes
 * through SDKManager, and FinishWatchAd is the callback for a finished ad.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl:MonoBehaviour{
	/// <summary>
	/// Picks what happens once the last day in dayList has been reached.
	/// </summary>
	public enum loopType{
		continueLastDay
		,restart
	}
	public List<OneDayItem> dayList;
	public RewardWatchAdButtonItem watchAdToGetMoreReward;
	public loopType dayLoop = loopType.restart;
	public Button getRewardButton;
	/// <summary>
	/// The string fields are PlayerPrefs key names, not values.
	/// </summary>
	[HideInInspector]
	public string NowDay="NowDay";
	[HideInInspector]
	public string DayNumber="DayNumber";
	[HideInInspector]
	public string HasGotReward="HasGotReward";
	[HideInInspector]
	public string HasGotADsReward="HasGotADsReward";

	public delegate void GetReward();
	public static event GetReward OnGetReward; 

	private void Start () {
		CheckIsNewDay ();
		watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;
		watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;
		getRewardButton.onClick.AddListener(OnClickGetRewards);
		FreshDayState ();
	}

	/// <summary>
	/// Compares today's DayOfYear with the stored one and, on a new day, clears both claim flags
	/// and moves the index forward. For example, with 7 days at index 6: restart gives -1 and then
	/// 0, while continueLastDay gives 5, which becomes 6 again if the last visit was yesterday. A
	/// gap of more than one day resets the index to 0.
	/// </summary>
	public void CheckIsNewDay(){
		int savedDay = PlayerPrefs.GetInt (NowDay, 0);
		
		if (DateTime.Now.DayOfYear != savedDay) {
			PlayerPrefs.SetInt (HasGotReward, 0);
			PlayerPrefs.SetInt (HasGotADsReward, 0);
			int dayNumber = PlayerPrefs.GetInt (DayNumber, -1);
			//restart循环
			if (dayNumber == dayList.Count - 1) {
				if (dayLoop == loopType.restart) {
					dayNumber = -1;
					PlayerPrefs.SetInt (DayNumber, dayNumber);
				}
				if (dayLoop == loopType.continueLastDay) {
					dayNumber = dayList.Count - 2;
					PlayerPrefs.SetInt (DayNumber, dayNumber);
				}
			}
			// A value of -1 means no stored index yet, or the restart case above.
			if (dayNumber == -1) {
				dayNumber = 0;
				PlayerPrefs.SetInt (DayNumber, dayNumber);
			} else if (DateTime.Now.AddDays (-1).DayOfYear == savedDay) {
				dayNumber++;
				PlayerPrefs.SetInt (DayNumber, dayNumber);
			} else {
				dayNumber = 0;
				PlayerPrefs.SetInt (DayNumber, dayNumber);
			}
			PlayerPrefs.SetInt (NowDay, DateTime.Now.DayOfYear);
		}
	}

	/// <summary>
	/// Needs a DayNumber of 0 or more, which CheckIsNewDay stores first in Start. There are three
	/// states: nothing claimed, where earlier days are marked got and both buttons shown; both
	/// claimed, where today is marked too and both buttons are hidden; and normal only, where today
	/// switches to its ad view and only the ad button stays. Buttons are hidden by zero scale, not
	/// by deactivation.
	/// </summary>
	public void FreshDayState(){
		var dayNum=PlayerPrefs.GetInt (DayNumber, -1);
		if (!HasGot_NomalReward ()) {
			for (int i = 0; i < dayList.Count; i++) {
				if (i < dayNum) {
					dayList [i].SetToHasGet ();
				}
			}
			dayList [dayNum].SetTodayChoosed ();
			watchAdToGetMoreReward.transform.localScale = Vector3.one;
			getRewardButton.gameObject.transform.localScale = Vector3.one;
		} else {
			dayList[dayNum].SetGetNomalReward(false);
			if(HasGot_ADsReward(  )){
				for (int i = 0; i < dayList.Count; i++) {
					if (i<=dayNum) {
						dayList [i].SetToHasGet ();
					}
				}
				dayList [dayNum].SetTodayChoosed ();
				watchAdToGetMoreReward.transform.localScale = Vector3.zero;
				getRewardButton.gameObject.transform.localScale = Vector3.zero;
			}
			if(!HasGot_ADsReward(  )){
				for (int i = 0; i < dayList.Count; i++) {
					if (i<dayNum) {
						dayList [i].SetToHasGet ();
					}
				}
				dayList [dayNum].SetTodayChoosed ();
				dayList [dayNum].SetWatchAds ();
				watchAdToGetMoreReward.transform.localScale = Vector3.one;
				getRewardButton.gameObject.transform.localScale = Vector3.zero;
			}
		}
	}

	public void OnClickGetRewards(){
		
		if(!HasGot_NomalReward()){
			GetRewards(true);
			// Disables the button to block repeat clicks while the animation is running.
			getRewardButton.enabled = false;
		}
	}

	public void OnClickGetRewards_Delay(float delayTime){
		if(!HasGot_NomalReward()){
			// Invoke calls by method name, so renaming DelayOnClickGetRewards breaks this call.
			Invoke ("DelayOnClickGetRewards",delayTime);
		}
	}

	private void DelayOnClickGetRewards(){
		GetRewards(true);
	}

	public void GetRewards(bool nomalReward=true,bool watchAdsReward=false){
		// The index is read once and captured by the callbacks below.
		var dayNumber=PlayerPrefs.GetInt(DayNumber,-1);
		if (nomalReward) {
			dayList[dayNumber].GetNomalReward(()=>{
				dayList[dayNumber].InvokeRewardEvent(nomalReward,false);
				PlayerPrefs.SetInt(HasGotReward,1);
				// Stores today again, so a later CheckIsNewDay treats today as already rolled
				// over.
				PlayerPrefs.SetInt(NowDay,DateTime.Now.DayOfYear);
				FreshDayState();
				NotificationCenter.DefaultCenter.PostNotification(this,"FreshCheckState");
				if(OnGetReward!=null) OnGetReward();
			});
		} else {
			dayList[dayNumber].GetADsReward(()=>{
				dayList[dayNumber].InvokeRewardEvent(false,watchAdsReward);
				PlayerPrefs.SetInt(HasGotADsReward,1);
				PlayerPrefs.SetInt(NowDay,DateTime.Now.DayOfYear);
				FreshDayState();
				NotificationCenter.DefaultCenter.PostNotification(this,"FreshCheckState");
				if(OnGetReward!=null) OnGetReward();
			});
		}
		// Posted at once, before the animation callback has set any claim flag.
		NotificationCenter.DefaultCenter.PostNotification(this,"FreshRedPointSymbol");
	}

	/// <summary>
	/// The static checks read the literal key names, so they agree with the instance checks only
	/// while the key fields keep their defaults.
	/// </summary>
	public static bool HasGotNomalReward(){
		// A missing key reads as 0, meaning not claimed.
		if (PlayerPrefs.GetInt("HasGotReward") == 0) {
			return false;
		} else {
			return true;
		}
	}

	public static bool HasGotAdsReward(){
		if (PlayerPrefs.GetInt("HasGotADsReward") == 0) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Returns true only on the first call of each day of the year, because it stores today as soon
	/// as it sees a new one.
	/// </summary>
	public static bool TodayIsFirstEnterGame(){
		int savedDay = PlayerPrefs.GetInt ("IsFirstEnter_TodayData", 0);
		if (DateTime.Now.DayOfYear != savedDay) {
			PlayerPrefs.SetInt ("IsFirstEnter_TodayData", DateTime.Now.DayOfYear);
			return true;
		} else {
			return false;
		}
	}

	public bool HasGot_NomalReward(){
		if (PlayerPrefs.GetInt(HasGotReward) == 0) {
			return false;
		} else {
			return true;
		}
	}
	public bool HasGot_ADsReward(  ){
		if (PlayerPrefs.GetInt(HasGotADsReward) == 0) {
			return false;
		} else {	
			return true;
		}
	}

	/// <summary>
	/// Set as the ad button's action; the SDK is given the button so it can report back.
	/// </summary>
	void OnClickWatchVideo(RewardWatchAdButtonItem target){
		SDKManager.Instance().WatchRewardAd(target);
	}

	//看完视频奖励
	public void FinishWatchAd(){
		GetRewards(false,true);
		watchAdToGetMoreReward.enabled = false;
	}

	/// <summary>
	/// Editor helper that rebuilds dayList from child OneDayItems in hierarchy order.
	/// </summary>
	[ContextMenu("查找days")]
	public void SearchDays(){
		dayList.Clear ();
		OneDayItem[] arr=GetComponentsInChildren<OneDayItem> ();
		for (int i = 0; i < arr.Length; i++) {
			dayList.Add (arr [i]);
		}
	}
}
