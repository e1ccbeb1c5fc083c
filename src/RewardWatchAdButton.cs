/*
 * Keeps a reward-ad button's texts and image in step with whether the SDK reports a reward ad as
 * ready. Update polls that every frame and redraws only when the answer changes. A click runs the
 * available or unavailable callbacks, in both plain and button-taking forms. A completed ad runs
 * the finish callbacks. The class never requests an ad itself; that is left to whatever is
 * attached to the callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardWatchAdButton : SDKComponent
{
    public bool adStateFlag;

    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;

    public Sprite availableSprite;
    public Sprite noAvailableSprite;

    public Action availableAction;
    public Action noAvailableAction;
    public Action finishWatchAdAction;

    public Action<RewardWatchAdButton> availableActionButton;
    public Action<RewardWatchAdButton> noAvailableActionButton;
    public Action<RewardWatchAdButton> finishWatchAdActionButton;

    /// <summary>
    /// Holds the last drawn state. SetAdState copies adStateFlag into it, so Update redraws only
    /// when readiness flips.
    /// </summary>
    public bool preAdStateFalg = true;

    public bool showNoVailableAdDialog = true;

    void Awake()
    {
        // Awake draws with adStateFlag's serialized value, before Update has polled the SDK for
        // the first time.
        SetAdState();
    }



    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }

        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }

        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizing to the sprite's own size lets the two sprites differ in size.
            adStateImage.SetNativeSize();
        }

        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }

            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }

            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }

            // With showNoVailableAdDialog off, only the callbacks run and no info window appears.
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }
        }
    }

    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Please check your internet connection", string.Empty, true, string.Empty);
    }

    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }

        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }
}
