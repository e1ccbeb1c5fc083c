/*
 * Tracks whether a good has dropped or reached the unload area, and damps sudden speed jumps on
 * its Rigidbody. Both flags spread by contact: touching "Floor" sets drop, and touching another
 * good copies that good's drop and unload state.
 */
using UnityEngine;

public class GoodsControl : MonoBehaviour {

    public bool inUnloadArea = false;
    public bool drop=false;
    void Start()
    {
    }

    private float speedChangeLimie = 10;
    public Vector3 oldSpeed = Vector3.zero;
    // Update is called once per frame
    void Update()
    {
    }
    void FixedUpdate()
    {
    
        // Compares speeds between physics steps. A change from 2 to 15 differs by 13, which is
        // above the limit of 10, so the previous velocity is restored.
        if (Mathf.Abs(oldSpeed.magnitude - this.GetComponent<Rigidbody>().velocity.magnitude) > speedChangeLimie)
        {
            this.GetComponent<Rigidbody>().velocity = oldSpeed;
        }
        // Stored after any correction, so the next step compares against the value actually kept.
        oldSpeed = this.GetComponent<Rigidbody>().velocity;
    }
    void OnCollisionEnter(Collision collision)
    {
        int rdIndex = Random.Range(0, 50);
        if (collision.gameObject.name == "Floor")
        {
            drop = true;
        }
        else if (collision.gameObject.name == "Good")
        {
            // The flags only ever go from false to true here.
            if (collision.gameObject.GetComponent<GoodsControl>().drop) {
                drop = true;
            }
            if (collision.gameObject.GetComponent<GoodsControl>().inUnloadArea)
            {
                inUnloadArea = true;
                drop = true;
            }
           
            
            if (rdIndex <= 5)
            {
            }

        }
        else if (collision.gameObject.name == "Car")
        {
            if (rdIndex <= 5)
            {
            }
        }
    }
}
