// Stand-in for RCC's skidmarks (RCCSkidmarks): the strip of marks laid on the ground, kept as plain
// state. Each mark holds its two edge points, normal and strength and the index of the mark it joins
// (-1 starts a new strip); the marks go round a buffer of maxMarks, as the real strip's mesh does.
using System.Collections.Generic;
using UnityEngine;

public class RCCSkidmarks : MonoBehaviour
{
    public class Mark
    {
        public Vector3 left, right, normal;
        public float strength;
        public int lastIndex;
    }

    public int maxMarks = 1024;
    public float markWidth = 0.275f;
    public List<Mark> marks = new List<Mark>();
    int next;

    /// <summary>Lays a mark joined to lastIndex and returns its own index.</summary>
    public int AddSkidMark(Vector3 left, Vector3 right, Vector3 normal, float strength, int lastIndex)
    {
        Mark mark = new Mark { left = left, right = right, normal = normal, strength = Mathf.Clamp01(strength), lastIndex = lastIndex };
        int index = next;
        if (index < marks.Count)
            marks[index] = mark;
        else
            marks.Add(mark);
        next = (next + 1) % maxMarks;
        return index;
    }
}
