/*
 * Merges two item nodes into a new item. The trigger is item1's block, and the pop info lists both
 * blocks plus one node-change key at item2's block. That key uses the type returned by
 * TryMergeToItem and no value. The pop step makes both nodes disappear, pops only the non-trigger
 * block, and then creates the new node and pops it at once.
 */
using System.Collections.Generic;

public class PuzzlePopGroupItemMerge : PuzzlePopGroup
{   
    private PuzzleNodeInstance _item1;
    private PuzzleNodeInstance _item2;

    public PuzzlePopGroupItemMerge( PuzzleNodeInstance item1, PuzzleNodeInstance item2 ) :
        base( item1.StayingBlock )
    {
        _item1 = item1;
        _item2 = item2;
        mInfo = GetPopListInfo( item1, item2 );
    }

    public override PuzzlePopGroupType GroupType
    {
        get { return PuzzlePopGroupType.ItemMerge; }
    }

    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod method = new PuzzlePoppingMethod( 1,
            mTrigger.Value, mTrigger.Type, EliminateType.Item );
        // 在Group中传一下自己，方便以后代替PoppingGroup使用
        method.PoppingGroup = this;
        return method;
    }

    public override bool CanPop()
    {
        // The group cannot pop while either node is locked in its state machine.
        return !_item1.IsFSMLocked() && !_item2.IsFSMLocked();
    }

    protected override void StartPop()
    {
        RegisterPopFunc( PopOneStep );
        StartPopProcess();
    }

    protected void PopOneStep( 
        PopBlockList list,
        System.Action postFinishCB )
    {
        for (int index = 0; index < list.DirectPopList.Count; index++)
        {
            var block = list.DirectPopList[index];
            // Disappear runs on every direct block, including the trigger, but only the other
            // block goes through PopOneBlock.
            block.StayingNode.Disappear();
            if (block != mTriggerBlock)
            {
                PopOneBlock( block, false, true, false );
            }
        }

        for (int index = 0; index < mInfo.NodeChangeList.Count; index++)
        {
            NodeKey nodeKey = mInfo.NodeChangeList[index];
            var newNode = nodeKey.ExecuteBlock.ExecuteKey(nodeKey);
            // The merged item is popped right after creation, so its own effect fires in the same
            // step.
            newNode.PopSelf( mPoppingMethod, null, true );
            newNode.PopScene( mPoppingMethod );
        }
        postFinishCB();
    }

    private PopBlockListInfo GetPopListInfo(PuzzleNodeInstance trigger,
        PuzzleNodeInstance moveTarget)
    {
        PopBlockListInfo popListInfo = new PopBlockListInfo( 1 );
        popListInfo.AddMainPopListItem( 0, trigger.StayingBlock );
        popListInfo.AddMainPopListItem( 0, moveTarget.StayingBlock );

        NodeType newNodeType = NodeTypeUtils.TryMergeToItem( trigger,
            new List<PuzzleNodeInstance>{trigger, moveTarget} );
        // The key is placed on the move target's block, so the merged item appears where item2
        // stood.
        NodeKey key = PopListFinderUtils.GenerateNodeChangeKey(
            moveTarget.StayingBlock,
            popListInfo.GetMainPopList( 0 ),
            newNodeType,
            NodeValue.None,
            true, true );
        popListInfo.NodeChangeList.Add( key );
        return popListInfo;
    }
}
