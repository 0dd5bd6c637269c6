// Stand-in for DOTween's static class and chained settings (DG.Tweening.DOTween, TweenSettingsExtensions); DOTween is not available here.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    // Keeps the playing root tweens and advances them once a frame on the player loop.
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
                killed++;
                t.Kill(complete);
            }
            return killed;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (var t in tweens)
                if (t.active && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) return true;
            return false;
        }

        /// <summary>
        /// Takes no complete argument, unlike DOTween's KillAll; tweens are deactivated and dropped
        /// where they are, never completed.
        /// </summary>
        public static int KillAll()
        {
            int killed = tweens.Count;
            foreach (var t in tweens.ToArray()) Remove(t);
            return killed;
        }

        /// <summary>
        /// Here Clear only kills the tweens; DOTween's Clear also takes a destroy flag, empties its
        /// tween pools and resets capacities.
        /// </summary>
        public static void Clear() => KillAll();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To<float>(null, getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        }

        internal static TweenerCore<T, T, VectorOptions> To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate, Func<T, T, T> add = null)
        {
            return To<T, T>(target, getter, setter, endValue, duration, v => (T)(object)v, evaluate, add);
        }

        internal static TweenerCore<T1, T2, VectorOptions> To<T1, T2>(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2> capture, Func<T2, T2, float, T1> evaluate, Func<T2, T2, T2> add = null)
        {
            var t = new TweenerCore<T1, T2, VectorOptions>
            {
                target = target, getter = getter, setter = setter, endValue = endValue, duration = duration,
                capture = capture, evaluate = evaluate, add = add,
            };
            Add(t);
            return t;
        }

        static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.Updating += Update;
                EngineLoop.Resetting += Reset;
            }
            tweens.Add(t);
        }

        internal static void Nest(Tween t)
        {
            t.isSequenced = true;
            tweens.Remove(t);
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed()) Remove(t);
                else t.Goto(t.elapsed + dt);
            }
        }

        static void Reset()
        {
            EngineLoop.Updating -= Update;
            EngineLoop.Resetting -= Reset;
            hooked = false;
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tweener
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tweener
        {
            t.isRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t, null);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(s.duration, null, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }
    }

    /// <summary>
    /// Empty in this stub; DOTween's TweenExtensions holds the per-tween controls such as Play,
    /// Pause, Complete and Kill.
    /// </summary>
    public static class TweenExtensions
    {
    }
}
