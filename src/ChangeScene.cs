using UnityEngine;
using DG.Tweening;

/// <summary>
/// Changes to another scene behind a fade: the screen fades out over half the time, the scene loads
/// and it fades back in. lastSceneName keeps the scene that was left.
/// </summary>
public class ChangeScene
{
    public static string lastSceneName;

    public static void StartChange(string sceneName)
    {
        StartChange(sceneName, 1f);
    }

    public static void StartChange(string sceneName, float time)
    {
        lastSceneName = Application.loadedLevelName;
        FadeEffect.DoFade(time / 2, null, null, 0);
        DOVirtual.DelayedCall(time / 2, () => Application.LoadLevel(sceneName));
    }
}
