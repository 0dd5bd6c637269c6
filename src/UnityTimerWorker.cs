/*
 * Stores timer callbacks keyed by absolute trigger time and fires them when a caller-driven Update
 * reaches that time. New timers and stop requests are queued and applied only at the start of
 * Update, so callbacks can start or stop timers without changing _actions mid-iteration. A timer
 * started inside a callback therefore fires no earlier than the next Update.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

/// <summary>
/// 计时器实现
/// </summary>
/// <remarks>
/// 计时器组件不能继承此类，计时器委托使用此类而不是monobehavior实现。
/// 计时器组件需要将功能委召到真正的计时器。
/// </remarks>
public class UnityTimerWorker
{
    private List<PendingAction> _queueingTimerActions = new List<PendingAction>();
    /// <summary>
    /// A set, so repeated stops for one ID collapse into a single removal.
    /// </summary>
    private SortedSet<int> _queueingStopTimerActions = new SortedSet<int>(); 

    /// <summary>
    /// Timers due at exactly the same time share one list and fire in the order they were added.
    /// </summary>
    SortedDictionary<float, List<PendingAction>> _actions = new SortedDictionary<float, List<PendingAction>>();
    /// <summary>
    /// Reused scratch list of due keys, cleared each Update to avoid allocating.
    /// </summary>
    List<float> _executeListTimes = new List<float>();

    private class PendingAction : IComparable<PendingAction>
    {
        public float triggerTime;
        public Callback action;

        public static PendingAction Create(float current, float delay, Callback action)
        {
            var ret = new PendingAction();
            // Trigger time is absolute, e.g. current 10 plus delay 2.5 gives 12.5.
            ret.triggerTime = current + delay;
            ret.action = action;
            return ret;
        }

        public int CompareTo(PendingAction other)
        {
            return MathUtility.Sign(this.triggerTime - other.triggerTime);
        }

        public void Recycle()
        {
            action = null;
        }

        private static SingleTypeObjectPool _sCachedPool = new SingleTypeObjectPool();
    }

    public UnityTimerWorker()
    {
    }

    public int StartTimer(float current, float seconds, Callback action)
    {
        var pending = PendingAction.Create(current, seconds, action);
        _queueingTimerActions.Add(pending);
        // The ID is this object's hash code, and StopTimer later looks the timer up by comparing
        // hash codes.
        var ret = pending.GetHashCode();
        return ret;
    }

    public void StopTimer(int timerID)
    {
        _queueingStopTimerActions.Add(timerID);
    }

    public void ClearAll()
    {
        _queueingTimerActions.Clear();        
        _actions.Clear();
        _queueingStopTimerActions.Clear();
    }

    public void Update(float delta, float current)
    {
        // Adds are applied before stops, so a timer started and stopped between two Updates is
        // removed before it can fire.
        for (int i = 0; i < _queueingTimerActions.Count; ++i)
        {
            AddTimerInternal(_queueingTimerActions[i]);
        }
        _queueingTimerActions.Clear();

        foreach (var i in _queueingStopTimerActions)
        {
            RemoveTimerInternal(i);
        }
        _queueingStopTimerActions.Clear();

        _executeListTimes.Clear();

        if (_actions.Count == 0)
            return;

        //sorteddictionary已有顺序。所以将小于当前时间的部分提出来。
        using (var it = _actions.GetEnumerator())
        {
            while (it.MoveNext())
            {
                var kv = it.Current;
                // Keys are ascending, so the scan stops at the first future time; a key equal to
                // current is treated as due.
                if (kv.Key <= current)
                {
                    _executeListTimes.Add(it.Current.Key);
                }
                else
                {
                    break;
                }
            }

            for (int i = 0; i < _executeListTimes.Count; ++i)
            {
                List<PendingAction> list;
                if (!_actions.TryGetValue(_executeListTimes[i], out list))
                    continue;
                // Every callback under a due key runs before that key is removed, and callbacks
                // that start timers only append to the queue.
                for (int j = 0; j < list.Count; ++j)
                {
                    var p = list[j];
                    list[j].action();
                    list[j].Recycle();
                }
                _actions.Remove(_executeListTimes[i]);
            }
        }
    }

    private void AddTimerInternal(PendingAction action)
    {
        if (!_actions.ContainsKey(action.triggerTime))
        {
            _actions.Add(action.triggerTime, new List<PendingAction>());
        }

        _actions[action.triggerTime].Add(action);
    }

    private void RemoveTimerInternal(int timerID)
    {
        // Linear search over every scheduled timer. Returning right after the Remove keeps the
        // foreach from continuing over the list it just changed. An emptied list stays under its
        // key until that time comes due.
        foreach (var kv in _actions)
        {
            foreach (var p in kv.Value)
            {
                if (timerID == p.GetHashCode())
                {
                    kv.Value.Remove(p);
                    p.Recycle();
                    Debug.LogWarning("remove " + timerID);
                    return;
                }
            }
        }
    }
}
