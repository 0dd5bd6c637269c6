/*
 * Replays an Animator state while remapping the object's animated local position so the path
 * recorded in the clip lands on the real positions set at runtime. PlayAnimator (or OnAnimatorPlay
 * once the state is active) takes a disable count on the Animator so Unity stops driving it.
 * Update then advances it by hand and calls DoPositionLerp to overwrite the position. The static
 * disable counts and the per-frame updated list are shared by every instance, so several
 * components on one Animator neither re-enable it early nor advance it twice in a frame.
 */
using System;
using System.Collections.Generic;
using Citrus;
using Logic;
using UnityEngine;

using PelviRio;
using Pathfinding.Ionic.Zip;

/// <summary>
/// 动画录制, 
/// 录制第一帧, 第二帧位置(Position, 下文以位置代指) 
/// 根据二者位置计算出每帧的位置
/// </summary>
public class AnimationPositionLerp : MonoBehaviour
{
    //60帧每秒
    public const float FrameOneSec = 60;

    //是否动画已完成更新
    private static bool sIsAnimatorUpdated = false;

    //记录每个Animator的禁用次数
    private static Dictionary<Animator, int> _animatorDisableCount = new Dictionary<Animator, int>();

    //该物体内需要更新的动画组件
    //用于记录该次动画是否执行过更新
    private static List<Animator> _animatorUpdatedList = new List<Animator>();

    //更新该物体内动画组价
    public Animator LerpAnimator;
    //需播放的动画名
    public string AnimationName;

    //记录每帧位置
    public Vector3[] RecordPosition;

    //真实每帧位置
    public Vector3[] RealPosition;

    //记录帧数
    public int[] RecordNormalFrame = {0, (int)FrameOneSec,};

    private bool _isPlaying = false;

    #region Animator 更新状态管理(防止因为多个AnimationPositionLerp导致的位置计算问题)
    /// <summary>
    /// Releases one disable count, never below 0, and turns the Animator back on only at 0: two
    /// holders give a count of 2, one release leaves 1 and the Animator stays off, the second
    /// release brings it to 0 and enables it.
    /// </summary>
    private static void EnableAnimator(Animator animator)
    {
        var count = 0;
        if (_animatorDisableCount.ContainsKey(animator))
        {
            count = _animatorDisableCount[animator];
        }

        count--;
        if (count < 0)
        {
            count = 0;
        }
        _animatorDisableCount[animator] = count;
        animator.enabled = (count == 0);

    }

    private static void DisableAnimator(Animator animator)
    {
        var count = 0;
        if (_animatorDisableCount.ContainsKey(animator))
        {
            count = _animatorDisableCount[animator];
        }

        count++;
        _animatorDisableCount[animator] = count;
        // After the increment the count is at least 1, so this always switches the Animator off
        // until every holder has released its count.
        animator.enabled = (count == 0);
    }
    #endregion

    /// <summary>
    /// 设置真实动画位置
    /// </summary>
    /// <param name="index"></param>
    /// <param name="worldPos"></param>
    public void SetRealPosition(int index, Vector3 worldPos)
    {
        // Stored in the parent's local space because DoPositionLerp compares and writes
        // transform.localPosition; this needs the transform to have a parent.
        var localPos = transform.parent.InverseTransformPoint(worldPos);

        RealPosition[index] = localPos;


    }

    /// <summary>
    /// 同步一次动画位置, 防止动画状态出错
    /// 主要为了解决动画延后一帧不执行位置更新问题, 导致的动画起始位置偏移
    /// </summary>
    public void OnAnimatorPlay(bool isDebug = false)
    {
        if (LerpAnimator == null)
        {
            LerpAnimator = GetComponent<Animator>();
        }

        if (LerpAnimator == null)
        {
            if (isDebug)
            {
                Debug.LogWarning("OnAnimatorPlay LerpAnimator == null");
            }
            
            return;
        }

        if (LerpAnimator.gameObject == null)
        {
            return;
        }

        // A zero-length update makes the Animator evaluate its pending Play, so the state query
        // below sees the new state.
        LerpAnimator.Update(0);

        var state = LerpAnimator.GetCurrentAnimatorStateInfo(0);

        if (state.IsName("Base Layer." + AnimationName))
        {
            if (!_isPlaying) DisableAnimator(LerpAnimator);
            _isPlaying = true;
        }
        else
        {
            if (_isPlaying) EnableAnimator(LerpAnimator);
            _isPlaying = false;

            // A fullPathHash of 0 means no state has been evaluated yet, so the check is retried
            // on the next frame.
            if (state.fullPathHash == 0)
            {
                //动画延后一帧执行更新的bug
                TimerUtility.Instance.AddNextFrame(() =>
                {
                    OnAnimatorPlay(false);
                });
            }

            if (isDebug)
            {
                Debug.LogWarning("OnAnimatorPlay Failed");
            }
        }
    }

