/*
 * Serializable drop rule for a block: a direction, a priority level, and an override offset.
 * CompareTo orders instances by the numeric value of Priority alone, and Clone copies all three
 * fields.
 */
using System;
using UnityEngine;

/// <summary>
/// 下落优先级的类型，优先级等级建议为 Nomal。实际等级排列为 High > Nomal > Low。
/// </summary>
[System.Serializable]
public class DroppingPriority : System.IComparable<DroppingPriority>, ICloneable
{
    [SerializeField]
    private PuzzleScene.PuzzleDir _dir;

    [SerializeField]
    private DropPriorityType _priority;

    [SerializeField]
    private Vector2 _overrideOffset = Vector2.zero;

    public DroppingPriority(PuzzleScene.PuzzleDir dir, DropPriorityType priority)
    {
        _dir = dir;
        _priority = priority;
    }

    public DroppingPriority()
    {
    }

    public PuzzleScene.PuzzleDir Dir
    {
        get { return _dir; }
    }

    public DropPriorityType Priority
    {
        get { return _priority; }
    }

    public Vector2 OverrideOffset
    {
        get { return _overrideOffset; }
    }

    public int CompareTo(DroppingPriority other)
    {
        // Only Priority takes part in the comparison; Dir and the offset are ignored. The
        // difference of the two enum integers is reduced to its sign, and a null other throws.
        return (int)Mathf.Sign((float)_priority - (int)other._priority);
    }

    public object Clone()
    {
        DroppingPriority result = new DroppingPriority(_dir, _priority);
        // The offset has no constructor parameter, so it is copied separately here.
        result._overrideOffset = _overrideOffset;
        return result;
    }
}
