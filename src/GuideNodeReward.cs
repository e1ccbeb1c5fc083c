/*
 * Handles a checkpoint pickup that BusEnter triggers. When a collider named "ParkCube" touches
 * this object while its MissionNode is active, it spawns the effect, records the player's root
 * object, sends the enter message upward, tells CarParkGameRule and plays the sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using FullInspector;

public class GuideNodeReward : MonoBehaviour
{
	public GameObject eatEffect;
	public GameObject playerObj;
	public bool useRotate;
	public string eatSound="Checkpoint";
	public string EnterSendMassage="EnterMessage";
	public bool useArrow=true;
	/// <summary>
	/// Cleared on the first accepted entry, so each instance rewards only once.
	/// </summary>
	private bool doOnce=true;

	void Start ()
	{
	}

	/// <summary>
	/// The Unity trigger callback is empty, so entries count only when BusEnter is called.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		
	}

	public void BusEnter (Collider other)
	{
		if (other.gameObject.name == "ParkCube" && GetComponent<MissionNode>().isActive && doOnce) {
			doOnce = false;
			Instantiate (eatEffect, transform.position, transform.rotation);
			playerObj = other.transform.root.gameObject;
			SendEnterMessage ();
			MasterAudio.PlaySound (eatSound);
		}
	}

	public void SendEnterMessage(){
		// DontRequireReceiver avoids an error when no parent handles the message.
		gameObject.SendMessageUpwards (EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);
		CarParkGameRule.single.OnFreeModeCheckPointEnter ();
	}

}
