/*
 * Holds inspector-set timings, scales and curves for swapping, eliminating, hints, merge twisting,
 * collecting, shadows and reshuffling as one singleton. Apart from plain fields, GetTwistProperty
 * looks up the quad corners for a twist direction from the twistProperty array.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SwitchConfiguration : RuntimeSingleton<SwitchConfiguration>
{
    [Header("交换")]
    public float SwitchGoAniDuration = 0.3f;
    public float SwitchBackAniDuration = 0.3f;
    public float SwitchScaleSrc = 1.2f;
    public float SwitchScaleDst = 0.8f;
    public AnimationCurve SpeedCurveSrc;
    public AnimationCurve SpeedCurveDst;
    /// <summary>
    /// Drag distances along x and y, in the same units as the drag input.
    /// </summary>
    public float DragXMinDistance = 50f;
    public float DragYMinDistance = 50f;
    public Vector3 CannotSwitchBounceScale;
    public AnimationCurve CannotSwitchBounceCurve;
    public float CannotSwitchBounceTime = 0.2f;
    public bool FreeSwitch = false;
    public float SelectBoxDuration = 1.5f;
    public float SelectBoxDurationForItem = 1.5f;

    public float TimeScale = 1;

    [Header("消除")]
    public float EliminateTime = 0.3f;
    public AnimationCurve EliminateScaleCurve;
    public float EliminateEndScale = 0.25f;
    public float EliminateDelayBeforeFade = 0.2f;
    public float EliminateTimeForTargetNode = 0.3f;

    [Header("消除提示")]
    public float IndicatedTime = 5f;

    public float HintTime = 1.5f;
    public float HintSwitchMoveDistance = 10f;
    public float HintSwitchMaxScale = 1.3f;
    public float HintStaticMaxRotateAngle = 5f;

    public float ThunderSpeed = 0.1f;
    public float ThunderDelay = 1f;
    public int ThunderLoopTime = 3;



    public AnimationCurve HintSwitchMoveCurve;
    public AnimationCurve HintSwitchScaleCurve;
    public AnimationCurve HintStaticRotateCurve;

    public float OutlineFadeTime = 0.5f;

    [Header("合成形变——Twist Property")]
    public TwistProperty[] twistProperty;

    /// <summary>
    /// Directions a merge twist can take; each TwistProperty row is keyed by one of these.
    /// </summary>
    public enum TwistDirection
    {
        UpDown,
        LeftRight,
        LeftUp,
        RightUp,
        LeftDown,
        RightDown,
        Center
    }

    /// <summary>
    /// Four corner offsets of the twisted quad for one direction.
    /// </summary>
    [Serializable]
    public class TwistProperty
    {
        public TwistDirection direction;
        public Vector2 leftDown;
        public Vector2 rightDown;
        public Vector2 rightTop;
        public Vector2 leftTop;
    }

    [Header("合成形变")]
    public float TwistTotalTime = 0.4f;

    public float EliminateTimeForMergeItem = 0.3f;
    public float TwistUnMoveTime = 0.2f;
    public float MergeStartScale = 0.4f;
    public float MergeMaxScale = 1.2f;
    //缩小到最大的时间
    public float MergeTimeFromStartToMax = 0.25f;
    public float MergeTimeFromMaxToOne = 0.05f;

    [Header("收集")]
    public float CollectTargetTime = 0.5f;

    public float BezierControlDisX = 10f;
    public float BezierControlDisY = 10f;
    public int CurvePointCount = 100;
    public AnimationCurve CollectTargetDisCurve;
    public AnimationCurve CollectTargetScaleCurve;
    public AnimationCurve CollectTargetRotateCurve;
    public AnimationCurve CollectTargetZCurve;

    public AnimationCurve ExtraImageAlphaCurve;


    public float CollectRotateAngle = -45f;

    [Header("阴影")]
    public float ShadowBaseZ = 3500.0f;
    public float ShadowManOffsetZ = 100.0f;
    public float ShadowOffsetXRate = 0.01f;
    public float ShadowOffsetYRate = -0.02f;

    [Header("底板颜色")]
    public float HighlightTime = 1f;

    [Header("重排")]
    public float ReShuffleTime = 0.5f;

    public float ReShuffleRotate = 45f;
    public float ReShuffleFadeAlpha = 0.5f;
    public float ReShuffleScaleY = 0.65f;

    public AnimationCurve ReShuffleMoveCurve;
    public AnimationCurve ReShuffleRotateCurve;
    public float ReShuffleControlDis = 10f;
    public float ReShufflePanelTime = 5f;

    [Header("冰棒单配")] 
    public float PopsicleIdleTime = .8f;
    public float PopsicleMaxScale = 2;
    public float PopsicleMinScale = 1;

    public TwistProperty GetTwistProperty(TwistDirection direction)
    {
        // Linear scan returning the first row with the requested direction; twistProperty must be
        // assigned before this is called.
        for (int i = 0; i < twistProperty.Length; i++)
        {
            if (twistProperty[i].direction == direction) return twistProperty[i];
        }

        // Null means no row was set up for that direction, and callers must handle it.
        return null;
    }

    void Start()
    {
    }
}
