/*
 * NodeKey is a plain data holder: the initial type and value, the source nodes, the block acting
 * on them, a force flag, and optional effect and extra data. NodeTypeHelper adds a type comparison
 * in which HV1 matches H1 and V1.
 */
using System.Collections.Generic;
using System;

public class NodeKey
{
    public NodeInitProp Prop = new NodeInitProp();
    public List<PuzzleNodeInstance> SourceNodes = new List<PuzzleNodeInstance>();
    public PuzzleBlockInstance ExecuteBlock;
    public bool Force = false;
    public const string LocalEffName = "LocalEff";
    public string GeneratingEff = string.Empty;
    public object ExtraNodeProp;

    public NodeKey()
    {
       
    }

    public NodeKey(NodeType type, NodeValue value)
    {
        Prop.Type = type;
        Prop.Value = value;
    }
}


public static class NodeTypeHelper
{
    /// <summary>
    /// HV1 和 H，V判龙相同
    /// </summary>
    public static bool NodeTypeEqual(this NodeType left, NodeType right)
    {
        // The check works in both directions, but H1 and V1 never match each other. HV1 vs V1 is
        // true, H1 vs V1 is false, and every other pair uses plain equality.
        if (left == NodeType.HV1)
        {
            return (right == NodeType.HV1
            || right == NodeType.H1
            || right == NodeType.V1);
        }
        if (right == NodeType.HV1)
        {
            return (left == NodeType.HV1
            || left == NodeType.H1
            || left == NodeType.V1);
        }
        return left == right; ;
    }
}
