using DG.Tweening;
using UnityEngine;

/// <summary>
/// One day of the daily bonus window: the taken mark shows once the day's reward is taken, and today's
/// entry pops up when the window opens.
/// </summary>
public class DayItem : MonoBehaviour {
    public GameObject hasGet;

    public void SetToHasGet () {
        hasGet.SetActive(true);
    }

    public void ShowAnimate () {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }
}
