/*
 * Runs named timers in two separate groups: per-frame timers ticked by Update, and fixed-step
 * logic timers ticked by UpdateLogic in the order they were added. Adding and cancelling never
 * touch a map being ticked. New timers wait in pending maps and cancelled names in cancel sets,
 * and both are applied at the start of their group's next tick, cancellations first. Lua entry
 * points wrap LuaFunction callbacks in plain delegates and build a TimerInfo before calling Add.
 * Timers advance only while Update or UpdateLogic is being called.
 */
using System.Collections.Generic;
using System;
using PelviRio;
using UnityEngine;
using XLua;
using Object = System.Object;

[LuaCallCSharp(GenFlag.No)]
public class TimerUtility : Singleton<TimerUtility>
{
    public static string sCurrentTimerName;

    /// <summary>
    /// Active per-frame timers keyed by name and ticked by Update. _TimerAddList holds timers added
    /// since the last Update.
    /// </summary>
    private readonly Dictionary<string, TimerInfo> _TimerList = new Dictionary<string, TimerInfo>();
    private readonly Dictionary<string, TimerInfo> _TimerAddList = new Dictionary<string, TimerInfo>();

    /// <summary>
    /// Logic counterparts of the two maps above, merged and ticked only by UpdateLogic.
    /// </summary>
    private readonly Dictionary<string, TimerInfo> _TimerLogicList = new Dictionary<string, TimerInfo>();
    private readonly Dictionary<string, TimerInfo> _TimerLogicAddList = new Dictionary<string, TimerInfo>();

    //保持Logic计时器执行顺序
    private readonly List<string> _TimerLogicNameList = new List<string>();
    /// <summary>
    /// Pending logic names in call order, kept in step with _TimerLogicAddList so that merging
    /// preserves that order.
    /// </summary>
    private readonly List<string> _TimerLogicAddNameList = new List<string>();

    /// <summary>
    /// Names that finished this tick. Update and UpdateLogic share it, and each clears it when
    /// done.
    /// </summary>
    private readonly List<string> _RemoveList = new List<string>();
    /// <summary>
    /// Names cancelled since the last tick. Their removal from the active maps is deferred to the
    /// next Update or UpdateLogic.
    /// </summary>
    private readonly HashSet<string> _CancelList = new HashSet<string>();
    private readonly HashSet<string> _CancelLogicList = new HashSet<string>();

    public static TimerUtility Instance
    {
        get
        {
            return Singleton<TimerUtility>.Instance;
        }
    }

    public void LuaAdd(string pName, float pDuration, int pCount, LuaFunction pOnComplete, LuaFunction pOnUpdate, bool pIsLooped, bool pUsesRealTime, GameObject pAutoDestroyOwner)
    {
        Action onComplete = null;
        if (pOnComplete != null)
        {
            // Each LuaFunction is wrapped only when given, so a null Lua callback leaves the
            // delegate null.
            onComplete = () => { pOnComplete.Call(); };
        }

        Action<float> onUpdate = null;
        if (pOnUpdate != null)
        {
            onUpdate = (dis) => { pOnUpdate.Call(dis); };
        }

        // Goes to the per-frame group and follows Add's rule on duplicate names.
        Add(new TimerInfo(pName, pDuration, pCount, onComplete, onUpdate, pIsLooped, pUsesRealTime, pAutoDestroyOwner), false);
    }
    public void LuaAddLogic(string pName, float pDuration, int pCount, LuaFunction pOnComplete, LuaFunction pOnUpdate, bool pIsLooped, bool pUsesRealTime, GameObject pAutoDestroyOwner, bool isWithGamePause)
    {
        Action onComplete = null;
        if (pOnComplete != null)
        {
            onComplete = () => { pOnComplete.Call(); };
        }

        Action<float> onUpdate = null;
        if (pOnUpdate != null)
        {
            onUpdate = (dis) => { pOnUpdate.Call(dis); };
        }

        var timerInfo = new TimerInfo(pName, pDuration, pCount, onComplete, onUpdate, pIsLooped, pUsesRealTime, pAutoDestroyOwner, true);
        timerInfo.isWithGamePause = isWithGamePause;
        Add(timerInfo, true);
    }