    [ContextMenu("test")]
    public void PlayAnimatorTest()
    {
        LerpAnimator.Play(AnimationName, 0, 0);
        LerpAnimator.Update(0);
    }

    public void PlayAnimator()
    {
        // Starts the state at normalized time 0 on layer 0 and applies it at once, so the first
        // remapped position is taken from the clip's start.
        LerpAnimator.Play(AnimationName, 0, 0);
        LerpAnimator.Update(0);

        if (!_isPlaying) DisableAnimator(LerpAnimator);
        _isPlaying = true;
        DoPositionLerp();
    }

    public void StopAnimator()
    {
        if (_isPlaying) EnableAnimator(LerpAnimator);
        _isPlaying = false;
    }

    /// <summary>
    /// 每帧设置位置
    /// </summary>
    public void DoPositionLerp()
    {
        var state = LerpAnimator.GetCurrentAnimatorStateInfo(0);

        //获得当前动画播放根据动画总帧数得出的normal帧
        var normalizedTime = state.normalizedTime;

        // Looping states keep counting past 1, so only the fraction of the current cycle is used.
        if (state.loop)
        {
            normalizedTime = normalizedTime % 1f;
        }

        normalizedTime = Mathf.Clamp(normalizedTime, 0f, 1f);

        //根据设置的起始、结束帧计算当前位置
        for (int i = 0; i < RecordNormalFrame.Length - 1; i++)
        {   
            // Frame numbers are normalized by the last entry: with the default {0, 60} there is
            // one segment spanning 0 to 1; with {0, 30, 60} the segments are 0 to 0.5 and 0.5 to
            // 1. RecordPosition and RealPosition need one entry per frame number.
            var normalFirst = RecordNormalFrame[i] / (float)RecordNormalFrame[RecordNormalFrame.Length - 1];
            var normalSecond = RecordNormalFrame[i + 1] / (float)RecordNormalFrame[RecordNormalFrame.Length - 1];

            if ((normalizedTime >= normalFirst && normalizedTime <= normalSecond) || i == RecordNormalFrame.Length - 1)
            {
                float tX = 0;
                if (RecordPosition[i + 1].x != RecordPosition[i].x)
                {
                    var localPos = transform.localPosition;
                    // Fraction of the way along the recorded segment on this axis: recorded x
                    // running from 0 to 2 with the clip at x = 1 gives tX = 0.5, and real x
                    // running from 5 to 9 then yields 7. An axis that does not move in the
                    // recording keeps t = 0 and snaps to RealPosition[i]. The z axis is left as
                    // the clip set it.
                    tX = (localPos.x - RecordPosition[i].x) / (RecordPosition[i + 1].x - RecordPosition[i].x);
                }

                float tY = 0;
                if (RecordPosition[i + 1].y != RecordPosition[i].y)
                {
                    var localPos = transform.localPosition;
                    tY = (localPos.y - RecordPosition[i].y) / (RecordPosition[i + 1].y - RecordPosition[i].y);
                }

                var position = transform.localPosition;
                position.x = Mathf.Lerp(RealPosition[i].x, RealPosition[i + 1].x, tX);
                position.y = Mathf.Lerp(RealPosition[i].y, RealPosition[i + 1].y, tY);
                transform.localPosition = position;
                break;
            }
        }
    }


    void Awake()
    {
         
    }

    void Start()
    {
        if (LerpAnimator == null)
        {
            LerpAnimator = GetComponent<Animator>();
        }

        if (LerpAnimator == null)
        {
            // Without an Animator the component turns itself off, so Update never runs.
            enabled = false;
        }
    }

    void Update()
    {
        if (_isPlaying)
        {
            // Only the first component on a given Animator advances it each frame; the list is
            // cleared in LateUpdate.
            if (!_animatorUpdatedList.Contains(LerpAnimator))
            {
                LerpAnimator.Update(Time.deltaTime);
                _animatorUpdatedList.Add(LerpAnimator);
            }

            var state = LerpAnimator.GetCurrentAnimatorStateInfo(0);

            if (state.IsName("Base Layer." + AnimationName))
            {
                DoPositionLerp();
            }
            else
            {
                // The Animator has left the state, so this component releases its count and stops
                // remapping.
                _isPlaying = false;
                EnableAnimator(LerpAnimator);
            }
        }
    }

    void LateUpdate()
    {
        _animatorUpdatedList.Clear();
    }
}
