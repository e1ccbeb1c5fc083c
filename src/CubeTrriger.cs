/*
 * Broadcasts LoaderBeginStone through NotificationCenter when an object named exactly Cube 2
 * enters this trigger.
 */
using UnityEngine;

public class CubeTrriger : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name== "Cube 2")
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "LoaderBeginStone");
		}
	}

	void OnTriggerExit(Collider other)
	{
	}
 
   
}
