// Stand-in for Curvy (FluffyUnderware.Curvy), a spline library: a CurvySpline is the curve through its
// child control points (CurvySplineSegment components, in child order), a Catmull-Rom curve with one
// segment between each point and the next, in world space. TF runs 0..1 over the whole spline, a
// segment's share each; lengths come from samples along each segment, so a distance is turned into a TF
// through them. Extrusion points are given in the spline's local space, which ToWorldPosition turns back
// into world space. When a control point has moved, the spline refreshes before it answers, as Curvy's
// own update does.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        const int Samples = 20;

        [System.NonSerialized] List<CurvySplineSegment> points = new List<CurvySplineSegment>();
        [System.NonSerialized] List<Vector3> positions = new List<Vector3>();
        // The distance from the spline's start at each sample of each segment.
        [System.NonSerialized] List<float[]> distances = new List<float[]>();

        public List<CurvySplineSegment> ControlPoints { get { Check(); return points; } }
        public int Count { get { Check(); return points.Count > 1 ? points.Count - 1 : 0; } }
        public float Length { get { Check(); return distances.Count > 0 ? distances[distances.Count - 1][Samples] : 0f; } }
        public CurvySplineSegment FirstVisibleControlPoint { get { Check(); return points.Count > 0 ? points[0] : null; } }
        public CurvySplineSegment LastVisibleControlPoint { get { Check(); return points.Count > 0 ? points[points.Count - 1] : null; } }

        public void Refresh()
        {
            RefreshImmediately();
        }

        public void RefreshImmediately()
        {
            points.Clear();
            positions.Clear();
            distances.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment point = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (point != null)
                {
                    points.Add(point);
                    positions.Add(point.transform.position);
                }
            }
            float length = 0f;
            for (int s = 0; s + 1 < points.Count; s++)
            {
                float[] table = new float[Samples + 1];
                Vector3 last = SegmentPoint(s, 0f);
                table[0] = length;
                for (int k = 1; k <= Samples; k++)
                {
                    Vector3 p = SegmentPoint(s, k / (float)Samples);
                    length += (p - last).magnitude;
                    table[k] = length;
                    last = p;
                }
                distances.Add(table);
            }
        }

        void Check()
        {
            int count = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment point = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (point == null)
                    continue;
                if (count >= points.Count || points[count] != point || positions[count] != point.transform.position)
                {
                    RefreshImmediately();
                    return;
                }
                count++;
            }
            if (count != points.Count)
                RefreshImmediately();
        }

        /// <summary>The position at tf (0..1 over the whole spline).</summary>
        public Vector3 Interpolate(float tf)
        {
            Check();
            if (points.Count < 2)
                return points.Count == 1 ? positions[0] : transform.position;
            int segment;
            float f = LocalF(tf, out segment);
            return SegmentPoint(segment, f);
        }

        /// <summary>The direction of travel at tf, normalized.</summary>
        public Vector3 GetTangent(float tf)
        {
            Check();
            if (points.Count < 2)
                return transform.forward;
            int segment;
            float f = LocalF(tf, out segment);
            Vector3 p0, p1, p2, p3;
            Corners(segment, out p0, out p1, out p2, out p3);
            Vector3 t = (p2 - p0) * 0.5f + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * f + (p1 * 3f - p0 - p2 * 3f + p3) * (1.5f * f * f);
            return t.normalized;
        }

        /// <summary>The tf at a distance along the spline (clamped to 0..Length).</summary>
        public float DistanceToTF(float distance)
        {
            Check();
            if (distances.Count == 0)
                return 0f;
            distance = Mathf.Clamp(distance, 0f, Length);
            for (int s = 0; s < distances.Count; s++)
            {
                float[] table = distances[s];
                if (distance > table[Samples] && s < distances.Count - 1)
                    continue;
                for (int k = 1; k <= Samples; k++)
                {
                    if (distance <= table[k] || k == Samples)
                    {
                        float span = table[k] - table[k - 1];
                        float part = span > 0f ? Mathf.Clamp01((distance - table[k - 1]) / span) : 0f;
                        return (s + (k - 1 + part) / Samples) / distances.Count;
                    }
                }
            }
            return 1f;
        }

        public Vector3 InterpolateByDistance(float distance)
        {
            return Interpolate(DistanceToTF(distance));
        }

        /// <summary>The control point that starts the segment at tf.</summary>
        public CurvySplineSegment TFToSegment(float tf)
        {
            Check();
            if (points.Count < 2)
                return points.Count == 1 ? points[0] : null;
            int segment;
            LocalF(tf, out segment);
            return points[segment];
        }

        /// <summary>The point at tf moved radius away from the curve, at angle degrees around its tangent
        /// from the side that faces up, in the spline's local space (as Curvy gives it).</summary>
        public Vector3 GetExtrusionPoint(float tf, float radius, float angle)
        {
            Vector3 tangent = GetTangent(tf);
            Vector3 up = Vector3.Cross(tangent, Vector3.Cross(Vector3.up, tangent)).normalized;
            Vector3 point = Interpolate(tf) + Quaternion.AngleAxis(angle, tangent) * up * radius;
            return transform.InverseTransformPoint(point);
        }

        /// <summary>A point in the spline's local space, in world space.</summary>
        public Vector3 ToWorldPosition(Vector3 localPosition)
        {
            return transform.TransformPoint(localPosition);
        }

        /// <summary>The length of the segment that starts at the control point of this index.</summary>
        public float SegmentLength(int index)
        {
            Check();
            if (index < 0 || index >= distances.Count)
                return 0f;
            return distances[index][Samples] - distances[index][0];
        }

        float LocalF(float tf, out int segment)
        {
            float t = Mathf.Clamp01(tf) * distances.Count;
            segment = Mathf.Min((int)t, distances.Count - 1);
            return t - segment;
        }

        void Corners(int s, out Vector3 p0, out Vector3 p1, out Vector3 p2, out Vector3 p3)
        {
            p1 = positions[s];
            p2 = positions[s + 1];
            p0 = s > 0 ? positions[s - 1] : p1;
            p3 = s + 2 < positions.Count ? positions[s + 2] : p2;
        }

        Vector3 SegmentPoint(int s, float f)
        {
            Vector3 p0, p1, p2, p3;
            Corners(s, out p0, out p1, out p2, out p3);
            return (p1 * 2f + (p2 - p0) * f + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (f * f) + (p1 * 3f - p0 - p2 * 3f + p3) * (f * f * f)) * 0.5f;
        }
    }
}
