/*
 * Flies a collected piece from its place to a level target along a curved path while scaling it.
 * SetConfig must run first, because the flight reads the scale and timing it stores. The flight
 * moves the object onto the shadow layer, samples a Bezier curve, and chains relative moves along
 * it. A callback runs at the end.
 */
using PelviRio;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlyToTarget : MonoBehaviour
{
    public Animation PizzaAni;
    public Image Pizza;
    private Vector3 _collectFinalScale;
    private float _scaleTime;

    /// <summary>
    /// If this is never called, both fields stay zero, so the first tween scales to zero in no
    /// time.
    /// </summary>
    public void SetConfig(Vector3 collectFinalScale, float scaleTime)
    {
        _collectFinalScale = collectFinalScale;
        _scaleTime = scaleTime;
    }

    public void PlayPizzaFlyAnimation()
    {
        PizzaAni.Stop();
        // Targets the first registered level target, and hides the image only after the whole
        // sequence finishes.
        var target = RuntimeSingleton<LevelInspectorManager>.Instance.LevelTargetsPos[0].position;

        PlayNodeDropOutAnimation(target, transform, () =>
        {
            Pizza.enabled = false;
        });
    }

    public void PlayNodeDropOutAnimation(Vector3 target, Transform host, Callback onComplete, float delay = 0f)
    {
        var switchConfig = RuntimeSingleton<SwitchConfiguration>.Instance;
        // Matching the host's z keeps the curve flat, so depth changes come only from the z tween
        // below.
        target.z = host.position.z;

        host.SetParent(GameMain.Instance.ShadowLayer);
        PuzzleShadowHelper.SetPuzzleShadowLayer(host.gameObject);

        List<Vector3> controlPoints = new List<Vector3>();
        // Example: with host y=5 and target y=2, direction is -1, so the control point lies
        // BezierControlDisY below the start.
        var direction = host.position.y - target.y > 0 ? -1 : 1;
        var midPoint = new Vector3(host.position.x + switchConfig.BezierControlDisX, host.position.y + direction * switchConfig.BezierControlDisY, target.z);

        controlPoints.Add(host.position);
        controlPoints.Add(midPoint);
        controlPoints.Add(target);
        var path = CurveUtility.GetBezierPoints(controlPoints.ToArray(), switchConfig.CurvePointCount);

        var sequence = DOTween.Sequence();
        sequence.Insert(0f, host.transform.DOScale(_collectFinalScale, _scaleTime));

        // Each of the path.Length-1 segments lasts CollectTargetTime/path.Length. For 10 points
        // and a time of 1, the segments start at _scaleTime+0, 0.1 … 0.8.
        for (int i = 0; i < path.Length-1; i++)
        {
            sequence.Insert(_scaleTime + switchConfig.CollectTargetTime/path.Length*i, host.transform.DOBlendableMoveBy(path[i+1]-path[i], switchConfig.CollectTargetTime/path.Length));
        }

        sequence.Insert(_scaleTime, host.transform.DOScale(Vector3.one, switchConfig.CollectTargetTime));
        // Blendable moves add together, so this z offset runs alongside the path moves rather than
        // replacing them.
        sequence.Insert(_scaleTime, host.transform.DOBlendableMoveBy(new Vector3(0, 0, 100), switchConfig.CollectTargetTime).SetEase(switchConfig.CollectTargetZCurve));
        sequence.OnComplete(() => { onComplete?.Invoke(); });

    }
}
