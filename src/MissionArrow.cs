/*
 * On each LateUpdate the arrow moves to target and turns on the ground plane toward lookTarget. It
 * is hidden with zero scale when lookTarget is null, when show is off, or when the horizontal
 * distance falls outside minDitance to maxDitance.
 */
using UnityEngine;


public class MissionArrow : MonoBehaviour
{
    public Transform target;
    public Transform lookTarget;
    public float value1 = 15, value2 = 20;
    public Vector3 angleOffset;
    public Material arrowMat;

    public bool show=true;

    public float maxDitance=5000;
    public float minDitance=20;
    // Use this for initialization
    void Start()
    {

    }
    public void ChangeColor(Color color)
    {
        arrowMat.SetColor("_Color", color);
    }
    private Vector3 point;
    private Vector3 point2;
    void LateUpdate()
    {
        if (lookTarget == null)
        {
            transform.localScale = Vector3.zero;
            return;
        }
        transform.position = target.position;
        transform.LookAt(lookTarget.transform.position);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
        transform.Rotate(angleOffset);

        point = lookTarget.transform.position;
        point.y = transform.position.y;

        if (Vector3.Distance(point, transform.position) < minDitance||Vector3.Distance(point, transform.position) >maxDitance )
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }

        if (!show)
        {
            transform.localScale = Vector3.zero;
        }
        point = target.forward;
        point.y = 0;
        point = point.normalized;
        point2 = transform.forward;
        point2.y = 0;
        point2 = point2.normalized;
        // Sets the tilt from the angle between the arrow and the target's forward direction; the
        // next frame's Rotate applies it. Facing the same way gives angle -90 and result 1, so x
        // is value1 (15) and z is 0. Perpendicular gives result 0, so x is 0 and z is value2 (20).
        float angle = Vector3.Angle(point, point2) - 90;
        float result = Mathf.Abs(angle) / 90;
        angleOffset.x = result * value1;
        angleOffset.z = (1 - result) * value2;
    }
}
