/*
 * Counts ParkCube colliders currently overlapping this trigger and remembers the last one entered.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    public int hitCount;

    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            target = other.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount--;
            // Cleared on any ParkCube exit, even if hitCount is still above zero.
            target = null;
        }
    }
}
