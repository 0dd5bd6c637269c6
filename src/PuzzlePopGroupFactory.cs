/*
 * Chooses which pop groups a swap of two blocks produces. The choice depends on which side holds a
 * node, whether a node is of type All, and whether the nodes are items. CreatPuzzlePopGroup
 * separately maps a pattern to an item pop group.
 */
using System.Collections.Generic;

public static class PuzzlePopGroupFactory
{
    public static List<PuzzlePopGroup> GetPopGroupForSwitchPair(
        PuzzleBlockInstance srcBlock,
        PuzzleBlockInstance dstBlock)
    {
        PuzzleNodeInstance srcNode = srcBlock.StayingNode;
        PuzzleNodeInstance dstNode = dstBlock.StayingNode;
        // Both flags are false for an empty side, so the branches below can test emptiness and
        // type separately.
        bool isSrcAll = srcNode != null && srcNode.Type == NodeType.All;
        bool isDstAll = dstNode != null && dstNode.Type == NodeType.All;
        if (srcNode == null && dstNode == null)
        {
            // should not happen
            return null;
        }
        else if (isSrcAll && dstNode == null ||
            isDstAll && srcNode == null)
        {
            // should not happen
            return null;
        }
        else if (isSrcAll && isDstAll)
        {
            // Two All nodes are merged like two items.
            return new List<PuzzlePopGroup>
            {
                new PuzzlePopGroupItemMerge(srcNode, dstNode),
            };
        }
        else if (isSrcAll && dstNode!=null || 
            isDstAll && srcNode!=null)
        {
            // Exactly one side is an All node. If the other node is an item, the result is an
            // AllChanger group that also receives dstBlock. Otherwise it is an AllColor group
            // acting on the other node's block.
            var allNode = !isSrcAll ? dstNode : srcNode;
            var otherNode = !isSrcAll ? srcNode : dstNode;
            if (otherNode.IsItemNode())
            {
                return new List<PuzzlePopGroup>
                {
                    new PuzzlePopGroupAllChanger( allNode as PuzzleItemNodeAll, 
                        otherNode.StayingBlock, dstBlock ),
                };
            }
            else
            {
                return new List<PuzzlePopGroup>
                {
                    new PuzzlePopGroupAllColor( allNode as PuzzleItemNodeAll, 
                        otherNode.StayingBlock ),
                };
            }
        }
        else if (srcNode == null || dstNode == null)
        {
            // 有一个是触发块
            PuzzleNodeInstance node = srcNode ?? dstNode;
            // The empty side's block becomes the destination passed with the one node.
            PuzzleBlockInstance blockInstance = srcNode == null ? srcBlock : dstBlock;
            return new List<PuzzlePopGroup>
            {
                new PuzzlePopGroupClickGarvora( node, blockInstance ),
            };
        }
        else if (srcNode.IsItemNode() && dstNode.IsItemNode())
        {
            return new List<PuzzlePopGroup>
            {
                new PuzzlePopGroupItemMerge( srcNode, dstNode ),
            };
        }
        else
        {
            // Two plain nodes each get their own group, and each group takes the other side's
            // block as its destination, so two groups are returned.
            return new List<PuzzlePopGroup>
            {
                new PuzzlePopGroupClickGarvora( srcNode, dstBlock),
                new PuzzlePopGroupClickGarvora( dstNode, srcBlock )
            };
        }
    }

    public static PuzzlePopGroup CreatPuzzlePopGroup(PuzzlePatternGroup.Pattern pattern, PuzzleBlockInstance blockInstance)
    {
        PuzzlePopGroup popGroup = null;

        // Only the Area pattern yields a group; every other pattern returns null.
        if ( pattern == PuzzlePatternGroup.Pattern.Area )
        {
            popGroup = new PuzzlePopGroupItem("ItemArea", blockInstance, pattern, PuzzlePatternGroup.Offset5,
                PuzzlePatternGroup.RangeCross5);
        }

        return popGroup;
    }
}
