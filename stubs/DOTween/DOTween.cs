// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens run on the engine stand-in's
// frames over their duration, with the eases the game names, delay, loops (restart, yoyo), relative
// values, unscaled time by SetUpdate(true) and OnComplete; sequences place tweens by Append, Join and
// Insert. Tweens advance after the frame's Update; a tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InOutSine, OutQuad, OutExpo, OutBack, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal float duration, delay, delayElapsed, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool unscaled, relative, started, complete, hasTarget;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;
        internal Sequence owner;

        /// <summary>The length of one loop, or of all loops (infinite loops give infinity).</summary>
        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal abstract void Startup();
        internal abstract void Apply(float fraction);

        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            Goto(elapsed);
            if (loops >= 0 && elapsed >= duration * loops)
            {
                complete = true;
                if (onComplete != null) onComplete();
            }
        }

        /// <summary>Sets the values at a time from the start of the first loop.</summary>
        internal void Goto(float time)
        {
            // A duration of zero or less never applies the end value in this stub. DOTween sets a
            // zero-length tween straight to its end value.
            if (duration <= 0f) return;
            int loop = (int)(time / duration);
            float position = time - loop * duration;
            if (loops >= 0 && time >= duration * loops)
            {
                loop = loops - 1;
                position = duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = duration - position;
            Apply(Evaluate(ease, position / duration));
        }

        static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.OutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> set;

        internal override void Startup() { begin(); }
        internal override void Apply(float fraction) { set(fraction); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        public Sequence Append(Tween t) { return Place(duration, t); }
        public Sequence Join(Tween t) { return Place(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t) { return Place(atPosition, t); }

        Sequence Place(float at, Tween t)
        {
            t.owner = this;
            DOTween.tweens.Remove(t);
            lastStart = at;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            items.Sort((a, b) => a.Key.CompareTo(b.Key));
            duration = Math.Max(duration, at + t.Duration());
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float fraction)
        {
            float time = fraction * duration;
            bool forward = time >= lastTime;
            lastTime = time;
            for (int i = 0; i < items.Count; i++)
            {
                KeyValuePair<float, Tween> item = items[forward ? i : items.Count - 1 - i];
                Tween t = item.Value;
                if (time < item.Key && !t.started) continue;
                if (!t.started)
                {
                    t.started = true;
                    t.Startup();
                }
                t.Goto(Mathf.Clamp(time - item.Key, 0f, t.Duration()));
            }
        }

        float lastTime;
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.AddUpdater(Update);
            Engine.AddResetter(tweens.Clear);
        }

        /// <summary>
        /// All three arguments are ignored and nothing is set up. DOTween's Init applies the
        /// recycling, safe mode and log settings it is given.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

        public static Sequence Sequence() { return Add(new Sequence { ease = Ease.Linear }, null); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, null);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, null);
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, UnityEngine.Object target)
        {
            T from = default(T), to = endValue;
            Tweener t = new Tweener { duration = duration, ease = Ease.OutQuad };
            t.begin = () =>
            {
                from = getter();
                to = t.relative ? add(from, endValue) : endValue;
            };
            t.set = f => setter(lerp(from, to, f));
            return Add(t, target);
        }

        internal static T Add<T>(T t, UnityEngine.Object target) where T : Tween
        {
            t.target = target;
            t.hasTarget = !ReferenceEquals(target, null);
            tweens.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.complete || (t.hasTarget && t.target == null))
                {
                    tweens.Remove(t);
                    continue;
                }
                t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.complete) tweens.Remove(t);
            }
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after the delay; by default on unscaled time, so also while paused.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = DOTween.Make<float>(() => 0f, v => { }, 0f, 0f, (a, b, f) => 0f, (a, b) => 0f, null);
            t.delay = delay;
            t.unscaled = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
