/*
 * Removes selector results whose local position, rotation or scale component fails a comparison
 * with targetValue. Each context menu command tests one axis of one property and keeps a result
 * only when CompareFloat returns true for it, with flag choosing equality, greater-than or
 * less-than. It has no CullResult override, so it acts only when one of these commands is invoked.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class  SelectorTransformCondition : SelectorCondition
{
    /// <summary>
    /// Value each tested component is compared with, in that component's units, such as degrees for
    /// rotation.
    /// </summary>
    public float targetValue;
    /// <summary>
    /// 0 ==, 1 >, -1 <
    /// </summary>
    public int flag;

    void Start ()
    {
    }

    void Update ()
    {

    }

    [ContextMenu("CullTranformLocalPositionX")]
    public void CullTranformLocalPositionX ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Example: flag 1 and targetValue 2 keep results with local x above 2; an x of exactly
            // 2 is removed.
            if (!CompareFloat (targetSelector.results [i].transform.localPosition.x, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalPositionY")]
    public void CullTranformLocalPositionY ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localPosition.y, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalPositionZ")]
    public void CullTranformLocalPositionZ ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localPosition.z, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalRotationX")]
    public void CullTranformLocalRotationX ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Rotation is read as Euler angles, which Unity reports in the 0 to 360 range, so a
            // rotation of -10 degrees compares as 350.
            if (!CompareFloat (targetSelector.results [i].transform.localRotation.eulerAngles.x, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalRotationY")]
    public void CullTranformLocalRotationY ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localRotation.eulerAngles.y, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalRotationZ")]
    public void CullTranformLocalRotationZ ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localRotation.eulerAngles.z, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalScaleX")]
    public void CullTranformLocalScaleX ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Only local scale is tested, not the object's world scale.
            if (!CompareFloat (targetSelector.results [i].transform.localScale.x, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalScaleY")]
    public void CullTranformLocalScaleY ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localScale.y, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    [ContextMenu("CullTranformLocalScaleZ")]
    public void CullTranformLocalScaleZ ()
    {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!CompareFloat (targetSelector.results [i].transform.localScale.z, targetValue, flag)) {
                targetSelector.results.RemoveAt (i);
                i--;
            }
            
        }
    }

    /// <summary>
    /// Returns true for a == b with flag 0, a &gt; b with flag 1 and a &lt; b with flag -1; any
    /// other flag returns false, so a cull command would then remove every result.
    /// </summary>
    public bool CompareFloat (float a, float b, int flag)
    {
        bool result = false;
        if (flag == 0) {
            // Exact float equality: 1.0000001 does not equal 1, so flag 0 matches only values set
            // exactly.
            if (a == b) {
                result = true;
            }
            
        } else if (flag == 1) {
            if (a > b) {
                result = true;
            }
            
        } else if (flag == -1) {
            if (a < b) {
                result = true;
            }
            
        }
        
        return result;
    }



}
