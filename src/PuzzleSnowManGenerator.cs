/*
 * Builds snowmen after the board is set up. It collects every block holding a SubSnowMan node,
 * groups them by PresetGroupID, and creates one PuzzleNodeSnowMan per group on that group's first
 * block. Each new snowman receives the whole group's blocks, gets its game node created, is given
 * its block, and then has its view placed over its parts.
 */
using System.Collections.Generic;

public class PuzzleSnowManGenerator
{
    public PuzzleSnowManGenerator()
    {
    }

    public static void GenerateSnowMan(PuzzleBoardAllBlockEnumerator itor)
    {
        Dictionary<int, List<PuzzleBlockInstance>> groupRelation = new Dictionary<int, List<PuzzleBlockInstance>>();
        var blocks = BlockListHelper.GetBlocks(itor.GetAllBlocks(), BlockListHelper.GetSpecificTypeNodeTypeBlock(NodeType.SubSnowMan, NodeValue.None, false));
        for (int i = 0; i < blocks.Count; ++i)
        {
            var block = blocks[i];
            if (!groupRelation.ContainsKey(block.PresetGroupID))
            {
                groupRelation.Add(block.PresetGroupID, new List<PuzzleBlockInstance>());
            }
            groupRelation[block.PresetGroupID].Add(block);
        }
        var itor2 = groupRelation.GetEnumerator();
        // One key is built once and reused for every group.
        var snowManKey = new NodeKey();
        snowManKey.Prop.Type = NodeType.SnowMan;
        snowManKey.Prop.Value = NodeValue.None;
        while (itor2.MoveNext())
        {
            var entry = itor2.Current;
            // The first block added for this group ID, in the enumerator's order.
            var uperLeftBlock = entry.Value[0];
            PuzzleNodeSnowMan node = NodeFactory.CreateNodeInstance(snowManKey, uperLeftBlock, itor2.Current.Value) as PuzzleNodeSnowMan;
            uperLeftBlock.SceneBlock.CreateGameNode(node, snowManKey);
            node.SetStayingBlock(uperLeftBlock);
            // Uses the snowman's scene node, so it has to run after CreateGameNode.
            node.AdjustGameNodePosition();
        }
    }
}
