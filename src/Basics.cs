using DG.Tweening;
using UnityEngine;

// Just 2 very basic tween examples (remember to import DOTween namespace)
public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    /// <summary>
    /// Loops of -1 repeat forever. Yoyo moves back and forth between the start and the start plus
    /// (-2, 2, 0).
    /// </summary>
    void Start()
    {
        // Initialize without recycling tweens, with safe mode on, logging only errors
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        // Relative movement of cubeA by (-2, 2, 0). Loop with Yoyo.
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // Same as above but using an external setter
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
    }
}
