/*
 * Points a marker at a target on the horizontal plane and keeps it at an offset from a followed
 * object. It hides the marker by scaling it to zero when the target is missing or close. Update
 * does all the work each frame, and isloaderTarget picks which offset applies.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
    public Transform target;
    public Transform followtarget;
    public bool isloaderTarget;
    float height = 1.24F;
    public Vector3 offset=Vector3.zero;
    public Vector3 loaderOffset = Vector3.zero;

    void Awake() {
        // Reparents the arrow to its root's parent so it no longer moves with its prefab root.
        this.transform.parent = this.transform.root.parent;
    }
    void GetPlayer() {
        followtarget = GameObject.FindGameObjectWithTag("Player").transform;
    }
    public void Update() {
        if (target == null)
        {
            this.transform.localScale = Vector3.zero;
            return;
        }
        this.transform.LookAt(target);
        // Keeps only the yaw so the arrow stays level.
        this.transform.eulerAngles = new Vector3(0,this.transform.eulerAngles.y,0);
        if (followtarget != null)
        {
            if (isloaderTarget)
            {
                this.transform.position = followtarget.transform.TransformPoint(loaderOffset);
            }
            else
            {
                this.transform.position = followtarget.transform.TransformPoint(offset);
            }
        }
        Vector3 p1 = this.transform.position;
        Vector3 p2 = target.position;
        p1.y = 0;
        p2.y = 0;
        // The distance ignores height. An arrow at (0,5,0) and a target at (6,0,8) are exactly 10
        // apart, which is not below 10, so the arrow shows.
        if (Vector3.Distance(p1, p2) < 10)
        {

            this.transform.localScale = Vector3.zero;

        }
        else
        {
            this.transform.localScale = Vector3.one;
        }
    }
}
