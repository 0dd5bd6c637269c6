using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// 用于观察每帧是否有节点的动画事件
/// </summary>
public class AnimationKeyObserver   {
      
    private Animator _animator;
    private float _time;
    private AnimationKeyFrameSheet _animationKeyFrameSheet;
    private string _curAnimationName;
    private float _duration;
    private bool _isLoop;
    private string _drawableID;
    public static readonly float FRAME_TO_TIME = 1.0f / 30;
    // 存储当前帧事件信息
    private List<string> _currentEvents = new List<string>();
    public List<string> CurrentEvents
    {
        get
        {
            return _currentEvents;
        }
    }
    
    // 存储当前播放动画的事件信息
    private List<AnimationKeyFrameData> _animEventLists;
    // 存储当前帧事件信息
    private List<AnimationKeyFrameData> _curAnimationEventInfos = new List<AnimationKeyFrameData>();
    public bool HasNewEvent;

    private bool _isCrossFading = false;

    public AnimationKeyObserver(Animator animator, string p_drawableID)
    {
        this._animator = animator;
        _animationKeyFrameSheet = ConfManager.Instance.LoadAnimationKeyFrameSheet();
        _curAnimationName = string.Empty;
        _drawableID = p_drawableID;
        AnimationScale = 1;
    }

    public void SetTime(float time)
    {
        _time = time;
    }

    public static List<AnimationKeyFrameData> GetAnimationKeyFrameWrap(string drawableID, string animationName)
    {
        string keyName = drawableID + "_" + animationName;
        List<AnimationKeyFrameData> resultList = ConfManager.Instance.
            LoadAnimationKeyFrameSheet().GetAnimationKeyFrameDataList(keyName);
        return resultList;
    }

    public float AnimationScale = 1;

    /// <summary>
    /// 开始记录动画
    /// </summary>
    public void DoWhilePlayAnimation(string animationName)
    {
        DoWhilePlayAnimation(animationName, 0);
    }

    /// <summary>
    /// 如果通过开始时间，让动画直接跳到指定时间开始播放
    /// 开始时间为绝对时间
    /// </summary>
    /// <param name="animationName"></param>
    public void DoWhilePlayAnimation(string animationName, float startTime)
    { 

        if (_animator == null)
            return;

        _time = startTime;

        _curAnimationName = animationName;

        _animator.Update(0);

        var state = _animator.GetCurrentAnimatorStateInfo(0);

        if (state.IsName(_curAnimationName) || state.IsName(_curAnimationName + "_Mirror"))
        {
            _duration = state.length;
            _isLoop = state.loop;
            _isCrossFading = false;
        }
        else
        {
            _isCrossFading = true;
        }

        _currentEvents.Clear();
        _curAnimationEventInfos.Clear();

        _animEventLists = GetAnimationKeyFrameWrap(_drawableID, _curAnimationName);
    }
    

    public void UpdayeCheck()
    {
        UpdateCheck(Time.deltaTime);
    }

