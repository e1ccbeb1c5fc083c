/*
 * Destroys objects tagged Garbage that touch this trigger, but only while the parent SnowClearer
 * has playParticlesFlag set, and first sends SubOne upward so a counter on the garbage or its
 * ancestors decrements.
 */
using UnityEngine;

public class GarbageCleator : MonoBehaviour
{

    public SnowClearer snowClearer;
	// Use this for initialization
	void Start ()
    {
        snowClearer = gameObject.GetComponentInParent<SnowClearer>();
	}

    void OnTriggerEnter(Collider other)
    {
        if (snowClearer != null && snowClearer.playParticlesFlag && other.gameObject.tag == "Garbage")
        {
            // Sent before Destroy while the garbage still exists; DontRequireReceiver keeps this
            // from erroring when nothing handles SubOne.
            other.gameObject.SendMessageUpwards("SubOne", SendMessageOptions.DontRequireReceiver);
            Destroy(other.gameObject);
        }
    }
}
