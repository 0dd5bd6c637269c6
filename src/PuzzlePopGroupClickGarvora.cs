/*
 * Wraps a click-triggered pop in one of three executors and forwards pop checks and actions to it.
 * The group from PuzzlePopGroupChanger.MakeGroup and its merge type choose the executor: item
 * triggers get the item executor, a group with no merge type gets the normal one, and a group with
 * a merge type gets the merge one.
 */
using System.Collections.Generic;
public class PuzzlePopGroupClickGarvora : PuzzlePopGroup
{
    protected PuzzlePopGroupClickGarvoraExecutor _popGroupInternal;
    public override PuzzlePopGroupType GroupType => _popGroupInternal.GroupType;
    /// <summary>
    /// Init is virtual and runs from here, so an override runs before the subclass constructor
    /// body.
    /// </summary>
    public PuzzlePopGroupClickGarvora(PuzzleNodeInstance trigger, PuzzleBlockInstance dstBlock)
        : base(trigger.StayingBlock)
    {
        NodeType mergeItemType = NodeType.None;
        List<PuzzleBlockInstance> blockList = PelviRio.Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(mTriggerBlock, out mergeItemType, true);
        Init(trigger, dstBlock, blockList, mergeItemType);
    }
    /// <summary>
    /// An item trigger gets an executor even when the group is empty; a non-item trigger with no
    /// group gets none.
    /// </summary>
    protected virtual void Init(PuzzleNodeInstance trigger, PuzzleBlockInstance dstBlock, List<PuzzleBlockInstance> blockList, NodeType mergeItemType)
    {
        if (trigger.IsItemNode())
        {
            _popGroupInternal = new PuzzlePopGroupClickGarvoraItem(trigger.StayingBlock, dstBlock);
            _popGroupInternal.CollectPopBlockListInfo();
        }
        else if (blockList == null || blockList.Count == 0)
        {
            _popGroupInternal = null;
        }
        else if (mergeItemType == NodeType.None)
        {
            _popGroupInternal = new PuzzlePopGroupClickGarvoraNormal(trigger.StayingBlock, dstBlock, blockList);
            _popGroupInternal.CollectPopBlockListInfo();
        }
        else
        {
            _popGroupInternal = new PuzzlePopGroupClickGarvoraMerge(trigger.StayingBlock, dstBlock, blockList, mergeItemType);
            _popGroupInternal.CollectPopBlockListInfo();
        }
    }
    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod puzzlePoppingMethod = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.PlayerClick);
        puzzlePoppingMethod.PoppingGroup = this;
        return puzzlePoppingMethod;
    }
    /// <summary>
    /// Without an executor, each of these checks reports false.
    /// </summary>
    public override bool IsMergeToItem()
    {
        return _popGroupInternal != null && _popGroupInternal.IsMergeToItem();
    }
    public bool CanPopLater()
    {
        return _popGroupInternal != null && _popGroupInternal.CanPopLater();
    }
    public override bool CanPop()
    {
        return _popGroupInternal != null && _popGroupInternal.CanPop();
    }
    /// <summary>
    /// These calls use the executor without a check, so popping requires CanPop to have returned
    /// true.
    /// </summary>
    protected override void StartPop()
    {
        _popGroupInternal.Pop();
    }
    protected override void PutSourceStateInPopMethod()
    {
        _popGroupInternal.Put();
    }
}
