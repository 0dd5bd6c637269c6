/*
 * Pops an All item that was combined with another item. The All node takes a random normal colour
 * and becomes the other item's type, with H1 and V1 both becoming HV1. The blocks from
 * GetPotentialPopBlocks then pop one after another. PreparePop consumes the partner item before
 * PopInternal schedules the delayed pops.
 */
using System;
public class PuzzlePopGroupAllChanger : PuzzlePopGroupItemAll
{
    public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.ItemAllChanger;
    protected override bool putOtherInPopList => false;
    public PuzzlePopGroupAllChanger(PuzzleItemNodeAll allNode, PuzzleBlockInstance itemNodeBlock, PuzzleBlockInstance triggerBlock)
        : base(allNode, itemNodeBlock, triggerBlock)
    {
        // Assigned before GetPotentialPopBlocks runs; a None result keeps the node's current
        // value.
        NodeValue randNormalNodeValue = allNode.StayingBlock.ParentBoard.GetRandNormalNodeValue();
        if (randNormalNodeValue != NodeValue.None)
        {
            _allNode.Value = randNormalNodeValue;
        }
        mInfo = new PopBlockListInfo(1);
        mInfo.AssignMainPopList(0, base.GetPotentialPopBlocks());
    }
    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod puzzlePoppingMethod = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.Item);
        puzzlePoppingMethod.PoppingGroup = this;
        return puzzlePoppingMethod;
    }
    protected override void PreparePop(Action prepareFinishCB)
    {
        // The partner node is unlocked and made to disappear before its block is popped.
        base.PreparePop(prepareFinishCB);
        _allNode.SetChangeTo(GetChangeToTypeTemplate(_otherNode));
        _otherNode.UnLock();
        _otherNode.Disappear();
        PopOneBlock(_otherBlock, false, true, false);
    }
    protected override void PopInternal(PopBlockList list, Action postFinishCB)
    {
        // Sorts by descending y, so rows with larger y pop first; y values 2, 5, 3 become 5, 3, 2.
        list.DirectPopList.Sort((PuzzleBlockInstance left, PuzzleBlockInstance right) => right.Coord.y - left.Coord.y);
        UnityLogicTimer instance = SimpleSingleton<UnityLogicTimer>.Instance;
        for (int i = 0; i < list.DirectPopList.Count; i++)
        {
            PuzzleBlockInstance block = list.DirectPopList[i];
            // The i-th block waits (i + 1) × PopDelay, so even the first block waits one step.
            // With a delay of 0.1 s, the third block fires at 0.3 s.
            float delaySeconds = (i + 1) * RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.PopDelay;
            instance.StartTimer(delaySeconds, delegate
            {
                // If the block does not pop, the ready effect on its staying node is destroyed
                // instead.
                if (PopOneBlock(block, true, true, false).popResult == PopResult.NotPop)
                {
                    block.StayingNode.SceneNode.DestroyItemAllReadyEff();
                }
            });
        }
        // Called right away, before any timer fires, so completion does not wait for the staggered
        // pops.
        postFinishCB();
    }
    public override bool CanPop()
    {
        return true;
    }
    private NodeType GetChangeToTypeTemplate(PuzzleNodeInstance itemNode)
    {
        switch (itemNode.Type)
        {
            case NodeType.H1:
            case NodeType.V1:
                return NodeType.HV1;
            default:
                return itemNode.Type;
        }
    }
    protected override void PutSourceStateInPopMethod()
    {
        mPoppingMethod.AddStatuses(_allNode.PuzzleStatuses);
        if (_allNode.StayingBlock != null)
        {
            mPoppingMethod.AddStatuses(_allNode.StayingBlock.PuzzleStatuses);
        }
        mPoppingMethod.AddStatuses(_otherNode.PuzzleStatuses);
        if (_otherBlock != null)
        {
            mPoppingMethod.AddStatuses(_otherBlock.PuzzleStatuses);
        }
    }
}
