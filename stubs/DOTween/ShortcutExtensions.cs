// Stand-in for DOTween's shortcut methods on the engine's Transform, Material, Light, Image and
// CanvasGroup that the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, target);
        }

        static Tweener Float(UnityEngine.Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTween.Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, target);
        }

        static Tweener Tint(UnityEngine.Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return DOTween.Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, target);
        }

        /// <summary>
        /// Snapping is ignored here and in DOMoveX, DOMoveY and DOLocalMove. In DOTween, true
        /// rounds each tweened value to a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, v => target.position = new Vector3(v, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, v => target.position = new Vector3(target.position.x, v, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, v => target.localScale = new Vector3(target.localScale.x, v, target.localScale.z), endValue, duration);
        }

        /// <summary>Fast: to the Euler angles by the shortest way; LocalAxisAdd: adds the angles around the local axes.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion from = Quaternion.identity;
                return Vector(target, () => { from = target.localRotation; return Vector3.zero; }, v => target.localRotation = from * Quaternion.Euler(v), endValue, duration);
            }
            return DOTween.Make(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, f) => a + new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)) * f, (a, b) => a + b, target);
        }

        /// <summary>To the local Euler angles by the shortest way.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, f) => a + new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)) * f, (a, b) => a + b, target);
        }

        static float Turn(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Tint(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return Tint(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }
    }
}
