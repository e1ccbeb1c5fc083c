/*
 * Drives Animator IK goals and hints from inspector lists, where each entry pairs a goal or hint
 * with a target transform and a weight. The IK callback walks every goal entry and then every hint
 * entry, either pinning the limb to its target or setting its weight to zero. Start hides the goal
 * targets' mesh renderers, and the context menu can show them again. The Set...Weight methods
 * change stored weights, which take effect on the next IK callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class IKConfigure
{
    public bool ikActive = false;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1;
}
[System.Serializable]
public class IKHintConfigure
{
    public bool ikActive = false;
    public AvatarIKHint targetIkHint;
    public Transform targetTransform;
    public float weight = 1;
}
[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the inspector, because RequireComponent only guarantees that an Animator
    /// exists. The IK callback does nothing while this is null.
    /// </summary>
    public Animator animator;
    public List<IKConfigure> iKConfigures = new List<IKConfigure>();
    public List<IKHintConfigure> iKHintConfigures = new List<IKHintConfigure>();
    // Start is called before the first frame update
    void Start()
    {
        DisableRender();
    }
    [ContextMenu("DisableRender")]
    public void DisableRender()
    {
        ToggleTargetTransformRender(false);
        
    }
    [ContextMenu("EnableRender")]
    public void EnableRender()
    {
        ToggleTargetTransformRender(true);
    }

    /// <summary>
    /// Only goal entries are visited. Entries with no target are skipped, and targets without a
    /// MeshRenderer are left alone.
    /// </summary>
    void ToggleTargetTransformRender(bool flag)
    {
        for(int index = 0; index < iKConfigures.Count; index++)
        {
            if (iKConfigures[index].targetTransform == null)
            {
                continue;
            }
            MeshRenderer childMeshRenderer = iKConfigures[index].targetTransform.GetComponent<MeshRenderer>();
            if (childMeshRenderer != null)
            {
                childMeshRenderer.enabled = flag;
            }
        }
    }

    void OnAnimatorIK()
    {
        if (animator != null)
        {

            for (int index = 0; index < iKConfigures.Count; index++)
            {
                OnAnimatorIK(iKConfigures[index]);
            }

            for (int index = 0; index < iKHintConfigures.Count; index++)
            {
                OnAnimatorIKHint(iKHintConfigures[index]);
            }

        }
    }
    public void OnAnimatorIK(IKConfigure configure)
    {
        // An inactive entry, or one without a target, gets zero position and rotation weight, so
        // its goal no longer pulls the limb away from the animation.
        if (configure.ikActive && configure.targetTransform != null)
        {
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
        }
        else
        {
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }

    public void OnAnimatorIKHint(IKHintConfigure hintConfigure)
    {
        // Hints carry only a position, so only the position weight is set. A missing target or an
        // inactive entry drops that weight to zero.
        if (hintConfigure.ikActive && hintConfigure.targetTransform != null)
        {
            animator.SetIKHintPosition(hintConfigure.targetIkHint, hintConfigure.targetTransform.position);
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, hintConfigure.weight);
        }
        else
        {
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, 0);
        }
    }

    public void SetIkControlWeight(float targetWeight)
    {
        for(int index = 0; index < iKConfigures.Count; index++)
        {
            iKConfigures[index].weight = targetWeight;
        }
    }
    /// <summary>
    /// Updates every entry for the given goal, not just the first, so duplicate entries for one
    /// goal end up with the same weight.
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk, float targetWeight)
    {
        for (int index = 0; index < iKConfigures.Count; index++)
        {
            if (iKConfigures[index].targetIk == targetIk)
            {
                iKConfigures[index].weight = targetWeight;
            }
        }
    }

    public void SetIkHintControlWeight(float targetWeight)
    {
        for (int index = 0; index < iKHintConfigures.Count; index++)
        {
            iKHintConfigures[index].weight = targetWeight;
        }
    }
    public void SetTargetIkHintControlWeight(AvatarIKHint targetIkHint, float targetWeight)
    {
        for (int index = 0; index < iKHintConfigures.Count; index++)
        {
            if (iKHintConfigures[index].targetIkHint == targetIkHint)
            {
                iKHintConfigures[index].weight = targetWeight;
            }
        }
    }
}
