/*
 * Hides its object at start unless a level after the current one exists and is still locked.
 */
using UnityEngine;

public class NextLevelIsUnlock : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null || Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok == true)
        {
            gameObject.SetActive(false);
        }
	}
}
