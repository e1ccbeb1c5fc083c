/*
 * Flipbook that shows one child transform at a time by scaling it to one and every other frame to
 * zero. It advances on a countdown of frameInterval seconds in scaled or unscaled time. Start
 * disables the component when the list is empty and otherwise shows frame 0. GetFrames rebuilds
 * the list from framesParent's children in sibling order.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameImageAnimation : MonoBehaviour
{
    public bool ignoreTimeScale;
    public float frameInterval;
    public float nextLeftTime;
    public int currentStateIndex;
    public Transform framesParent;
    public List<Transform> frames = new List<Transform>();
    // Start is called before the first frame update
    void Start()
    {
        if (frames.Count < 1)
        {
            enabled = false;
        }
        else
        {
            // Starting at -1 makes the first NextFrameState land on index 0.
            currentStateIndex = -1;
            NextFrameState();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ignoreTimeScale)
        {
            nextLeftTime -= Time.unscaledDeltaTime;
        }
        else
        {
            nextLeftTime -= Time.deltaTime;
        }

        // The countdown resets to the full interval, so at most one frame advances per Update and
        // any overshoot below zero is dropped.
        if (nextLeftTime <= 0)
        {
            NextFrameState();

        }
    }

    [ContextMenu("NextFrameState")]
    public void NextFrameState()
    {
        // Wraps with modulo; with 4 frames, index 3 goes to 0.
        SetFrameIndex((currentStateIndex + 1) % frames.Count);
        nextLeftTime = frameInterval;
    }


    public void SetFrameIndex(int targetIndex)
    {
        currentStateIndex = targetIndex;

        for (int i = 0; i < frames.Count; i++)
        {
            frames[i].localScale = Vector3.zero;
        }

        // An out-of-range index leaves every frame hidden.
        if (targetIndex >= 0 && targetIndex < frames.Count)
        {
            frames[targetIndex].localScale = Vector3.one;
        }

    }

    [ContextMenu("GetFrames")]
    public void GetFrames()
    {
        frames.Clear();

        for (int i = 0; i < framesParent.childCount; i++)
        {
            frames.Add(framesParent.GetChild(i));
        }
        frames.Sort((a, b) => { return a.GetSiblingIndex() - b.GetSiblingIndex(); });

    }
}
