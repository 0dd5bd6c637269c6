/*
 * Merges a set of clicked blocks into a new item at the trigger block. CollectPopBlockListInfo
 * puts every given block except the trigger into the main pop list and records one node-change key
 * for the merge type. StartPop registers the stages that lock the lists, pop the main list and
 * each node-change block, twist the popped nodes toward the trigger, and play the merge effect.
 * Further stages spawn the merged item and unlock. The pop stage fills _popedNodeList, and the
 * later animation stages read it, so they need to run after the pop.
 */
using System.Collections.Generic;
using PelviRio;

class PuzzlePopGroupClickGarvoraMerge : 
        PuzzlePopGroupClickGarvoraExecutor
{
    /// <summary>
    /// The caller's blocks to merge. This list may contain the trigger block, which
    /// CollectPopBlockListInfo leaves out of the main list.
    /// </summary>
    List<PuzzleBlockInstance> _popBlockList;
    NodeType _mergeType;
    /// <summary>
    /// Starts empty for each group. The pop stage fills it, and the twist, merge-effect and done
    /// stages all read it.
    /// </summary>
    List<PuzzleBlockInstance> _popedNodeList = new List<PuzzleBlockInstance>();

    public PuzzlePopGroupClickGarvoraMerge(
        PuzzleBlockInstance triggerBlock,
        PuzzleBlockInstance dstBlock, 
        List<PuzzleBlockInstance> popBlockList, 
        NodeType mergeType) : 
        base( triggerBlock, dstBlock )
    {
        _popBlockList = popBlockList;
        _mergeType = mergeType;
    }

    public override bool IsMergeToItem()
    {
        return true;
    }

    protected override void StartPop()
    {
        RegisterPreparePopFunc( PreparePop );
        RegisterPopFunc( PopOnStepForMerge );
        // Four post-pop stages are registered in sequence. Each receives a callback and calls it
        // once its work or animation has finished.
        RegisterPostPopFunc( PlayMergeTwist );
        RegisterPostPopFunc( PlayMergeAnimation );
        RegisterPostPopFunc( OnMergeAnimDone );
        RegisterPostPopFunc( OnPopFinish );

        StartPopProcess();
    }

    void PreparePop( System.Action postFinishCB )
    {
        // Locks the main pop list and the node-change blocks while the merge plays. OnPopFinish
        // releases both locks.
        mInfo.SetMainPopListLock( true );
        PopBlockListHelper.SetLock( mInfo.NodeChangeList, true );
        PopBlockListHelper.LockNode( mInfo.NodeChangeList, false );
        postFinishCB();
    }

    void PopOnStepForMerge( PopBlockList list, System.Action postFinishCB )
    {
        // Passing _popedNodeList makes the pop record which blocks it popped, and the animation
        // stages use that record.
        PopBlockList( list, true, false, _popedNodeList );

        // 炸完所有的点，而不是只炸主路径
        for(int index = 0; index < mInfo.NodeChangeList.Count; index++)
        {
            NodeKey nodeKey = mInfo.NodeChangeList[index];
            PopOneBlock(nodeKey.ExecuteBlock, true, false, false);
        }
        postFinishCB();
    }

    void PlayMergeTwist(System.Action finishCallback)
    {
        var animList = new AnimList();
        for (int index = 0; index < _popedNodeList.Count; index++)
        {
            var node = _popedNodeList[index].StayingNode;
            animList.StartAction(() =>
            {
                node.SceneNode.DoTwist(TriggerBlock.Coord,
                    new Callback(animList.FinishOneAction));
            });
        }

        // With no popped nodes no action is ever started on the anim list, so the callback is
        // called directly instead of waiting on it.
        if (_popedNodeList.Count > 0)
        {
            animList.SetAllFinishCallBack(finishCallback);
        }
        else
        {
            finishCallback();
        }
    }

    void PlayMergeAnimation(System.Action finishCallback)
    {
        var nodes = new List<GamePuzzleNode>();
        for ( int index = 0; index < _popedNodeList.Count; index++ )
        {
            var node = _popedNodeList[index].StayingNode;
            // The trigger's own node is left out because the merge effect gathers the other nodes
            // onto the trigger's scene node.
            if ( node != mTrigger )
                nodes.Add( node.SceneNode );
        }

        Singleton<WwiseAudioManager>.Instance.PostEvent( WwiseAudioManager.EventType.BonusCreate );

        GamePuzzleEffect.PlayMergeEffect(
            TriggerBlock.StayingNode.SceneNode,
            nodes, finishCallback );
    }

    void OnMergeAnimDone( System.Action finishCallback )
    {
        for (int index = 0; index < _popedNodeList.Count; index++)
        {
            _popedNodeList[index].StayingNode.PopScene( mPoppingMethod );
        }

        // For each key, the old scene node is killed and the item node that ExecuteKey creates is
        // shown with the merge appearance.
        for(int index = 0; index < mInfo.NodeChangeList.Count; index++)
        {
            NodeKey nodeKey = mInfo.NodeChangeList[index];

            GamePuzzleNode mergeNode =  nodeKey.ExecuteBlock.StayingNode.SceneNode;
            var mergeItemNode = nodeKey.ExecuteBlock.ExecuteKey(nodeKey);
            mergeNode.Kill();
            float createTime = mergeItemNode.SceneNode.ShowAsMerge();
            if ( LastBonusHelper.CanMergedItemPop( mergeItemNode ) )
            {
                // The delay is the item's show time plus a random value between the configured
                // minimum and maximum. For example, a show time of 0.3 with a range of 0.1 to 0.5
                // gives a delay of 0.4 to 0.8.
                float delay = createTime + GarvoraRandom.Range(
                     RuntimeSingleton<PowerConfiguration>.Instance.AutoPopDelayMin,
                     RuntimeSingleton<PowerConfiguration>.Instance.AutoPopDelayMax );

                PuzzlePopGroupSelf.CreateAndPop( mergeItemNode,
                    true, null, delay );
            }
        }
        finishCallback();
    }

    void OnPopFinish( System.Action postFinishCB )
    {
        mInfo.SetMainPopListLock( false );
        PopBlockListHelper.SetLock( mInfo.NodeChangeList, false );
        postFinishCB();
    }

    public override void CollectPopBlockListInfo()
    {
        mInfo = new PopBlockListInfo( 1 );

        for (int index = 0; index < _popBlockList.Count; index++)
        {
            PuzzleBlockInstance block = _popBlockList[index];
            // The trigger stays out of the main list because it is the block the merged item is
            // created on.
            if (block != mTriggerBlock)
            {
                mInfo.AddMainPopListItem( 0, block );
            }
        }

        NodeKey key = PopListFinderUtils.GenerateNodeChangeKey( mTriggerBlock,
            _popBlockList, _mergeType, mTrigger.Value, true, true );
        mInfo.NodeChangeList.Add( key );

        // The extra-pop source covers every merge block plus the trigger. If the caller's list
        // already contains the trigger, it appears twice.
        List<PuzzleBlockInstance> totalList = new List<PuzzleBlockInstance>();
        totalList.AddRange( _popBlockList );
        totalList.Add( mTriggerBlock );
        mInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList( totalList, this );
    }
}
