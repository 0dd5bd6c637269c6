/*
 * Helpers for curved motion. One samples Bezier curves by repeated linear interpolation, and one
 * resamples a polyline by distance travelled, with an AnimationCurve controlling the pace. A third
 * flies a transform along a parabola that is a three-point Bezier sampled here and tweened by
 * DOTween. The sampling methods reuse an output array the caller passes in if its length matches;
 * otherwise they allocate a new one, so callers must always use the returned array.
 */
using DG.Tweening;
using UnityEngine;

public static class CurveUtility
{
    /// <summary>
    /// (start, end) 到 (ctrl1, ctrl2) 两点间的距离。
    /// </summary>
    public static float GetDistance(float start, float end, float ctrl1, float ctrl2)
    {
        // Start and ctrl1 are the x values and end and ctrl2 the y values, so GetDistance(0, 0, 3,
        // 4) returns 5.
        float dx = ctrl1 - start;
        float dy = ctrl2 - end;
        return Mathf.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// 贝塞尔曲线上均匀取 pointCount 个点，首尾为第一个和最后一个控制点。paths 长度合适时复用。
    /// </summary>
    public static Vector3[] GetBezierPoints(Vector3[] ctrlPoints, int pointCount = 100, Vector3[] paths = null)
    {
        if (paths == null || paths.Length != pointCount)
        {
            paths = new Vector3[pointCount];
        }
        // One scratch buffer serves every sample, because Evaluate overwrites it each time.
        Vector3[] temp = new Vector3[ctrlPoints.Length];
        for (int i = 0; i < pointCount; i++)
        {
            // t runs from 0 to 1 inclusive, so the samples start and end on the first and last
            // control points; with a pointCount of 1 the single sample is at t = 1.
            float t = pointCount > 1 ? (float)i / (pointCount - 1) : 1f;
            paths[i] = Evaluate(ctrlPoints, t, temp);
        }
        return paths;
    }

    /// <summary>
    /// 沿折线 ctrlPoints 取 pointCount 个点，第 i 个点走过的路程比例为 spdCurve(i / (pointCount - 1))。
    /// </summary>
    public static Vector3[] GetPointsInCurve(Vector3[] ctrlPoints, AnimationCurve spdCurve, int pointCount, Vector3[] inCurvePoints = null)
    {
        if (inCurvePoints == null || inCurvePoints.Length != pointCount)
        {
            inCurvePoints = new Vector3[pointCount];
        }
        // These are cumulative lengths with lengths[0] = 0. For example, points (0,0), (3,4) and
        // (3,10) give 0, 5 and 11.
        float[] lengths = new float[ctrlPoints.Length];
        for (int i = 1; i < ctrlPoints.Length; i++)
        {
            lengths[i] = lengths[i - 1] + Vector3.Distance(ctrlPoints[i - 1], ctrlPoints[i]);
        }
        float total = lengths[lengths.Length - 1];
        for (int i = 0; i < pointCount; i++)
        {
            float t = pointCount > 1 ? (float)i / (pointCount - 1) : 1f;
            // The curve's output is clamped to [0, 1], so the samples never run past either end of
            // the polyline.
            float distance = Mathf.Clamp01(spdCurve.Evaluate(t)) * total;
            int segment = 1;
            // Finds the first segment whose end is at or beyond the distance, stopping at the last
            // segment. With the lengths above, distance 7 passes 5 and lands in segment 2.
            while (segment < ctrlPoints.Length - 1 && lengths[segment] < distance)
            {
                segment++;
            }
            // A single control point has no segment, so every sample is that point.
            if (ctrlPoints.Length < 2)
            {
                inCurvePoints[i] = ctrlPoints[0];
                continue;
            }
            float segmentLength = lengths[segment] - lengths[segment - 1];
            // A zero-length segment takes ratio 1 instead of dividing by zero. In the example, (7
            // − 5) / 6 = 1/3 puts the point at (3, 6).
            float ratio = segmentLength > 0f ? (distance - lengths[segment - 1]) / segmentLength : 1f;
            inCurvePoints[i] = Vector3.Lerp(ctrlPoints[segment - 1], ctrlPoints[segment], ratio);
        }
        return inCurvePoints;
    }

    /// <summary>
    /// 抛物线飞行：从 from 到 to，中点抬高 height，用时 duration，到达后回调。
    /// </summary>
    public static void DoParabolaMove(Transform trans, Vector3 from, Vector3 to, float height, float duration, PelviRio.Callback callback)
    {
        const int pointCount = 20;
        // A quadratic Bezier at t = 0.5 is a quarter of each end plus half the control point.
        // Putting the control point 2 × height up therefore puts the curve's middle exactly height
        // above the chord's midpoint.
        Vector3 top = (from + to) * 0.5f + Vector3.up * height * 2f;
        Vector3[] path = GetBezierPoints(new Vector3[] { from, top, to }, pointCount);
        // The transform is placed at the start first, so the tween does not begin from wherever it
        // was.
        trans.position = from;
        // CatmullRom runs smoothly through the 20 sampled points. A null callback is skipped when
        // the tween completes.
        trans.DOPath(path, duration, PathType.CatmullRom).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    private static Vector3 Evaluate(Vector3[] ctrlPoints, float t, Vector3[] temp)
    {
        int count = ctrlPoints.Length;
        // Works on a copy so ctrlPoints stays untouched; temp must be at least as long as
        // ctrlPoints.
        System.Array.Copy(ctrlPoints, temp, count);
        // Each pass blends neighbours at t and leaves one point fewer. For three points at t =
        // 0.5, two blends and then one leave the curve point in temp[0].
        for (int level = count - 1; level > 0; level--)
        {
            for (int i = 0; i < level; i++)
            {
                temp[i] = Vector3.Lerp(temp[i], temp[i + 1], t);
            }
        }
        return temp[0];
    }
}
