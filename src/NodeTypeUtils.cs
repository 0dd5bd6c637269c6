/*
 * Derives a merged item type from the two highest node types in a list, and picks the type a
 * changed node takes. The merge rule ranks types by their NodeType values and maps the top pair to
 * a Merged_ type. The change rule leaves every type as it is except HV1, which can be split into
 * H1 or V1 at random.
 */
using PelviRio;
using System.Collections.Generic;

public static class NodeTypeUtils
{
    public static NodeType TryMergeToItem(PuzzleNodeInstance baseNode, List<PuzzleNodeInstance> all)
    {
        // A base node that is not an item node never merges, and in that case the list is not
        // examined.
        if (!baseNode.IsItemNode())
        {
            return NodeType.None;
        }
        NodeType first = NodeType.None;
        NodeType sceond = NodeType.None;
        // Single pass keeping the top two types. An equal type falls into the second slot, so
        // [Cross, Cross] gives first = Cross and second = Cross, which returns Merged_Cross_Cross.
        // The base node counts only if it is itself in the list.
        foreach (PuzzleNodeInstance iter in all)
        {
            NodeType type = iter.Type;
            if (type > first)
            {
                sceond = first;
                first = type;
            }
            else if (type > sceond)
            {
                sceond = type;
            }
        }
        // Only the pairs listed below produce a merged type. Any other pair falls through to None,
        // including a list with a single item node, where the second type stays None.
        switch (first)
        {
            case NodeType.All:
                {
                    switch (sceond)
                    {
                        case NodeType.All:
                            return NodeType.Merged_All_All;
                        case NodeType.Cross:
                        case NodeType.H1:
                        case NodeType.V1:
                        case NodeType.Area3:
                            return NodeType.Merged_All_Changing;
                    }
                }
                break;
            case NodeType.Area3:
                {
                    switch (sceond)
                    {
                        case NodeType.Area3:
                            return NodeType.Merged_Area5;
                        case NodeType.V1:
                        case NodeType.H1:
                            return NodeType.Merged_HV3;
                        case NodeType.Cross:
                            return NodeType.Merged_Area3_Cross;
                    }
                }
                break;
            case NodeType.H1:
            case NodeType.V1:
                {
                    switch (sceond)
                    {
                        case NodeType.V1:
                        case NodeType.H1:
                            return NodeType.Merged_HV1;
                        case NodeType.Cross:
                            return NodeType.Merged_HV1_Cross;
                    }
                }
                break;
            case NodeType.Cross:
                {
                    if (sceond == NodeType.Cross)
                    {
                        return NodeType.Merged_Cross_Cross;
                    }
                }
                break;
        }
        return NodeType.None;
    }

    /// <summary>
    /// With randomHV, HV1 becomes H1 when GarvoraRandom.Range(0, 2) returns 0 and V1 otherwise.
    /// Without randomHV, or for any other type, the source type is returned unchanged.
    /// </summary>
    public static NodeType GetNodeChangeType(NodeType sourceType, bool randomHV)
    {
        switch (sourceType)
        {
            case NodeType.HV1:
                if (randomHV)
                    return GarvoraRandom.Range(0, 2) == 0 ? NodeType.H1 : NodeType.V1;
                else
                    return sourceType;
            default:
                return sourceType;
        }
    }
}