    public void LuaAddFrameLogic(string pName, int frame, int pCount, LuaFunction pOnComplete, LuaFunction pOnUpdate, bool pIsLooped, bool pUsesRealTime, GameObject pAutoDestroyOwner, bool isWithGamePause)
    {
        Action onComplete = null;
        if (pOnComplete != null)
        {
            onComplete = () => { pOnComplete.Call(); };
        }

        Action<float> onUpdate = null;
        if (pOnUpdate != null)
        {
            onUpdate = (dis) => { pOnUpdate.Call(dis); };
        }
        frame++;         //这里处理frame + 1帧的问题
        // Example: frame 0 becomes 1 and frame 2 becomes 3, while any frame of -1 or less ends at
        // 1 after the clamp.
        if (frame <= 0)
        {
            frame = 1;
        }

        // Duration is zero; the wait is carried by the frameDelay set on the info.
        var timerInfo = new TimerInfo(pName, 0, pCount, onComplete, onUpdate, pIsLooped, pUsesRealTime, pAutoDestroyOwner, true);
        timerInfo.frameDelay = frame;
        timerInfo.isWithGamePause = isWithGamePause;
        Add(timerInfo, true);
    }

    public void LuaAddAnimatorOver(string pName, Animator animator, LuaFunction pOnComplete, GameObject pAutoDestroyOwner)
    {
        Action onComplete = null;
        if (pOnComplete != null)
        {
            onComplete = () => { pOnComplete.Call(); };
        }

        Action<float> onUpdate = null;

        //必须非Loop，Duration必须要超过任何Animtion的事件，因为定时器结束的事件，不依赖于Update，而依赖于Duration
        TimerInfo pInfo = new TimerInfo(pName, 1000, 1, onComplete, onUpdate, false, false, pAutoDestroyOwner);
        pInfo.animator = animator;
        // Joins the per-frame group, since Add defaults isLogic to false.
        Add(pInfo);
    }

    public void Add(TimerInfo pTimer, bool isLogic = false)
    {
        if (!isLogic)
        {
            // A name already pending is ignored, and so is an active name unless it was cancelled.
            // A cancelled name may be replaced because the tick removes cancelled names before
            // merging new ones, so Dictionary.Add meets no duplicate key.
            if (_TimerAddList.ContainsKey(pTimer.Name))
                return;
            if (_TimerList.ContainsKey(pTimer.Name) && !_CancelList.Contains(pTimer.Name))
                return;
            _TimerAddList.Add(pTimer.Name, pTimer);
        }
        else
        {
            if (_TimerLogicAddList.ContainsKey(pTimer.Name))
                return;
            if (_TimerLogicList.ContainsKey(pTimer.Name) && !_CancelLogicList.Contains(pTimer.Name))
                return;
            _TimerLogicAddList.Add(pTimer.Name, pTimer);
            _TimerLogicAddNameList.Add(pTimer.Name);
        }
    }

    public void AddNextFrame(Action pCallBack)
    {
        // A fresh GUID name never matches an existing timer, so this timer is never dropped as a
        // duplicate.
        Add(new TimerInfo(Guid.NewGuid().ToString(), 0, 0, pCallBack, null, false, false, null));
    }

    public void AddNextFrame(Action pCallBack, GameObject pAutoDestroyOwner)
    {
        Add(new TimerInfo(Guid.NewGuid().ToString(), 0, 0, pCallBack, null, false, false, pAutoDestroyOwner));
    }

    public void AddDelay(string pName, float pDuration, Action pOnComplete, GameObject pAutoDestroyOwner)
    {
        // A non-positive delay runs the callback right away, inside this call, and creates no
        // timer.
        if (pDuration <= 0)
        {
            pOnComplete();
            return;
        }
        Add(new TimerInfo(pName, pDuration, 0, pOnComplete, null, false, false, pAutoDestroyOwner));
    }

    public void AddDelayLogic(string pName, float pDuration, Action pOnComplete, GameObject pAutoDestroyOwner)
    {
        // Unlike AddDelay, this has no shortcut for zero or negative durations; such a timer is
        // queued like any other.
        TimerInfo pTimer = new TimerInfo(pName, pDuration, 0, pOnComplete, null, false, false, pAutoDestroyOwner, true);
        Add(pTimer, true);
    }

    public void Cancel(string pName)
    {
        // Active timers are cancelled now but stay in their map until the next tick removes them.
        // Pending ones are simply dropped, so they never start.
        if (_TimerList.ContainsKey(pName))
        {
            _TimerList[pName].Cancel();
            _CancelList.Add(pName);
        }

        if (_TimerLogicList.ContainsKey(pName))
        {
            _TimerLogicList[pName].Cancel();
            _CancelLogicList.Add(pName);
        }

        if (_TimerAddList.ContainsKey(pName))
        {
            // 如果是刚加到Add里面的就直接删掉
            _TimerAddList.Remove(pName);
        }

        if (_TimerLogicAddList.ContainsKey(pName))
        {
            _TimerLogicAddList.Remove(pName);
            _TimerLogicAddNameList.Remove(pName);
        }
    }

