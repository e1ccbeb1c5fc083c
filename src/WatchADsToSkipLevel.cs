/*
 * Offers a skip of the next level for watching a reward ad. Start wires a RewardWatchAdButton:
 * clicking while an ad is ready requests the ad, and a finished ad unlocks the next level and
 * loads it. Every frame, FreshState shrinks the object to zero scale when no skip applies.
 */
using UnityEngine;

public class WatchADsToSkipLevel : MonoBehaviour {

	public RewardWatchAdButton watchADToSkipLevel;
	// Use this for initialization
	void Start ()
	{
		if (watchADToSkipLevel != null)
		{
			watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
			// Only the available click is hooked here, so the unavailable path keeps the button's
			// own behaviour, including its info window.
			watchADToSkipLevel.availableActionButton = OnClickWatchVideo;

		}
	}

	void OnClickWatchVideo(RewardWatchAdButton target)
	{
		SDKManager.Instance().WatchRewardAd(target);
	}
	
	public void SuccessSkipLevel()
	{
        var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);

        // When there is no next level, the Cover scene loads instead.
        if (nextLevelData == null)
        {
            Loading.LoadScene("Cover","Loading");
        }
        else
        {
            nextLevelData.isunlcok = true;
            Main.Sington().GetUserData().nowlevel++;
            // Time scale goes back to 1 before the current scene reloads with the new level
            // number.
            TimeManager.scale = 1.0f;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
	}

    public void Update()
    {
        FreshState();
    }

    public void FreshState()
    {
        // Hidden above level 40, when the next level is already unlocked, or in free mode. The
        // free-mode check comes last, so it overrides a shown state within the same frame.
        if (Main.Sington().GetUserData().nowlevel+1 > 40)
        {
            if (this.transform.localScale != Vector3.zero)
            {
                this.transform.localScale = Vector3.zero;
            }
        }


        else if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok == true)
        {
            if (this.transform.localScale != Vector3.zero)
            {
                this.transform.localScale = Vector3.zero;
            }
           
        }
        else
        {
            if (this.transform.localScale != Vector3.one)
            {
                this.transform.localScale = Vector3.one;
            }
        }

        if (ModeInfo.GetSington().IsInFreeMode())
        {
            if (this.transform.localScale != Vector3.zero)
            {
                this.transform.localScale = Vector3.zero;
            }
        }



    }

}
