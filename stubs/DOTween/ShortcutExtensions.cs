// Stand-in for DOTween's shortcuts on Unity objects (DG.Tweening.ShortcutExtensions); DOTween is not available here.
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float f) => a + (b - a) * f;

        static Vector3 Shortest(Vector3 from, Vector3 to) =>
            from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, Lerp, (a, b) => a + b);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp, (a, b) => a + b);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp, (a, b) => a + b);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        // Rotations take the shortest way to the given Euler angles.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
                (a, b, f) => Lerp(a, Shortest(a, b), f), (a, b) => a + b);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration,
                (a, b, f) => Lerp(a, Shortest(a, b), f), (a, b) => a + b);

        // Blendable tweens add their change since the last frame, so several can run on one property.
        static Tweener By(Transform target, Vector3 byValue, float duration, System.Action<Vector3> apply)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.To(target, () => applied, v => { apply(v - applied); applied = v; }, byValue, duration, Lerp);
        }

        static Tweener RotateBy(Transform target, Vector3 byValue, float duration, bool local)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.To(target, () => applied, v =>
            {
                Quaternion diff = Quaternion.Euler(v) * Quaternion.Inverse(Quaternion.Euler(applied));
                applied = v;
                if (local) target.localRotation = diff * target.localRotation;
                else target.rotation = diff * target.rotation;
            }, byValue, duration, Lerp);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration) =>
            By(target, byValue, duration, d => target.position += d);

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration) =>
            By(target, byValue, duration, d => target.localPosition += d);

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration) =>
            By(target, byValue, duration, d => target.localScale += d);

        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration) =>
            RotateBy(target, byValue, duration, false);

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration) =>
            RotateBy(target, byValue, duration, true);

        // Moves at constant speed along the path that starts at the current position and runs through the given points.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10) =>
            DOTween.To<Vector3, Path>(target, () => target.position, v => target.position = v, null, duration,
                start => new Path(start, path, pathType, resolution), (p, _, f) => p.PointAt(f));

        public static Tweener DOColor(this Camera target, Color endValue, float duration) =>
            DOTween.To(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration, (a, b, f) => a + (b - a) * f);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    /// <summary>
    /// Empty in this stub, while DOTween's class of this name holds further shortcuts.
    /// </summary>
    public static class ShortcutExtensions43
    {
    }

    /// <summary>
    /// Empty in this stub, while DOTween's class of this name holds further shortcuts.
    /// </summary>
    public static class ShortcutExtensions50
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // The path as a polyline (Catmull-Rom curves are subdivided by the resolution), walked by arc length.
    public class Path
    {
        readonly System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
        readonly System.Collections.Generic.List<float> lengths = new System.Collections.Generic.List<float>();

        internal Path(Vector3 start, Vector3[] waypoints, PathType pathType, int resolution)
        {
            var wps = new System.Collections.Generic.List<Vector3> { start };
            wps.AddRange(waypoints);
            points.Add(start);
            for (int i = 0; i < wps.Count - 1; i++)
            {
                if (pathType == PathType.Linear)
                {
                    points.Add(wps[i + 1]);
                    continue;
                }
                Vector3 p0 = wps[System.Math.Max(i - 1, 0)], p1 = wps[i], p2 = wps[i + 1], p3 = wps[System.Math.Min(i + 2, wps.Count - 1)];
                for (int s = 1; s <= resolution; s++)
                {
                    float t = s / (float)resolution, t2 = t * t, t3 = t2 * t;
                    points.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
            }
            float total = 0f;
            lengths.Add(0f);
            for (int i = 1; i < points.Count; i++)
            {
                total += (points[i] - points[i - 1]).magnitude;
                lengths.Add(total);
            }
        }

        internal Vector3 PointAt(float fraction)
        {
            float total = lengths[lengths.Count - 1];
            float d = Mathf.Clamp01(fraction) * total;
            for (int i = 1; i < points.Count; i++)
            {
                if (lengths[i] < d) continue;
                float seg = lengths[i] - lengths[i - 1];
                return seg <= 0f ? points[i] : points[i - 1] + (points[i] - points[i - 1]) * ((d - lengths[i - 1]) / seg);
            }
            return points[points.Count - 1];
        }
    }
}