    public bool IsTimerExist(string pName)
    {
        // Only the active maps are checked. A timer added this tick reports false until it is
        // merged, and a cancelled one still reports true until it is removed.
        return _TimerList.ContainsKey(pName) || _TimerLogicList.ContainsKey(pName);
    }

    public void Pause(string pName)
    {
        // Pending timers are not affected, so pausing right after Add does nothing to the new
        // timer.
        if (_TimerList.ContainsKey(pName))
            _TimerList[pName].Pause();
        if (_TimerLogicList.ContainsKey(pName))
            _TimerLogicList[pName].Pause();
    }

    public void Resume(string pName)
    {
        if (_TimerList.ContainsKey(pName))
            _TimerList[pName].Resume();
        if (_TimerLogicList.ContainsKey(pName))
            _TimerLogicList[pName].Resume();
    }

    public void CancelAllTimers()
    {
        // Pending entries and active logic entries are cleared at once. Active per-frame entries
        // are cancelled now and removed by the next Update.
        foreach (var pEach in _TimerList)
        {
            pEach.Value.Cancel();
            _CancelList.Add(pEach.Key);
        }
        foreach (var pEach in _TimerLogicList)
            pEach.Value.Cancel();
        _TimerAddList.Clear();

        _TimerLogicList.Clear();
        _TimerLogicAddList.Clear();
        _TimerLogicNameList.Clear();
        _TimerLogicAddNameList.Clear();
    }

    public void CancelAllLogicTimers()
    {
        // Per-frame timers are left untouched.
        foreach (var pEach in _TimerLogicList)
            pEach.Value.Cancel();
        _TimerLogicList.Clear();
        _TimerLogicAddList.Clear();
        _TimerLogicNameList.Clear();
        _TimerLogicAddNameList.Clear();
    }

    public void Update()
    {
        // Cancelled names go first, so a replacement with the same name in _TimerAddList can be
        // added without a duplicate-key exception.
        if (_CancelList.Count > 0)
        {
            foreach (var name in _CancelList)
            {
                _TimerList.Remove(name);
            }
            _CancelList.Clear();
        }

        if (_TimerAddList.Count > 0)
        {
            foreach (var pEach in _TimerAddList)
                _TimerList.Add(pEach.Key, pEach.Value);
            _TimerAddList.Clear();
        }

        // Finished names are collected and removed after the loop, because a dictionary cannot
        // change while it is being enumerated. Timers added by callbacks wait in _TimerAddList.
        foreach (var pEach in _TimerList)
        {
            pEach.Value.Update();
            if (pEach.Value.IsDone)
                _RemoveList.Add(pEach.Key);
        }

        for (int i = 0; i < _RemoveList.Count; i++)
            _TimerList.Remove(_RemoveList[i]);

        _RemoveList.Clear();
    }

    /// <summary>
    /// 专门用来在固定帧率下执行的计时器
    /// </summary>
    public void UpdateLogic()
    {
        //先移除
        if (_CancelLogicList.Count > 0)
        {
            foreach (var name in _CancelLogicList)
            {
                _TimerLogicList.Remove(name);
                _TimerLogicNameList.Remove(name);
            }
            _CancelLogicList.Clear();
        }

        //再添加
        if (_TimerLogicAddList.Count > 0)
        {
            // Merging walks the name list rather than the dictionary, so new logic timers join in
            // the order they were added.
            for (int i = 0; i < _TimerLogicAddNameList.Count; ++i)
            {
                var name = _TimerLogicAddNameList[i];
                var pTimer = _TimerLogicAddList[name];
                _TimerLogicList.Add(name, pTimer);
                _TimerLogicNameList.Add(name);
            }

            _TimerLogicAddList.Clear();
            _TimerLogicAddNameList.Clear();
        }

        // Ticks follow _TimerLogicNameList order, which a Dictionary does not promise.
        for (int i = 0; i < _TimerLogicNameList.Count; ++i)
        {
            var timer = _TimerLogicList[_TimerLogicNameList[i]];
            timer.Update();
            if (timer.IsDone)
                _RemoveList.Add(_TimerLogicNameList[i]);
        }

        for (int i = 0; i < _RemoveList.Count; i++)
        {
            _TimerLogicList.Remove(_RemoveList[i]);
            _TimerLogicNameList.Remove(_RemoveList[i]);
        }

        _RemoveList.Clear();
    }

}
