/*
 * Helpers for building pop lists. One keeps blocks sorted in board order as they are inserted. The
 * other builds a NodeKey that changes a block's node to a new type and value, recording the merged
 * nodes as its sources.
 */
using System.Collections.Generic;
using AssetModule;

public static class PopListFinderUtils
{
    public static void AddNodeToList(PuzzleBlockInstance node, List<PuzzleBlockInstance> list)
    {
        if (!node.Coord.Valid())
        {
            return;
        }
        // Order is higher y first, then lower x within a row. Inserting (2,5) into
        // [(0,5),(3,5),(1,2)] stops at (3,5) and gives [(0,5),(2,5),(3,5),(1,2)]. An equal
        // coordinate goes after the existing one.
        int index = 0;
        for (; index < list.Count; ++index)
        {
            if (node.Coord.y > list[index].Coord.y ||
                (node.Coord.y == list[index].Coord.y && node.Coord.x < list[index].Coord.x))
            {
                break;
            }
        }
        list.Insert(index, node);
    }


    public static NodeKey GenerateNodeChangeKey(PuzzleBlockInstance changeNode, List<PuzzleBlockInstance> mergeList, NodeType changeType, NodeValue changeValue, bool force, bool randomHV)
    {
        NodeKey changeKey = new NodeKey();
        changeKey.Prop.Type = NodeTypeUtils.GetNodeChangeType(changeType, randomHV);
        changeKey.Prop.Value = changeValue;
        changeKey.Force = force;
        changeKey.ExecuteBlock = changeNode;
        changeKey.GeneratingEff = "LocalEff";
        // The change block's own node is always the first source. Merge entries other than the
        // change block and with a staying node follow, and a null merge list adds nothing.
        changeKey.SourceNodes.Add(changeNode.StayingNode);
        for (int j = 0; mergeList != null && j < mergeList.Count; ++j)
        {
            if (mergeList[j] != changeNode && mergeList[j].StayingNode != null)
            {
                changeKey.SourceNodes.Add(mergeList[j].StayingNode);
            }
        }
        return changeKey;
    }
}