    public void UpdateCheck(float deltaTime)
    {
        List<string> currentEvents = null;
        List<AnimationKeyFrameData> curAnimationEventInfo = null;

        currentEvents = this._currentEvents;
        curAnimationEventInfo = this._curAnimationEventInfos;
        currentEvents.Clear();
        curAnimationEventInfo.Clear();
        HasNewEvent = false;

        var isJustLoop = false;

        if (!_animator.gameObject.activeSelf)
        {
#if UNITY_EDITOR
            UnityEngine.Debug.Log("return here : " + _animator.gameObject.activeSelf + " : "
                + _animator.enabled + " : _drawableID ：" + _drawableID);
#endif
            return;
        }
        var curTime = _time;
        float preTime = curTime;

        curTime += deltaTime * AnimationScale;

        var state = _animator.GetCurrentAnimatorStateInfo(0);
        if ((!state.IsName(_curAnimationName) && 
            !state.IsName(_curAnimationName + "_Mirror") ))
        {
            _duration = 1;
            _isLoop = false;
        }
        else if (_isCrossFading)
        {
            _duration = state.length;
            _isLoop = state.loop;
            _isCrossFading = false;
        }
        if (_isLoop)
        {
            while (curTime < 0)
            {
                curTime += _duration;
            }
            curTime %= _duration;
            if (AnimationScale >= 0)
            {
                if (preTime > curTime)
                {
                    preTime -= _duration;
                    isJustLoop = true;
                }

            }
            else
            {
                if (preTime < curTime)
                {
                    preTime += _duration;
                    isJustLoop = true;
                }
            }

        }

        _time = curTime;

        if (_animEventLists == null)
            return;

        for (int index = 0; index < _animEventLists.Count; index++)
        {
            if (IsTrigger(_animEventLists[index], preTime, curTime))
            {
                if (!currentEvents.Contains(_animEventLists[index].KeyName))
                {
                    currentEvents.Add(_animEventLists[index].KeyName);
                }

                curAnimationEventInfo.Add(_animEventLists[index]);

                HasNewEvent = true;
            }
        }

        if (isJustLoop)
        {
            if (AnimationScale >= 0)
            {
                curTime += _duration;
                preTime += _duration;
            }
            else
            {
                curTime -= _duration;
                preTime -= _duration;
            }

            for (int index = 0; index < _animEventLists.Count; index++)
            {
                if (IsTrigger(_animEventLists[index], preTime, curTime))
                {
                    if (!currentEvents.Contains(_animEventLists[index].KeyName))
                    {
                        currentEvents.Add(_animEventLists[index].KeyName);
                    }

                    curAnimationEventInfo.Add(_animEventLists[index]);

                    HasNewEvent = true;
                }
            }
        }
    }


    public float GetKeyTimeFromNow(string animName, string eventName)
    {
        var startTime = _time;
        if (animName != _curAnimationName)
        {
            startTime = 0;
        }

        string findKey = animName;

        List<AnimationKeyFrameData> eventInfos = GetAnimationKeyFrameWrap(_drawableID, findKey);

        if (eventInfos == null)
            return float.NaN;

        for (int i = 0; i < eventInfos.Count; i++)
        {
            if (eventInfos[i].KeyName == eventName)
            {
                var time = eventInfos[i].FrameIndex * FRAME_TO_TIME;

                var result = time - startTime;

                return result;
            }
        }
        UnityEngine.Debug.LogError("Didn't Find EventName : " + eventName + " In Anim : " + _curAnimationName);

        return float.NaN;
    }

    public float GetKeyTimeFromNow(string eventName)
    {
        string findKey = _curAnimationName;

        List<AnimationKeyFrameData> eventInfos = GetAnimationKeyFrameWrap(_drawableID, findKey);

        if (eventInfos == null)
            return float.NaN;

        for (int i = 0; i < eventInfos.Count; i++)
        {
            if (eventInfos[i].KeyName == eventName)
            {
                var time = eventInfos[i].FrameIndex * FRAME_TO_TIME;

                var result = time - _time;

                return result;
            }
        }
        UnityEngine.Debug.LogError("Didn't Find EventName : " + eventName + " In Anim : " + _curAnimationName);

        return float.NaN;
    }

    public float GetAnimationLeftTime() {
        return _duration - _time;
    }

    public bool IsAnimationOver() {
        return GetAnimationLeftTime() <= 0 && !_isLoop;
    }

    /// <summary>
    /// 查询某个Event是否被触发过
    /// </summary>
    /// <returns></returns>
    public bool IsKeyTrigger(string eventName)
    {
        bool isTrigger = _currentEvents.Contains(eventName);
        return isTrigger;
    }
    private bool IsTrigger(AnimationKeyFrameData eventInfo, float preTime, float curTime)
    {
        float eventTime = eventInfo.FrameIndex * FRAME_TO_TIME;
        var result = false;
        if (curTime >= preTime)
        {
            result = eventTime < curTime && eventTime >= preTime;
        }
        else
        {
            result = eventTime > curTime && eventTime <= preTime;
        }
        return result;
    }

    public AnimationKeyFrameData GetKeyInfo(string eventStr)
    {
        if (!IsKeyTrigger(eventStr))
            return null;

        var list = _curAnimationEventInfos;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].KeyName == eventStr) return list[i];
        }

        return null;
    }
}
