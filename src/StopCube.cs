/*
 * Measures how long a collider tagged TriggerPatking stays in this trigger, and keeps the
 * rigidbody object of the last such collider to enter.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
    [HideInInspector]
    public float time;
	public GameObject hitObject;
	private void Awake()
	{
	}

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
		if (other.tag == "TriggerPatking") {
			hitObject = other.attachedRigidbody.gameObject;
		}
    }

    private void OnTriggerStay(Collider other)
    {
		if (other.tag == "TriggerPatking") {
			// Adds one physics step for each stay callback, and the time resets to zero on exit.
			time += Time.fixedDeltaTime;
		}
    }

    private void OnTriggerExit(Collider other)
    {
		if (other.tag == "TriggerPatking") {
            time = 0;
        }
    }
}
