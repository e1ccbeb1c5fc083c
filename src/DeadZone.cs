/*
 * Kills the player's vehicle when the collider named ParkCube enters or leaves this trigger
 * volume. A deep zone kills any vehicle, while a regular zone spares one whose root object name
 * contains Dump.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{
    public Color color;
    public bool isDeepDeadZone;
    /// <summary>
    /// Draws the zone as a cube sized by its local scale, so it can be seen in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
    /// <summary>
    /// Enter and exit run the same checks, so crossing either boundary counts.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (isDeepDeadZone)
        {
            if (other.gameObject.name == "ParkCube")
            {
                CarParkGameRule.single.CarDead();
            }
        }
        else
        {
            if (other.gameObject.name == "ParkCube")
            {
                if (other.transform.root.name.Contains("Dump"))
                {
                    return;
                }
                CarParkGameRule.single.CarDead();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isDeepDeadZone)
        {
            if (other.gameObject.name == "ParkCube")
            {
                CarParkGameRule.single.CarDead();
            }
        }
        else
        {
            if (other.gameObject.name == "ParkCube")
            {
                if (other.transform.root.name.Contains("Dump"))
                {
                    return;
                }
                CarParkGameRule.single.CarDead();
            }
        }
    }
}
