/*
 * Runs click-pop logic with the node's own block as the destination. For non-item nodes it first
 * re-picks which block of the group acts as trigger; an item-node trigger gets no executor, so
 * CanPop reports false.
 */
using System.Collections.Generic;
public class PuzzlePopGroupAutoCheck : PuzzlePopGroupClickGarvora
{
    public PuzzlePopGroupAutoCheck(PuzzleNodeInstance trigger)
        : base(trigger, trigger.StayingBlock)
    {
    }
    protected override void Init(PuzzleNodeInstance trigger, PuzzleBlockInstance dstBlock, List<PuzzleBlockInstance> blockList, NodeType mergeItemType)
    {
        if (blockList != null && blockList.Count > 0)
        {
            mTriggerBlock = GetChangeBlock(blockList);
            mTrigger = mTriggerBlock.StayingNode;
        }
        if (trigger.IsItemNode())
        {
            _popGroupInternal = null;
        }
        else
        {
            base.Init(mTrigger, dstBlock, blockList, mergeItemType);
        }
    }
    /// <summary>
    /// Called only with a non-empty list. Picks the first block whose statuses all allow changing
    /// key, or else the first block.
    /// </summary>
    private PuzzleBlockInstance GetChangeBlock(List<PuzzleBlockInstance> blockList)
    {
        for (int i = 0; i < blockList.Count; i++)
        {
            if (blockList[i].CanAllStatusChangeKey())
            {
                return blockList[i];
            }
        }
        return blockList[0];
    }
}
