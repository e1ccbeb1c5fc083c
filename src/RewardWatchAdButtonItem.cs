/*
 * Drives a watch-ad button from reward-ad readiness. Update polls SDKManager every frame and calls
 * SetAdState only when the result differs from the last applied state. SetAdState swaps the texts
 * and the sprite. A click runs either the available or the unavailable callbacks, using the last
 * polled flag. The completion hook inherited from SDKComponent runs the finish callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardWatchAdButtonItem : SDKComponent {
    public bool adStateFlag;

    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;

    public Sprite availableSprite;
    public Sprite noAvailableSprite;

    public System.Action availableAction;
    public System.Action noAvailableAction;
    public System.Action finishWatchAdAction;

    public System.Action<RewardWatchAdButtonItem> availableActionButton;
    public System.Action<RewardWatchAdButtonItem> noAvailableActionButton;
    public System.Action<RewardWatchAdButtonItem> finishWatchAdActionButton;

    public bool preAdStateFalg = true;

    public bool showNoVailableAdDialog = true;

    /// <summary>
    /// This applies the serialized adStateFlag before the first poll, so the button shows that
    /// state until Update runs.
    /// </summary>
    void Awake()
    {
        SetAdState();
    }

    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        // preAdStateFalg is the state last applied by SetAdState, so the UI is rebuilt only when
        // readiness changes.
        if(preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if(adStateNoAvailableText != null)
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        if (adStateAvailableText != null)
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        if(adStateImage != null)
        {
            if(adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else 
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // The two sprites may differ in size, so the image is resized to whichever one was
            // assigned.
            adStateImage.SetNativeSize();
        }
        preAdStateFalg = adStateFlag;
    }

    /// <summary>
    /// 点击事件监听
    /// </summary>
    public void OnClickWatchVideo()
    {
        // Each plain Action and its button-typed twin both fire when set; the twin receives this
        // item so one handler can serve several buttons.
        if (adStateFlag)
        {
            if (availableAction != null)
                availableAction();
            if (availableActionButton != null)
                availableActionButton(this);
        }
        else
        {
            if (noAvailableAction != null)
                noAvailableAction();
            if (noAvailableActionButton != null)
                noAvailableActionButton(this);
            // The connection dialog appears only when showNoVailableAdDialog is set, after the
            // unavailable callbacks have run.
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }
        }
    }
    /// <summary>
    /// 点击事件监听
    /// </summary>
    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Please check your internet connection", string.Empty, true, string.Empty);
    }

    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
            finishWatchAdAction();
        if (finishWatchAdActionButton != null)
            finishWatchAdActionButton(this);
    }
}
