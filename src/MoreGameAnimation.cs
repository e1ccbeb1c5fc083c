/*
 * Each frame it mirrors the promotion switch onto two objects. While the promotion object is
 * shown, a timer runs in unscaled time, and once it passes timeDuration yoAnimation plays once.
 * EndPlayAnimation then resets the timer, clears isPlaying and shows the "yojoShake" tween, which
 * starts the next cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using PromotSystem;
using DG.Tweening;

public class MoreGameAnimation : MonoBehaviour
{
    public bool hasPromote;

    public GameObject hasObject;
    public GameObject noObject;
    public float timeDuration;

    public UiAnimation yoAnimation;

    float timer;
    bool isPlaying;

    void Start()
    {
        // Starting the timer at timeDuration makes the first animation play as soon as the object
        // is shown.
        timer = timeDuration;
    }

    void Update()
    {
        hasObject.SetActive(PromotSystemManagers.Instance().enablePromot);
        noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);

        if (hasObject.activeInHierarchy || hasObject.activeSelf)
        {
            // Unscaled time keeps the cycle running while the game's time scale is 0.
            timer += Time.unscaledDeltaTime;

            if (!isPlaying && timer > timeDuration)
            {
                isPlaying = true;
                UnityEngine.Events.UnityAction tempCallBack = null;

                // With loop 0 the animation's own completion callback ends the cycle; otherwise a
                // fixed 0.5 s delayed call below ends it.
                if (yoAnimation.loop == 0)
                {
                    tempCallBack = () => {
                        EndPlayAnimation();
                    };
                }
                yoAnimation.PlayOnce(tempCallBack, true);
                
                if (yoAnimation.loop != 0)
                {
                    DOVirtual.DelayedCall(0.5f, EndPlayAnimation);
                }
            }
        }
    }

    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;
        UITween.ShowTween("yojoShake");
    }
}
