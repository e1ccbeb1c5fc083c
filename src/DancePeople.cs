/*
 * Plays a dance from a random point in the clip until WalkToTarget is called. Update then walks
 * the character along the waypoints, turning only around the vertical axis. On the final leg it
 * also climbs, and after reaching the last point it deactivates the object.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {
    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget;
    void Start() {
        PlayDance();
    }
    private void PlayDance() {
        // A random start time between 0 and 0.9 of the clip keeps several dancers out of step with
        // each other.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0f,0.9f));
    }
    public void WalkToTarget(Transform[] points) {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
        // A character on the positive local-x side of the last point starts at the second-to-last
        // point. Any other character is moved to the first point's x and z, then dropped onto
        // whatever a downward raycast hits.
        if(walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x > 0) {
            nowPoint = walkPoints.Length - 2;
        } else {
            transform.position = new Vector3(walkPoints[0].position.x,transform.position.y, walkPoints[0].position.z);
            RaycastHit hitInfo;
            if (Physics.Raycast(transform.position, -transform.up, out hitInfo)) {
                transform.position = hitInfo.point;
            }
        }
    }
    void SetSpeed() {
        GetComponent<Animator>().speed = 1f;
    }
	void Update () {
	    if (walkToTarget) {
            // ターゲットに向けて回転させる
            var lookAtRotation = transform.rotation;
            // Setting forward is only a way to find the yaw toward the waypoint. The rotation is
            // restored next, so the turn itself stays gradual and has no tilt.
            transform.forward = walkPoints[nowPoint].position - transform.position;
            var lookAtEulerAngle = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = lookAtRotation;

            // Turns at most 300 degrees per second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(lookAtEulerAngle), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1.0f * Time.deltaTime);
            if (nowPoint == walkPoints.Length - 1) {
                // On the final leg the character also rises by 0.5 units per second, to match the
                // uphill animation.
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }
            // Only horizontal distance counts, so a difference in height cannot stop the character
            // from reaching a waypoint.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f) {
                
                nowPoint++;
                if (nowPoint == walkPoints.Length-1) {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                    
                }
                if (nowPoint == walkPoints.Length) {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
