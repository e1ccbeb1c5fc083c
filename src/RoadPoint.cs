/*
 * A road point that removes itself at Start. On touching another point while it has no next, it
 * takes over that point's next link and destroys it.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
    void Start()
    {
        Destroy(gameObject);

    }
    void LoadCar()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnDrawGizmos()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (this.next == null)
        {
            if (other.GetComponent<RoadPoint>())
            {
                // Splices out the touched point: A with no next, touching B whose next is C, ends
                // with A.next as C and B destroyed.
                this.next = other.GetComponent<RoadPoint>().next;

                Destroy(other.gameObject);
            }
        }
    }
}
