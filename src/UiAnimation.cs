using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Flip-book on an Image, played on demand. With loop 0 a play stops on the last sprite and calls
/// back; otherwise the sprites repeat until the next play.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public Image image;
    public List<Sprite> sprites = new List<Sprite>();
    public float frameInterval = 0.1f;
    public int loop;
    public int currentIndex;
    bool isPlaying;
    bool ignoreTimeScale;
    float nextLeftTime;
    UnityAction callBack;

    public void PlayOnce(UnityAction callBack, bool ignoreTimeScale)
    {
        this.callBack = callBack;
        this.ignoreTimeScale = ignoreTimeScale;
        isPlaying = true;
        SetIndex(0);
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        nextLeftTime -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (nextLeftTime > 0)
        {
            return;
        }
        if (currentIndex + 1 < sprites.Count)
        {
            SetIndex(currentIndex + 1);
        }
        else if (loop != 0)
        {
            SetIndex(0);
        }
        else
        {
            isPlaying = false;
            if (callBack != null)
            {
                callBack();
            }
        }
    }

    void SetIndex(int index)
    {
        currentIndex = index;
        if (index < sprites.Count)
        {
            image.sprite = sprites[index];
        }
        nextLeftTime = frameInterval;
    }
}
