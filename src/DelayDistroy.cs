/*
 * Destroys its own GameObject dalaySecond seconds (10 by default) after Start.
 */
using UnityEngine;

public class DelayDistroy : MonoBehaviour
{
	public float dalaySecond=10;

	void Start ()
	{
		Destroy (gameObject, dalaySecond);
	}
}
