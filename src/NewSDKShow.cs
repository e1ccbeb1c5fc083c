/*
 * Button handlers that open the more-games page or the game rating page through SDK helpers.
 */
using UnityEngine;


public class NewSDKShow : MonoBehaviour
{

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	public void showMoreGame(){
		MoreGameButton.OpenMoreGames (false, "");
	}

	public void showRateHandle(){
		SDKManager.Instance ().ShowGameRatePage ();
	}
}
