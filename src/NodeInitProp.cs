/*
 * Serializable description of a node's type, value and hit points, defaulting to Normal, None and
 * 1. Equality and hashing both use all three fields, so instances work as value keys, for example
 * in List.Find lookups.
 */
using System;

/// <summary>
/// 初始化节点属性
/// </summary>
[Serializable]
public class NodeInitProp : IEquatable<NodeInitProp>
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public NodeType Type = NodeType.Normal;

    /// <summary>
    /// 节点值
    /// </summary>
    public NodeValue Value = NodeValue.None;

    /// <summary>
    /// 血量
    /// </summary>
    public int HitPoint = 1;

    public NodeInitProp()
    {
        Reset();
    }

    public NodeInitProp(NodeType nodeType, NodeValue nodeValue)
    {
        // Field initializers run first, so HitPoint stays 1.
        Type = nodeType;
        Value = nodeValue;
    }

    public NodeInitProp(NodeInitProp from)
    {
        // Copy overwrites all three fields; a null from throws.
        Copy(from);
    }

    /// <summary>
    /// 复制
    /// </summary>
    /// <param name="from"></param>
    public void Copy(NodeInitProp from)
    {
        Type = from.Type;
        Value = from.Value;
        HitPoint = from.HitPoint;
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        Type = NodeType.Normal;
        Value = NodeValue.None;
        HitPoint = 1;
    }

    public NodeInitProp Clone()
    {
        NodeInitProp clone = new NodeInitProp();
        clone.Type = Type;
        clone.Value = Value;
        clone.HitPoint = HitPoint;
        return clone;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as NodeInitProp);
    }

    public override int GetHashCode()
    {
        // Equal props always give equal hashes. Example: numeric Type 2, Value 3 and HitPoint 1
        // give 2 + 87 + 174 = 263.
        return (int)Type + (int)Value * 29 + HitPoint * 29 * 6;
    }

    public bool Equals(NodeInitProp prop)
    {
        // A null argument, including a non-NodeInitProp passed to Equals(object), gives false.
        return prop != null && Type == prop.Type && Value == prop.Value && HitPoint == prop.HitPoint;
    }

    /// <summary>
    /// 判断是否是具体的节点种类
    /// </summary>
    /// <returns></returns>
    public bool IsSpecified()
    {
        // Preset is never specified. Normal or DiscolorBall count as specified only when a Value
        // is set: Normal with None gives false, Normal with Red gives true.
        return ((Type != NodeType.Normal && Type != NodeType.DiscolorBall) || Value != NodeValue.None) && Type != NodeType.Preset;
    }

    /// <summary>
    /// 判断是否是预设节点
    /// </summary>
    /// <returns></returns>
    public bool IsPreset()
    {
        return Type == NodeType.Preset;
    }
}
