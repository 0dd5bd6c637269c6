// Stand-in for DOTween's tween classes (DG.Tweening.Tween, Tweener, Sequence, Core.TweenerCore); DOTween is not available here.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween : ABSSequentiable
    {
        internal object id;
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal UnityEngine.AnimationCurve easeCurve;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal bool active = true, isSequenced, isComplete, startupDone;
        internal float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        internal abstract void Startup();

        internal abstract void Render(float easedFraction);

        // Moves the tween to a time on its whole timeline (loops included); completes it at the end.
        internal void Goto(float time)
        {
            if (isComplete) return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            elapsed = Math.Min(time, FullDuration);
            bool done = elapsed >= FullDuration;
            float fraction = 1f;
            if (duration > 0f)
            {
                int loop = done ? loops - 1 : (int)(elapsed / duration);
                fraction = done ? 1f : (elapsed - loop * duration) / duration;
                // Only Yoyo changes the direction here. LoopType.Incremental plays like Restart in
                // this stub, whereas in DOTween each loop carries on from where the last one
                // ended.
                if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            }
            Render(Eased(fraction));
            if (!done || !active) return;
            isComplete = true;
            onComplete?.Invoke();
            if (!isSequenced) DOTween.Remove(this);
        }

        internal void Kill(bool complete)
        {
            if (complete && loops >= 0) Goto(FullDuration);
            if (active) DOTween.Remove(this);
        }

        float Eased(float f)
        {
            if (easeCurve != null)
            {
                var keys = easeCurve.keys;
                return easeCurve.Evaluate(f * keys[keys.Length - 1].time);
            }
            switch (easeType)
            {
                case Ease.Linear: return f;
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * f) - 1f) / 2f;
                case Ease.InOutCubic: return f < 0.5f ? 4f * f * f * f : 1f - MathF.Pow(-2f * f + 2f, 3f) / 2f;
                // Any other ease falls back to OutQuad in this stub, while DOTween computes each
                // Ease type with its own formula.
                default: return f * (2f - f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        List<Item> items = new List<Item>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween == null && callback == null) return;
            if (tween != null)
            {
                DOTween.Nest(tween);
                if (tween.loops < 0) tween.loops = 1;
                duration = Math.Max(duration, at + tween.FullDuration);
            }
            items.Add(new Item { at = at, tween = tween, callback = callback });
        }

        internal void AddInterval(float interval) => duration += interval;

        internal override void Startup() => items = items.OrderBy(i => i.at).ToList();

        internal override void Render(float easedFraction)
        {
            float pos = easedFraction * duration;
            foreach (var item in items)
            {
                if (!active || item.at > pos) return;
                if (item.callback != null)
                {
                    if (item.fired) continue;
                    item.fired = true;
                    item.callback();
                }
                else if (!item.tween.isComplete && !item.tween.TargetDestroyed())
                {
                    item.tween.Goto(easedFraction >= 1f ? float.PositiveInfinity : pos - item.at);
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class ABSSequentiable
    {
    }

    // Animates a value through its getter and setter; the options type is only a tag here.
    public class TweenerCore<T1, T2, TOpts> : Tweener where TOpts : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 startValue, endValue;
        internal Func<T1, T2> capture;
        internal Func<T2, T2, T2> add;
        internal Func<T2, T2, float, T1> evaluate;

        internal override void Startup()
        {
            startValue = capture(getter());
            if (isRelative) endValue = add(startValue, endValue);
        }

        internal override void Render(float easedFraction) => setter(evaluate(startValue, endValue, easedFraction));
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }
}
