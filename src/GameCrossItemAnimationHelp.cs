/*
 * Flies a game object along a curved path to a target with DOTween, then runs a callback after a
 * configured stay delay, and separately shows a short-lived hint effect on a target block.
 * DoPlaneFly gets control points from CalcualteResultPoint, which fans them out from the start by
 * angle and radius. It appends the target position, samples a Bezier curve through CurveUtility,
 * and turns each sample into a timed relative move plus a heading rotation. The static arrays
 * sResultPoints and sBezierPoints are handed to CurveUtility and stored back on every call, so all
 * flights share them.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;

public static class GameCrossItemAnimationHelp
{
    private const string PLANE_TARGET_HINT = "FX_Plane_Glow";


    //返回至合适的角度
    public static float ChangeToBigAngle(float angle)
    {
        float value = angle;
        if (angle < 0)
            value += 360;
        else
            value -= 360;

        return value;
    }

    public static void DoPlaneFly(this GameObject obj, Transform targetpos, float originalAngle, Callback callback)
    {
        EliminateConfiguration info = RuntimeSingleton<EliminateConfiguration>.Instance;
        List<Vector3> unCalcedControlPoints = CalcualteResultPoint(obj, targetpos, originalAngle);
        List<Vector3> controlPoints = new List<Vector3>();
        controlPoints.AddRange(unCalcedControlPoints);
        controlPoints.Add(targetpos.position);

        // FlyLineCount sets the sample count here and also bounds the loop below, which reads
        // sResultPoints up to index FlyLineCount - 1.
        sBezierPoints = CurveUtility.GetBezierPoints(controlPoints.ToArray(), info.FlyLineCount,sBezierPoints);
        sResultPoints = CurveUtility.GetPointsInCurve(sBezierPoints, info.FlyCurve,info.FlyLineCount, sResultPoints);

        DG.Tweening.Sequence sequnece = DOTween.Sequence();
        Vector3 prevPos = obj.transform.position;
        AnimationCurve configCurve = RuntimeSingleton<EliminateConfiguration>.Instance.FlyProgressCurve;
        float progress = 0;
        for (int i = 0; i < info.FlyLineCount; ++i)
        {
            float temp = GetFlyProgress(configCurve, i, info.FlyLineCount);
            // Each segment gets the growth in curve progress since the previous sample; with
            // FlyDuration 1 and progress going from 0.2 to 0.5, the move starts at 0.2 s and lasts
            // 0.3 s.
            float itemProgress = temp - progress;
            progress = temp;
            float totalTime = info.FlyDuration;
            // Moves are relative and blendable, so they sum with the z-offset move that is
            // inserted over the whole sequence further down.
            sequnece.Insert(totalTime * (progress - itemProgress), obj.transform.DOBlendableMoveBy(sResultPoints[i] - prevPos, totalTime * itemProgress));

            // The first sample gets no rotation; after that the heading is the direction from the
            // previous sample to this one.
            if (i != 0)
            {
                //计算角度
                float angle = Mathf.Atan2(sResultPoints[i].y - prevPos.y, sResultPoints[i].x - prevPos.x);
                angle = angle * Mathf.Rad2Deg;
                if (Mathf.Abs(angle) > sAccuracy)
                {
                    // The target z is computed while the sequence is built, from the object's
                    // current rotation plus the segment heading minus originalAngle.
                    float z = obj.transform.rotation.eulerAngles.z + angle - originalAngle;
                    sequnece.Insert(totalTime * (progress - itemProgress), obj.transform.DORotate(new Vector3(0, 0, z), totalTime * itemProgress));
                }
            }

            prevPos = sResultPoints[i];
        }
        sequnece.Insert(0, obj.transform.DOBlendableMoveBy(new Vector3(0, 0, RuntimeSingleton<SwitchConfiguration>.Instance.ShadowManOffsetZ), info.FlyDuration).SetEase(RuntimeSingleton<SwitchConfiguration>.Instance.CollectTargetZCurve));
        // The callback runs only after every tween has finished and PlaneStayDelay has then
        // elapsed on the logic timer.
        sequnece.OnComplete(() => { SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.PlaneStayDelay, callback); });
    }

    /// <summary>
    /// Normalises the configured curve so its last key maps to 1: it samples at index/totalCount of
    /// the last key's time and divides by the last key's value, so last key (2, 4) with index 5 of
    /// 10 gives Evaluate(1) / 4.
    /// </summary>
    private static float GetFlyProgress(AnimationCurve configCurve, int index, int totalCount)
    {
        Keyframe lastKey = configCurve.keys[configCurve.length - 1];
        return configCurve.Evaluate(lastKey.time * index / totalCount) / lastKey.value;
    }


    private static Vector3[] sResultPoints;
    private static Vector3[] sBezierPoints;

    private static float sAccuracy = 0.000001f;
    //计算出控制点
    private static List<Vector3> CalcualteResultPoint(GameObject obj, Transform targetpos, float originalAngle)
    {
        EliminateConfiguration info = RuntimeSingleton<EliminateConfiguration>.Instance;

        List<Vector3> controlPoint = new List<Vector3>();
        // Uses the target's y as height and measures the distance in x and y only.
        float height =  targetpos.position.y;
        float distance = CurveUtility.GetDistance(obj.transform.position.x, obj.transform.position.y,
            targetpos.position.x, height);
        float angle1 = Mathf.Atan2(height - obj.transform.position.y,
            targetpos.position.x - obj.transform.position.x);//终点到控制点终点的角度

        float initRadian = originalAngle * Mathf.Deg2Rad;
        //判断角度

        float angle =  Mathf.DeltaAngle(originalAngle, angle1 * Mathf.Rad2Deg);
        // Far targets that need a sharp turn take the long way round only with probability
        // FlyControProssibility; near targets or small turns always do.
        if (distance > info.FlyControDistance && Mathf.Abs( angle )> info.FlyControlAngle)
        {
            if (UnityEngine.Random.Range(0, 1f) < info.FlyControProssibility)
            {
                angle = ChangeToBigAngle(angle);
            }
        }
        else
        {
            angle = ChangeToBigAngle(angle);
        }

        float radian = angle * Mathf.Deg2Rad;
        controlPoint.Add(obj.transform.position);
        controlPoint.Add(GetNormalPoint(obj.transform.position, initRadian, info.OriginalRidius));

        for (int i = 0; i < info.ControlPoint.Count; ++i)
        {
            // x scales the chosen turn and y is the radius, so a 90 degree turn with x 0.5 places
            // the point 45 degrees past originalAngle at distance y.
            float radas = info.ControlPoint[i].x * radian;
            float distan = info.ControlPoint[i].y;
            controlPoint.Add(GetNormalPoint(obj.transform.position, radas + initRadian, distan));
        }


        //控制点结束
        return controlPoint;

    }

    public static void PlayPlaneTargetHint(PuzzleBlockInstance target)
    {
        // The effect spawns at the block, is moved under its board's BlockUpperLayer, and is
        // unloaded after 3 on the logic timer.
        var hint = GameMain.Instance.LoadObject(PLANE_TARGET_HINT, target.SceneBlock.transform.position);
        hint.transform.SetParent(target.ParentBoard.BoardView.GetGridLayer("BlockUpperLayer"));
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(3, () => GameMain.UnloadObject(hint));
    }

    /// <summary>
    /// Offsets x and y by radius along an angle given in radians, leaving z unchanged.
    /// </summary>
    private static Vector3 GetNormalPoint(Vector3 position, float angle, float radius)
    {
        Vector3 result = position;

        result.x = result.x + Mathf.Cos(angle) * radius;
        result.y = result.y + Mathf.Sin(angle) * radius;
        return result;
    }
}
