/*
 * Swaps itself for a copy of replaceObj that keeps the same position, rotation and parent.
 */
using UnityEngine;

public class Replace : MonoBehaviour
{
    public GameObject replaceObj;

	// Use this for initialization
	void Awake ()
    {
       GameObject a =  Instantiate(replaceObj, transform.position, transform.rotation);
        a.transform.parent = transform.parent;
        Destroy(gameObject);
	}
}
