/*
 * Base for pops started by an All node together with another block. StartPop chains four stages.
 * The prepare stage locks the nodes, and the ray stage narrows the main list to poppable blocks of
 * the All node's color in shuffled order, builds the extra list and starts the rays. Then comes
 * the subclass's PopInternal, and finally OnPopFinish, which unlocks and pops the All node's own
 * block. Subclasses set putOtherInPopList to decide whether the other block is popped with the
 * same-color ones.
 */
using System.Collections.Generic;
using PelviRio; 

//多功能球 部分面板的PopGroup定义
public abstract class PuzzlePopGroupItemAll : PuzzlePopGroup
{
    protected PuzzleItemNodeAll _allNode;
    protected PuzzleNodeInstance _otherNode;
    protected PuzzleBlockInstance _otherBlock;

    protected abstract bool putOtherInPopList { get; }

    public PuzzlePopGroupItemAll( PuzzleItemNodeAll allNodeBlock, 
        PuzzleBlockInstance otherNodeBlock, 
        PuzzleBlockInstance triggerBlock ) :
        base( triggerBlock )
    {
        _allNode = allNodeBlock;
        // _otherNode is null when no block is given or when the given block holds no node; both
        // cases are null-checked later.
        _otherNode = otherNodeBlock == null ? 
            null :
            otherNodeBlock.StayingNode;
        _otherBlock = otherNodeBlock;
    }

    protected override void StartPop()
    {
        RegisterPreparePopFunc( PreparePop );
        RegisterPreparePopFunc( StartRay );
        RegisterPopFunc( PopInternal );
        RegisterPostPopFunc( OnPopFinish );

        StartPopProcess();
    }

    protected virtual void PreparePop( System.Action prepareFinishCB )
    {
        mInfo.SetMainPopListLock( true );
        if (_otherNode != null)
        {
            _otherNode.Lock();
        }
        if (_otherBlock != null)
        {
            _otherBlock.Lock( true );
        }
        _allNode.StayingBlock.Lock( true );
        _allNode.Lock();
        // StartPrepare receives the callback, so the ray stage waits until the All node's
        // preparation is done.
        _allNode.StartPrepare( prepareFinishCB );
    }

    protected virtual void StartRay( System.Action startRayCallback )
    {
        // The main list is unlocked so it can be replaced. The other node is unlocked only if its
        // state lock is still held.
        mInfo.SetMainPopListLock( false );
        if (_otherNode != null && _otherNode.IsFSMLocked())
        {
            _otherNode.UnLock();
        }

        var filteredPopList = FilterPopList( mInfo.GetMainPopList(0) );
        mInfo.AssignMainPopList( 0, filteredPopList );

        // The All node's block joins the extra-list source but never the main pop list.
        List<PuzzleBlockInstance> list = new List<PuzzleBlockInstance>( filteredPopList );
        list.Add( _allNode.StayingBlock );
        mInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList( list, this );

        // The new list is relocked, with its nodes, before the rays start, so those blocks stay
        // reserved until the pop.
        mInfo.SetMainPopListLock( true );
        mInfo.LockNodeInPopList( true );
        _allNode.StartRaying( startRayCallback, filteredPopList );
    }

    protected abstract void PopInternal( PopBlockList list, System.Action postFinishCB );

    protected virtual void OnPopFinish( System.Action postFinishCB )
    {
        _allNode.StayingBlock.Lock( false );
        // The All node's own block is popped only after its lock is released.
        PopOneBlock( _allNode.StayingBlock, true, true, true );
        if (_otherBlock != null)
        {
            _otherBlock.Lock( false );
        }
        mInfo.SetMainPopListLock( false );
        postFinishCB();
    }

    /// <summary>
    /// Gathers every active, matchable, poppable block of the All node's color through a NodeColor
    /// pattern. Unlike FilterPopList, this method appends the other block without checking for a
    /// duplicate.
    /// </summary>
    protected List<PuzzleBlockInstance> GetPotentialPopBlocks()
    {
        // get all blocks, usually for all-color computing
        PuzzlePatternGroup patternGroup = new PuzzlePatternGroup(
            _allNode.StayingBlock,
            PuzzlePatternGroup.Pattern.NodeColor, null, null,
            this, _allNode.Value, false );

        List<PuzzleBlockInstance> blockList =  BlockListHelper.GetBlocks(
            patternGroup.BlockList,
            BlockListHelper.FilterActiveSceneBlock,
            BlockListHelper.FilterCanPopLockNode,
            BlockListHelper.FilterCanMatchBlock );

        if (putOtherInPopList && _otherNode != null)
        {
            blockList.Add(_otherNode.StayingBlock);
        }

        return blockList;
    }

    class SameColorFilter : BlockListHelper.BlockFilter
    {
        public NodeValue NodeColor;
        public override bool Accept( PuzzleBlockInstance block )
        {
            return block.StayingNode != null &&
                block.StayingNode.Value == NodeColor;
        }
    }

    private List<PuzzleBlockInstance> FilterPopList(
        List<PuzzleBlockInstance> oldList)
    {
        // For example, with a red All node and a main list of A red, B blue and C red, the result
        // is A and C. The other block is added if putOtherInPopList is set and it is missing, and
        // the order is then shuffled.
        List<PuzzleBlockInstance> resultList = BlockListHelper.GetBlocks(oldList,
            BlockListHelper.FilterCanPopLockNode,
            new SameColorFilter { NodeColor = _allNode.Value });
        if (putOtherInPopList && 
            _otherNode != null &&
            !resultList.Contains(_otherNode.StayingBlock))
        {
            resultList.Add( _otherNode.StayingBlock );
        }

        PuzzleBlockInstance[] array = resultList.ToArray();
        SortAlgorithm.Shuffle( array );

        return new List<PuzzleBlockInstance>( array );
    }
}
