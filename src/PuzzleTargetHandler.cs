/*
 * Tracks level targets as a tree. Each handler holds cloned targets whose Count is the amount
 * still needed, plus any sub-handlers. Count changes are applied locally and also forwarded to the
 * sub-handler chosen by ActiveSubHandler. ChangeBlockStatusForTarget instead lets the first
 * sub-handler that accepts the block take the change. Pending triggers record hits that are
 * expected but not yet counted: AddPendingTargetCount registers one and PushPendingTargetCount
 * turns it into a single decrement. Queries merge the whole tree by type, and the targets are
 * complete when no positive count remains.
 */
using System.Collections.Generic;
using ConditionalExpression;
using TalbeDex;
using UnityEngine;

public class PuzzleTargetHandler
{
    private IPuzzleTargetHandlerOwner _owner;

    private List<LevelData.LevelTarget> _targets = new List<LevelData.LevelTarget>();
    private List<PuzzleTargetHandler> _subTargetHandlers = new List<PuzzleTargetHandler>();

    private Dictionary<GameTargetType, List<object>> _pendingTargets =
        new Dictionary<GameTargetType, List<object>>();

    private List<GameTargetType> _allTargetTypes = new List<GameTargetType>();

    /// <summary>
    /// Index of the sub-handler that receives forwarded updates; any index at or past the end means
    /// none.
    /// </summary>
    public int ActiveSubHandler;

    private PuzzleTargetHandler _activeSubHandler
    {
        get
        {
            return ActiveSubHandler < _subTargetHandlers.Count
                ? _subTargetHandlers[ActiveSubHandler]
                : null;
        }
    }

    public void Init(List<LevelData.LevelTarget> targets,
        IPuzzleTargetHandlerOwner owner)
    {
        for (int i = 0; i < targets.Count; i++)
        {
            _targets.Add(targets[i].Clone() as LevelData.LevelTarget);
        }

        _owner = owner;
    }

    public void AddSubTargetHandler(PuzzleTargetHandler subHandler)
    {
        _subTargetHandlers.Add(subHandler);
    }

    public int GetTargetIndex(GameTargetType type)
    {
        // The type order is taken from the merged GetTargets on the first call that finds targets,
        // then cached. The result is that type's first-occurrence index, or -1 if it is not a
        // target.
        if (_allTargetTypes.Count == 0)
        {
            List<LevelData.LevelTarget> targets = GetTargets();
            for (int i = 0; i < targets.Count; i++)
            {
                _allTargetTypes.Add(targets[i].Type);
            }
        }
        return _allTargetTypes.FindIndex(t => t == type);
    }

    public void AddPendingTargetCount(GameTargetType type, object trigger) {
        if (_activeSubHandler != null) {
            _activeSubHandler.AddPendingTargetCount(type, trigger);
        }
        // A trigger is recorded only when this handler has its own target of that type, and the
        // same trigger object can be added more than once.
        var target = _targets.Find(t => t.Type == type);
        if (target != null) {
            if (!_pendingTargets.ContainsKey(type)) {
                _pendingTargets.Add(type,new List<object>());
            }
            _pendingTargets[type].Add(trigger);
        }
    }

    public void PushPendingTargetCount(GameTargetType type,object trigger) {
        if (_activeSubHandler != null) {
            _activeSubHandler.PushPendingTargetCount(type, trigger);
        }
        if (!_pendingTargets.ContainsKey(type)) {
            return;
        }
        List<object> list = _pendingTargets[type];
        // Only a registered trigger decrements, and one Push removes one entry, so pushing an
        // object added once twice counts once. The count never goes below zero.
        if (list.Contains(trigger))
        {
            var target = _targets.Find(t => t.Type == type);
            if (target != null) target.Count = Mathf.Max(0, target.Count - 1);
            list.Remove(trigger);
        }
    }

    public int GetTargetCounter(GameTargetType type)
    {
        int result = 0;
        // Sums across all sub-handlers, not only the active one, plus this handler's own count.
        for (int i = 0; i < _subTargetHandlers.Count; i++)
        {
            result += _subTargetHandlers[i].GetTargetCounter(type);
        }
        var target = _targets.Find(t => t.Type == type);
        result += target != null ? target.Count : 0;
        return result;
    }

