// Stand-in for eeGames.Widget's UITween: a UI element's show/hide tween, found by its key. Show moves
// the element to its shown local position and Hide to its hidden one over duration, on unscaled time
// (the UI also plays while the game is paused); SetShow, SetTweenTarget and SetTweenHide place it at once.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace eeGames.Widget
{
    public class UITween : MonoBehaviour
    {
        static readonly List<UITween> all = new List<UITween>();

        public string key;
        public Vector3 showPosition;
        public Vector3 hidePosition;
        public float duration = 0.3f;

        static UITween() { Engine.AddResetter(all.Clear); }

        void Awake() { all.Add(this); }
        void OnDestroy() { all.Remove(this); }

        public void Show()
        {
            gameObject.SetActive(true);
            transform.DOLocalMove(showPosition, duration).SetUpdate(true);
        }

        public void Hide() { transform.DOLocalMove(hidePosition, duration).SetUpdate(true); }

        /// <summary>Makes the element ready to show: active, at its hidden position.</summary>
        public void SetShow()
        {
            gameObject.SetActive(true);
            transform.localPosition = hidePosition;
        }

        public static void ShowTween(string key) { foreach (UITween t in Keyed(key)) t.Show(); }
        public static void HideTween(string key) { foreach (UITween t in Keyed(key)) t.Hide(); }

        public static void SetTweenTarget(string key)
        {
            foreach (UITween t in Keyed(key))
            {
                t.gameObject.SetActive(true);
                t.transform.localPosition = t.showPosition;
            }
        }

        public static void SetTweenHide(string key) { foreach (UITween t in Keyed(key)) t.transform.localPosition = t.hidePosition; }

        static List<UITween> Keyed(string key) { return all.FindAll(t => t != null && t.enabled && t.key == key); }
    }
}
