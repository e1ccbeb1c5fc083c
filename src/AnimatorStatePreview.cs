/*
 * Plays or cross-fades named states on an assigned Animator, with state names and clips kept in
 * inspector lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using Util;
public class AnimatorStatePreview : MonoBehaviour
{
    public Animator targetAnimator;
    public List<string> stateList = new List<string>();
    public List<AnimationClip> animationClips = new List<AnimationClip>();

    public float crossfadeTime = 0.5f;

    /// <summary>
    /// Switches to the state at once, with no blend.
    /// </summary>
    public void PlayState(string stateName)
    {
        targetAnimator.Play(stateName);
    }

    /// <summary>
    /// Blends from the current state into stateName over transitionDuration. crossfadeTime is not
    /// read here, so callers pass the duration themselves.
    /// </summary>
    public void CrossState(string stateName,float transitionDuration)
    {
        targetAnimator.CrossFade(stateName, transitionDuration);
    }

    public static List<T> GetSelectedTypeObject<T>() where T : UnityEngine.Object
    {
        return new List<T>();
    }

    static string GetFileName(string source)
    {
        if (source.LastIndexOf("/") != -1)
            source = source.Substring(source.LastIndexOf("/") + 1);
        else if (source.LastIndexOf("\\") != -1)
            source = source.Substring(source.LastIndexOf("\\") + 1);
        return source;
    }
}