    public void AddTargetCount(GameTargetType type, int count)
    {
        if (_activeSubHandler != null)
        {
            _activeSubHandler.AddTargetCount(type,count);
        }
        var target = _targets.Find(@var => @var.Type == type);
        if (target == null) return;
        // Clamped at zero: 2 remaining with a change of 5 leaves 0.
        target.Count = Mathf.Max(0, target.Count - count);
    }

    protected bool ResponseFor(PuzzleBlockInstance block)
    {
        return _owner.ResponseFor(block);
    }
    
    // if success change count and return true
    public bool ChangeBlockStatusForTarget(GameTargetType type,
        PuzzleBlockInstance block, int changeScore)
    {
        // Sub-handlers are tried in order and the first that accepts ends the search. Only when
        // none accepts does this handler's owner decide. A change accepted here also goes through
        // AddTargetCount, which forwards it to the active sub-handler as well.
        for (int i = 0; i < _subTargetHandlers.Count; i++)
        {
            PuzzleTargetHandler subHandler = _subTargetHandlers[i];
            if (subHandler.ChangeBlockStatusForTarget(type, block, changeScore))
            {
                return true;
            }
        }
        if (!ResponseFor(block))
        {
            return false;
        }
        AddTargetCount(type, changeScore);
        return true;
    }

    public List<LevelData.LevelTarget> GetTargets()
    {
        List<LevelData.LevelTarget> targets = new List<LevelData.LevelTarget>();
        targets.AddRange(_targets);
        for (int i = 0; i < _subTargetHandlers.Count; i++)
        {
            targets.AddRange(_subTargetHandlers[i].GetTargets());
        }
        // Same-type targets from this handler and its sub-handlers are merged: Red 3 here and Red
        // 2 below give Red 5.
        targets = PuzzleTargetHelper.Combine(targets);
        return targets;
    }

    public bool IsTargetsWillComplete()
    {
        for (int i = 0; i < _subTargetHandlers.Count; i++) {
            if (!_subTargetHandlers[i].IsTargetsWillComplete()) {
                return false;
            }
        }
        // Every sub-handler must pass first. Then each local type with a positive count needs at
        // least that many pending triggers: Red 3 needs 3 registered triggers.
        var targets = PuzzleTargetHelper.Compress(_targets);
        for (int i = 0; i < targets.Count; i++) {
            LevelData.LevelTarget target = targets[i];
            if (!_pendingTargets.ContainsKey(target.Type) ||
                _pendingTargets[target.Type].Count < target.Count) {
                return false;
            }
        }
        return true;
    }

    public bool IsTargetsComplete()
    {
        List<LevelData.LevelTarget> targets = GetTargets();
        // Complete when no merged type has a count above zero, which is also true when there are
        // no targets.
        targets = PuzzleTargetHelper.Compress(targets);
        return targets.Count == 0;
    }
}

/// <summary>
/// Combine adds the first target of each type as its Clone and adds later counts of that type onto
/// that entry. Compress keeps the original objects whose Count is above zero.
/// </summary>
public static class PuzzleTargetHelper
{
    public static List<LevelData.LevelTarget> Combine(
        this List<LevelData.LevelTarget> targets)
    {
        List<LevelData.LevelTarget> result = new List<LevelData.LevelTarget>();
        for (int i = 0; i < targets.Count; i++)
        {
            LevelData.LevelTarget target = result.Find(@var => @var.Type == targets[i].Type);
            if (target == null)
            {
                result.Add(targets[i].Clone() as LevelData.LevelTarget);
            }
            else
            {
                target.Count += targets[i].Count;
            }
        }
        return result;
    }

    public static List<LevelData.LevelTarget> Compress(this
        List<LevelData.LevelTarget> targets)
    {
        List<LevelData.LevelTarget> result = new List<LevelData.LevelTarget>();
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i].Count > 0)
            {
                result.Add(targets[i]);
            }
        }
        return result;
    }
}
