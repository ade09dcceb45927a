// Stand-in for the DOTween plug-in: tweens that move, scale and fade values over their duration on the simulated clock.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four easing curves exist in this stub; the real DOTween Ease enum has many more, such
    /// as InOutSine and OutBounce.
    /// </summary>
    public enum Ease { Linear, InSine, OutQuad, OutExpo }

    /// <summary>
    /// The real LoopType also has Incremental; this stub offers only Restart and Yoyo.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>One running tween: a setter fed with eased progress (0 = start value, 1 = end value).</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal int cycle;
        internal bool started;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;

        /// <summary>Advances the tween; true when it has played all its loops (the end value is set).</summary>
        internal bool Step(float dt)
        {
            if (Easing.Waiting(ref delay, ref dt)) return false;
            if (!started)
            {
                started = true;
                startup?.Invoke();
            }
            elapsed += dt;
            if (elapsed >= duration - 1e-4f)
            {
                cycle++;
                bool backAtStart = loopType == LoopType.Yoyo && cycle % 2 == 0;
                apply(backAtStart ? 0f : 1f);
                if (loops >= 0 && cycle >= Math.Max(loops, 1)) return true;
                elapsed = duration > 0f ? Math.Max(0f, elapsed - duration) : 0f;
                return false;
            }
            float p = elapsed / duration;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1f - p;
            apply(Easing.Apply(ease.ToString(), p));
            return false;
        }

        /// <summary>Sets the value as at the end of the last loop.</summary>
        internal void Finish()
        {
            int last = loops < 0 ? 1 : Math.Max(loops, 1);
            apply(loopType == LoopType.Yoyo && last % 2 == 0 ? 0f : 1f);
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Engine.TweenUpdate += Update;
            Engine.Reset_ += () => running.Clear();
        }

        internal static Tweener Add(object target, float duration, Action startup, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            running.Add(t);
            return t;
        }

        /// <summary>Kills every tween on that target (optionally setting its end value first); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            // Only tweens whose target is this exact object are matched here; the real Kill also
            // matches tweens by the id they were given.
            var hit = running.FindAll(t => ReferenceEquals(t.target, targetOrId));
            foreach (var t in hit)
            {
                running.Remove(t);
                if (complete)
                {
                    Engine.Safe(t.Finish);
                    if (t.onComplete != null) Engine.Safe(() => t.onComplete());
                }
            }
            return hit.Count;
        }

        /// <summary>Stops and forgets every tween.</summary>
        public static void Clear(bool destroy = false)
        {
            // The destroy argument is ignored in this stub; in DOTween, passing true also destroys
            // DOTween's own component after killing every tween.
            running.Clear();
        }

        static void Update()
        {
            foreach (var t in running.ToArray())
            {
                if (!running.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && !o)
                {
                    running.Remove(t);
                    continue;
                }
                bool done;
                try { done = t.Step(Time.deltaTime); }
                catch (Exception e) { Engine.Report(e); done = true; t.onComplete = null; }
                if (!done) continue;
                running.Remove(t);
                if (t.onComplete != null) Engine.Safe(() => t.onComplete());
            }
        }

        internal static float Lerp(float a, float b, float p) => p == 0f ? a : p == 1f ? b : a + (b - a) * p;
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float p) => p == 0f ? a : p == 1f ? b : a + (b - a) * p;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p) => p == 0f ? a : p == 1f ? b : a + (b - a) * p;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops: how many plays (-1 = forever); Yoyo plays every second loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>The DO... shortcuts on Transform and RectTransform; start values are read when the tween starts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, () => from = target.position, p => target.position = DOTween.Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.one;
            return DOTween.Add(target, duration, () => from = target.localScale, p => target.localScale = DOTween.Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return DOTween.Add(target, duration, () => from = target.anchoredPosition, p => target.anchoredPosition = DOTween.Lerp(from, endValue, p));
        }
    }
}
