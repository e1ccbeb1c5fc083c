/*
 * Drives one day cell of the daily bonus. It switches between the normal, ad and claimed views,
 * plays the reward animations and a sound, and hands the claim to the OneDayItem base only after
 * the animation delay. Because of that delay, the callback passed in by the controller runs after
 * the player has seen the animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinItem : OneDayItem
{
	[Header("一般奖励显示")]
	public GameObject nomalRewardShow;
	[Header("广告奖励显示")]
	public GameObject ADRewardShow;
	[Header("已经领取显示")]
	public GameObject hasGotRewardShow;
	[Header("奖励时播放的音效")]
	public AudioClip sound;

	private AudioSource getRewardsAudio;
	public Text nomalReward;
	public Text ADReward;
	public Image icon;
	public Image icon2;
	private GetRewardAnim nomalRewardAnim;
	private GetRewardAnim ADsRewardAnim;
	public Text dayText;

	/// <summary>
	/// Runs Int in Awake so the audio source and animation references exist before the controller's
	/// Start calls into this item.
	/// </summary>
	private void Awake(){
		Int ();
	}

	public override void Int ()
	{
		base.Int ();
		// Both Text objects must carry a GetRewardAnim, or the later PlayAnim calls fail.
		nomalRewardAnim = nomalReward.GetComponent<GetRewardAnim> ();
		ADsRewardAnim = ADReward.GetComponent<GetRewardAnim> ();
		hasGotRewardShow.SetActive(false);
		ADRewardShow.SetActive(false);
		getRewardsAudio =gameObject.AddComponent<AudioSource>();
		getRewardsAudio.clip = sound;
		getRewardsAudio.loop = false;
		getRewardsAudio.playOnAwake = false;
	}

	public override void GetNomalReward (Action callBack = null)
	{
		SetTodayChoosed ();
		SetGetNomalReward (false);

		//nomeal
		float animTime = nomalRewardAnim.animTime;
		nomalRewardAnim.PlayAnim ();

		// Waits the animation's own length before the base runs, so the callback fires after the
		// animation ends.
		DOVirtual.DelayedCall (animTime, () => {
			base.GetNomalReward (callBack);
		});
	}

	public override void GetADsReward (Action callBack = null)
	{

		//ADs
		ADsRewardAnim.PlayAnim ();

		// The ad reward uses a fixed 2-second wait instead of the animation length, then hands
		// callBack to the base.
		DOVirtual.DelayedCall (2f, () => {
			base.GetNomalReward (callBack);
		});
	}

	/// <summary>
	/// Left empty, so calls from GetNomalReward and FreshDayState change nothing on this item.
	/// </summary>
	public override void SetGetNomalReward (bool isNomal = true)
	{
	}

	public override void SetWatchAds ()
	{
		base.SetWatchAds ();
		ADRewardShow.SetActive(true);
		nomalRewardShow.SetActive(false);
	}

	/// <summary>
	/// The claimed state shows the "got" overlay on top of the normal reward view and hides the ad
	/// view.
	/// </summary>
	public override void SetToHasGet ()
	{
		base.SetToHasGet ();
		
		hasGotRewardShow.SetActive(true);
		ADRewardShow.SetActive(false);
		nomalRewardShow.SetActive(true);
	}

	public override void SetTodayChoosed ()
	{
		base.SetTodayChoosed ();
		dayText.text = "Today";
	}

	/// <summary>
	/// The sound plays only after the base has raised the reward event.
	/// </summary>
	public override void InvokeRewardEvent(bool nomalReward=true,bool watchAdsReward=false){
		base.InvokeRewardEvent(nomalReward,watchAdsReward);
		PlaySound ();
	}

	public void PlaySound(){
		getRewardsAudio.Play ();
	}
}
