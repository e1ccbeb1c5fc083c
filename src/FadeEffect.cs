using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Fades the screen to black over fadeTime, calls methodName on target (when there is a target),
/// waits waitTime and fades back in. It runs on unscaled time and survives a scene change.
/// </summary>
public class FadeEffect
{
    public static void DoFade(float fadeTime, GameObject target, string methodName, float waitTime)
    {
        GameObject fade = new GameObject("FadeEffect");
        Object.DontDestroyOnLoad(fade);
        Image black = fade.AddComponent<Image>();
        black.color = new Color(0, 0, 0, 0);
        black.DOFade(1, fadeTime).SetUpdate(true).OnComplete(() =>
        {
            if (target != null)
            {
                target.SendMessage(methodName);
            }
            black.DOFade(0, fadeTime).SetDelay(waitTime).SetUpdate(true).OnComplete(() => Object.Destroy(fade));
        });
    }
}
