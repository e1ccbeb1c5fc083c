// Stand-in for Curvy's control point (FluffyUnderware.Curvy.CurvySplineSegment): a child of its
// CurvySpline; Position is its world position; the segment it starts runs to the next control point.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public CurvySpline Spline { get { return transform.parent == null ? null : transform.parent.GetComponent<CurvySpline>(); } }

        public int ControlPointIndex { get { return Spline == null ? -1 : Spline.ControlPoints.IndexOf(this); } }

        public bool IsLastControlPoint { get { return Spline != null && ControlPointIndex == Spline.ControlPoints.Count - 1; } }

        /// <summary>The next control point of the spline, or null after the last.</summary>
        public CurvySplineSegment NextControlPoint
        {
            get { return IsLastControlPoint || Spline == null ? null : Spline.ControlPoints[ControlPointIndex + 1]; }
        }

        /// <summary>The length of the segment from here to the next control point (0 at the last).</summary>
        public float Length { get { return Spline == null ? 0f : Spline.SegmentLength(ControlPointIndex); } }
    }
}
