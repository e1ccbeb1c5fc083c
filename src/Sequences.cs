using DG.Tweening;
using UnityEngine;

// Some basic examples using determinate sequences
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        // Duration(true) is read when Insert is called, which is 2 s (1 s for move and rotate, 1 s
        // for scale). Four yoyo loops then run for 8 s in total.
        mySequence
            .Append(target.DOMoveY(2f, 1)) // Start by moving Y up (this is INSIDE the sequence, so it won't start by itself)
            .Join(target.DORotate(new Vector3(0, 135, 0), 1)) // Rotate (and join to the first tween, so they'll happen together)
            .Append(target.DOScaleY(0.2f, 1)) // Then scale Y down
            .Insert(0, target.DOMoveX(4f, mySequence.Duration(true)).SetRelative()) // Move X at the same time AND FOR THE SAME DURATION AS THE WHOLE SEQUENCE (even if it changes)
            .SetLoops(4, LoopType.Yoyo); // Loop four times, will take the total duration of the sequence
    }
}
