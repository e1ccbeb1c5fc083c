/*
 * Posts "MissionComplete" when an object tagged "Player" enters this trigger.
 */
using UnityEngine;

public class EndTriger : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
