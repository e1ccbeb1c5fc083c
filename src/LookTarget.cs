/*
 * Places an object at an offset from positionTarget, aims it at target with an extra rotation, and
 * can stretch it along Z to reach the target. It also runs in the editor unless executeInEditMode
 * is false.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookTarget : MonoBehaviour
{
    public Transform target;
    public Transform positionTarget;
    public Vector3 positionOffset;
    public Vector3 rotateOffeset;
    public bool scaleZ = false;
    public float unitLength = 1;
    public bool executeInEditMode = true;
    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {
        if (executeInEditMode || Application.isPlaying)
        {
            this.transform.position = positionTarget.TransformPoint(positionOffset);
            this.transform.LookAt(target);
            this.transform.Rotate(rotateOffeset);
            if (scaleZ)
            {
                // The Z scale counts unit lengths to the target: 4 units away with unitLength 2
                // gives a scale of 2.
                this.transform.localScale = new Vector3(1, 1, Vector3.Distance(target.position, transform.position) / unitLength);
            }
        }
    }
}
