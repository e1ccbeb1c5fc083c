/*
 * Holds game-wide settings. The current game mode and free mode live in static fields that last
 * for the process, next to fixed reward and cost numbers. A mode-unlock flag is kept in
 * PlayerPrefs, and a star total is summed from the stored level data.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfiguration : MonoBehaviour
{
	private static GameMode gameMode;
	private static FreeModeClasee freeMode=FreeModeClasee.Free_Plane;
	public static int TreasureRewardMoney=2000;
	public static int CheckPointRewardMoney=500;
	public static int OilConsume=10;
	public static int NeedUnlockStar=36;
	private static string ModeUnlock="modeunlock";

	public static GameMode GetGameMode(){
		return gameMode;
	}

	public static FreeModeClasee GetFreeMode(){
		return freeMode;
	}

	public static void ChangeGameMode(GameMode mode){
		gameMode = mode;
	}

	public static void ChangeFreeMode(FreeModeClasee mode){
		freeMode = mode;
	}

	public static bool isNormalMode(){
		return gameMode == GameMode.Normal;
	}

	/// <summary>
	/// Counts stars only on unlocked levels. For example, unlocked levels with 3 and 2 stars plus a
	/// locked level with 5 stars give 5.
	/// </summary>
	public static int GetNowUnLockStar(){
		int count = 0;
		List<GameDataEditor.GDELevelDataData> mapList = Main.Sington ().GetAnyData<GameDataEditor.GDELevelDataData> ("LevelData");

		for(int i=0;i<mapList.Count;i++){
			if (mapList [i].isunlcok) {
				count += mapList [i].nowStars;
			}
		}

		return count;
	}

	public static bool GetModeUnlockState(){
		// A missing key reads as 0, so modes start locked.
		return PlayerPrefs.GetInt (ModeUnlock, 0) == 1;
	}

	public static void SetUnlockMode(){
		PlayerPrefs.SetInt (ModeUnlock, 1);
	}
}
