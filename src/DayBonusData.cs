/*
 * Holds per-day reward data for the daily bonus. FreshData writes each entry's icon, amounts and
 * label into the CoinItem at the same index in the controller's dayList.
 */
using System;
using UnityEngine;

public class DayBonusData:MonoBehaviour{
	[Serializable]
	public class dayData{
		public Sprite moneyicon;
		public int money;
		public int aDMoney;
		public string dayname="DAY1";
	}

	public DailyBonusControl dailyBonusControl;

	public dayData[] datDatas;

	private void Start() {
		if (dailyBonusControl == null) {
			// Falls back to the first DailyBonusControl in the scene when none is assigned.
			dailyBonusControl=FindObjectOfType<DailyBonusControl>();
		}
	}

	[ContextMenu("FreshData")]
	public void FreshData(){
		for (int i = 0; i < dailyBonusControl.dayList.Count; i++) {
			// Every day item must be a CoinItem, or the cast throws. datDatas must have at least
			// as many entries as dayList.
			CoinItem coinItem = (CoinItem)(dailyBonusControl.dayList [i]);
			coinItem.icon.sprite = datDatas [i].moneyicon;
			coinItem.icon.SetNativeSize ();
			coinItem.icon2.sprite = datDatas [i].moneyicon;
			coinItem.icon2.SetNativeSize ();
			coinItem.nomalReward.text = "+" + datDatas [i].money;
			coinItem.ADReward.text = "+" + datDatas [i].aDMoney;
			coinItem.dayText.text = datDatas [i].dayname;
			}
	}

}
