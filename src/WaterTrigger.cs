/*
 * Tracks whether this object is inside a trigger collider tagged "Water", playing the wave
 * particles on entry and stopping them on exit; DiggerWheelContral reads isInWater before it plays
 * wheel particles.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour
{
    public ParticleSystem waterWave;
    public bool isInWater = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        // The tag must equal "Water" exactly for the flag to change.
        if (collider.gameObject.tag == "Water")
        {
            waterWave.Play();
            isInWater = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Water")
        {
            print("likai..............");
            waterWave.Stop();
            isInWater = false;
        }
    }
}
