/*
 * Pops an All item swapped with a normal node, or with nothing. It takes the partner's colour, or
 * a random normal colour when there is no partner, and pops the blocks from GetPotentialPopBlocks
 * all at once. If the partner block also forms a merge group, a fake merge with the same ID is
 * kept and popped when this group finishes.
 */
using System;
using System.Collections.Generic;
public class PuzzlePopGroupAllColor : PuzzlePopGroupItemAll
{
    public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.ItemAllColor;
    protected override bool putOtherInPopList => true;
    private PuzzlePopGroupFakeMerge _finalFakeMerge;
    public PuzzlePopGroupAllColor(PuzzleItemNodeAll allNode, PuzzleBlockInstance normalNodeBlock)
        : base(allNode, normalNodeBlock, allNode.StayingBlock)
    {
        if (_otherNode != null)
        {
            _allNode.Value = _otherNode.Value;
        }
        else
        {
            NodeValue randNormalNodeValue = allNode.StayingBlock.ParentBoard.GetRandNormalNodeValue();
            if (randNormalNodeValue != NodeValue.None)
            {
                _allNode.Value = randNormalNodeValue;
            }
        }
        mInfo = new PopBlockListInfo(1);
        mInfo.AssignMainPopList(0, base.GetPotentialPopBlocks());
        NodeType blockMergeType = NodeType.None;
        // MakeGroup's out parameter gives the merge type. Only a non-zero type creates the fake
        // merge, and sharing the ID ties that merge to this group.
        List<PuzzleBlockInstance> list = PelviRio.Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(_otherBlock, out blockMergeType, true);
        if (blockMergeType != 0)
        {
            _finalFakeMerge = new PuzzlePopGroupFakeMerge(_otherBlock, list, blockMergeType);
            _finalFakeMerge.SetID(ID);
        }
    }
    protected override void PopInternal(PopBlockList list, Action postFinishCB)
    {
        PopBlockList(list, true, true, null, false);
        postFinishCB();
    }
    protected override void OnPopFinish(Action postFinishCB)
    {
        // The All node's colour is removed from the board's value list before the fake merge pops
        // and before base.OnPopFinish runs.
        _allNode.StayingBlock.ParentBoard.RemoveFromNodeValueList(_allNode.Value);
        if (_finalFakeMerge != null)
        {
            _finalFakeMerge.Pop();
        }
        base.OnPopFinish(postFinishCB);
    }
    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod puzzlePoppingMethod = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.Item);
        puzzlePoppingMethod.PoppingGroup = this;
        return puzzlePoppingMethod;
    }
    public override bool CanPop()
    {
        // Popping is allowed only with a normal partner or with no partner; an item partner is
        // refused.
        return _otherNode == null || _otherNode.IsNormalNode();
    }
    protected override void PutSourceStateInPopMethod()
    {
        mPoppingMethod.AddStatuses(_allNode.PuzzleStatuses);
        // The All node must have a staying block here, since it is read without a check.
        mPoppingMethod.AddStatuses(_allNode.StayingBlock.PuzzleStatuses);
        if (_otherNode != null)
        {
            mPoppingMethod.AddStatuses(_otherNode.PuzzleStatuses);
        }
        if (_otherBlock != null)
        {
            mPoppingMethod.AddStatuses(_otherBlock.PuzzleStatuses);
        }
    }
}
