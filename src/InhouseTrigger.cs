/*
 * Hides hideObject while an object tagged Player is inside this trigger, and shows it again when
 * the Player leaves.
 */
using UnityEngine;

public class InhouseTrigger : MonoBehaviour
{
    public GameObject hideObject;

    public  void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            hideObject.SetActive(false);
        }
    }

    public  void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            hideObject.SetActive(true);
        }
    }
}
