/*
 * Plays a merge with no node movement. The constructor records one node-change key that turns the
 * merge blocks into the merged type at the trigger. The main pop list is never filled. The pop
 * step draws a short-lived line from each non-trigger direct pop block to the trigger, pops the
 * list, and then executes the key to show the new node.
 */
using System.Collections.Generic;
using UnityEngine;

// 假合成 - 道具都不动，播放连线特效，并补充上合成后的道具
public class PuzzlePopGroupFakeMerge : PuzzlePopGroup
{
    public PuzzlePopGroupFakeMerge( PuzzleBlockInstance triggerBlock,
        List<PuzzleBlockInstance> mergeList, NodeType mergeType ) :
        base( triggerBlock )
    {
        // The value is read from the trigger's staying node, so the trigger block must hold a
        // node.
        NodeKey nodeChangeKey = PopListFinderUtils.GenerateNodeChangeKey(
            triggerBlock, mergeList, mergeType,
            triggerBlock.StayingNode.Value, true, true );

        mInfo = new PopBlockListInfo( 1 );
        mInfo.NodeChangeList.Add( nodeChangeKey );

        mInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList( mergeList, this );
    }

    public override PuzzlePopGroupType GroupType
    {
        get { return PuzzlePopGroupType.FakePop; }
    }

    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod method = new PuzzlePoppingMethod( 1,
            mTrigger.Value, mTrigger.Type, EliminateType.PlayerClick );
        // 在Group中传一下自己，方便以后代替PoppingGroup使用
        method.PoppingGroup = this;
        return method;
    }

    protected override void StartPop()
    {
        RegisterPopFunc( PopInternal );
        StartPopProcess();
    }

    void PopInternal( PopBlockList list, System.Action finishCallBack )
    {
        for (int index = 0; index < list.DirectPopList.Count; index++)
        {
            var block = list.DirectPopList[index];
            if (block != TriggerBlock)
            {
                GameObject lineEffet = GamePuzzleEffect.PlayMergeLineEffect(
                    block.SceneBlock.transform, TriggerBlock.SceneBlock.transform );
                // Each line effect is destroyed after half a second, independently of the pop.
                Object.DestroyObject( lineEffet, 0.5f );
            }
        }

        PopBlockList( list, false, false, null, true );

        for (int index = 0; index < mInfo.NodeChangeList.Count; index++)
        {
            NodeKey nodeKey = mInfo.NodeChangeList[index];
            var node = nodeKey.ExecuteBlock.ExecuteKey(nodeKey);
            node.SceneNode.ShowAsMerge();
        }

        // The callback is null-checked, so a caller may omit it.
        if (finishCallBack != null)
            finishCallBack();
    }
}
