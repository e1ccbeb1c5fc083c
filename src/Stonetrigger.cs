/*
 * Tracks whether a "stone"-tagged collider is inside this trigger, and calls area.Next each time
 * one leaves.
 */
using UnityEngine;

public class Stonetrigger : MonoBehaviour {
	public bool hitted=false;
	public GetStoneArea area;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "stone") {
			hitted = true;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "stone") {
			area.Next ();
			hitted = false;
		}
	}
}
