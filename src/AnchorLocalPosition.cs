/*
 * Scales this object's local position component by component with anchorValue, then moves each
 * direct child back by the resulting world offset, so the children keep their world positions.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnchorLocalPosition : MonoBehaviour
{
    public Vector3 anchorValue = Vector3.zero;

    [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
    public void SetToAnchorPositionWithoutChangeChildren()
    {
        Vector3 targetPosition = transform.position;

        Vector3 targetLocalPosition = transform.localPosition;
        targetLocalPosition.x *= anchorValue.x;
        targetLocalPosition.y *= anchorValue.y;
        targetLocalPosition.z *= anchorValue.z;
        transform.localPosition = targetLocalPosition;

        // World displacement caused by the rescale. For example, local (2,4,0) with anchorValue
        // (0.5,1,1) becomes (1,4,0), and every child is shifted by the opposite of that move.
        Vector3 changedPosition = transform.position - targetPosition;

        for(int index = 0; index < transform.childCount; index++)
        {
            Transform childTransform = transform.GetChild(index);
            childTransform.transform.position -= changedPosition;
        }
    }
}
