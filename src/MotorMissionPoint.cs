/*
 * Both gizmo hooks call DrawGizmos, whose body is empty, so nothing is drawn.
 */
using UnityEngine;
using Pathfinding;

public class MotorMissionPoint : MonoBehaviour {

    void OnDrawGizmos()
    {
        DrawGizmos(false);
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(true);
    }
    void DrawGizmos(bool selected)
    {
    }
}
