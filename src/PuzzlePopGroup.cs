/*
 * Base for a group of blocks popped together. Pop runs the subclass's StartPop and then raises a
 * tutorial event. StartPopProcess chains the registered prepare functions, one call of the step
 * function per PopBlockList in mInfo, and the post functions. Each block pop walks the block's
 * statuses and the popping method's statuses in one sorted order, letting target statuses pop
 * themselves and source statuses act on the block. The base class never assigns mInfo, so a
 * subclass must set it before any pop or StartPopProcess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelviRio;
using AssetModule;

public abstract class PuzzlePopGroup
{
    protected const int MAX_DAMAGE = 99;
    protected const int NORMAL_DAMAGE = 1;
    protected const int NO_DAMAGE = 0;
    protected PuzzleNodeInstance mTrigger;
    protected PuzzleBlockInstance mTriggerBlock;

    protected PopBlockListInfo mInfo;
    protected delegate void PopOnStepFunc(PopBlockList list, Action finishCallBack);
    protected delegate void PostPopFunc(Action finishCallBack);
    protected delegate void PreparePopFunc(Action finishCallBack);

    protected PuzzlePoppingMethod mPoppingMethod;
    protected PuzzlePoppingMethod mTriggerPopingMethod;
    private static volatile int _groupIDCounter;
    public PuzzlePopGroup(PuzzleBlockInstance triggerBlock)
    {
        // The trigger node is read from the block once, here. A node that later arrives on the
        // block is not picked up.
        this.mTrigger = triggerBlock == null ? null : triggerBlock.StayingNode;
        this.mTriggerBlock = triggerBlock;
        // Static counter shared by all groups. Each new group and each UpdateID call take its next
        // value.
        this.ID = _groupIDCounter++;
        // A virtual call from the base constructor runs before the subclass constructor body, so
        // the override must not rely on fields that body sets.
        this.mPoppingMethod = CreatePoppingMethod();
    }
    protected abstract PuzzlePoppingMethod CreatePoppingMethod();


    public int ID
    {
        get;
        private set;
    }
    public PuzzleNodeInstance Trigger
    {
        get { return mTrigger; }
    }

    public PuzzleBlockInstance TriggerBlock
    {
        get { return mTriggerBlock; }
    }

    public PuzzlePoppingMethod PopMethod
    {
        get { return mPoppingMethod; }
    }

    public EliminateType PopType
    {
        get
        {
            return mPoppingMethod.PoppingType;
        }
    }

    public void SetID(int id)
    {
        ID = id;
    }
    public void SetTriggerPopingMethod(PuzzlePoppingMethod method)
    {
        mTriggerPopingMethod = method;
    }
    protected void UpdateID()
    {
        ID = _groupIDCounter++;
    }
    public virtual bool CanPop()
    {
        return false;
    }

    public virtual bool IsMergeToItem()
    {
        return false;
    }

    public abstract PuzzlePopGroupType GroupType
    {
        get;
    }

    public virtual bool NeedPlayPopAnim()
    {
        return true;
    }

    public void CopyPopMethodStatuses(PuzzlePoppingMethod popMethod)
    {
        // Appends the other method's statuses to this group's own method, so they act as sources
        // in later pops.
        foreach (IPoppable iter in popMethod.PuzzleStatuses)
        {
            mPoppingMethod.PuzzleStatuses.Add(iter);
        }
    }

    public void Pop()
    {
        StartPop();
        //抛出引导事件
        CitrusEventManager.instance.Raise<GameTutorialEvent>(GameTutorialPopEvent.Instance);
    }

    /// <summary>
    /// Pops one block and its node and returns a combined result. The result starts as NotAppear
    /// and changes only when a node-type status is visited. Obstruct becomes true if any visited
    /// target reports it.
    /// </summary>
    PopedResult GarvoraPop(PuzzleBlockInstance block, PuzzleNodeInstance node, bool ShouPopNodeScene = true)
    {
        PopedResult popedInfo = new PopedResult(PopResult.NotAppear, false);
        // Target set holds the node's and the block's statuses, ordered by PoppableComparer.
        PendingSortedSet<IPoppable> TargetStatuses = new PendingSortedSet<IPoppable>(new PoppableComparer());
        InitTargetState(TargetStatuses, block, node);
        PutSourceStateInPopMethod();
        using (SortedSet<IPoppable>.Enumerator sourceIter = this.mPoppingMethod.PuzzleStatuses.GetEnumerator(),
            targetIter = TargetStatuses.GetEnumerator())
        {
            sourceIter.MoveNext();
            // Past the end, a SortedSet enumerator's Current is the default null, which is what
            // ends the loop below when both sets are used up.
            targetIter.MoveNext();
            mPoppingMethod.ResetPopResult();
            while (targetIter.Current != null || sourceIter.Current != null)
            {
                // On a tie the target status goes first, since the comparison allows zero.
                if (targetIter.Current != null && (sourceIter.Current == null || PoppableComparer.Com(targetIter.Current, sourceIter.Current) <= 0))
                {
                    PopedResult popInstanceInfo = new PopedResult(PopResult.NotPop, false);
                    if (PopingHelper.CanPopWithPopMethod(mPoppingMethod, targetIter.Current.PopableType))
                    {
                        popInstanceInfo = targetIter.Current.PopSelf(mPoppingMethod, Trigger, false);
                        // A destroyed status that is not a node type and can take part in pops is
                        // removed from the node and block. Node-type statuses are left in place.
                        if (popInstanceInfo.popResult == PopResult.Destroy && !PopingHelper.IsNodeSet.Contains(targetIter.Current.PopableType) && PopableElementHelper.CanInvolveInPop(targetIter.Current.PopableType))
                        {
                            if (node != null)
                                node.PuzzleStatuses.Remove(targetIter.Current);
                            if (block != null)
                                block.PuzzleStatuses.Remove(targetIter.Current);
                        }
                    }
                    // The last node-type status visited decides the overall result.
                    if (PopingHelper.IsNodeSet.Contains(targetIter.Current.PopableType))
                    {
                        popedInfo.popResult = popInstanceInfo.popResult;
                    }

                    // Every visited target is recorded with HadPop, including refused ones, which
                    // are recorded as NotPop.
                    popedInfo.Obstruct = popedInfo.Obstruct || popInstanceInfo.Obstruct;
                    mPoppingMethod.HadPop(targetIter.Current.PopableType, popInstanceInfo.popResult);
                    targetIter.MoveNext();
                    continue;
                }
                // Source statuses act on the block itself, not on a single target status.
                if (PopingHelper.CanPopWithPopMethod(mPoppingMethod, sourceIter.Current.PopableType))
                {
                    sourceIter.Current.PopTarget(mPoppingMethod, block);
                }

                sourceIter.MoveNext();
            }

            // Called only after the walk, once neither enumerator is still moving over the set.
            mPoppingMethod.PuzzleStatuses.MergedPending();
            // 节点不被消除
            if (popedInfo.popResult == PopResult.NotPop)
            {
                if (node.IsInState(PuzzleNodeFSM.StateUniqueId.Unlocked) || node.IsInState(PuzzleNodeFSM.StateUniqueId.PreSetInScene))
                {
                    node.DoIdle();
                }
            }
            // The scene pop plays only when the node was actually hit, with a Destroy or
            // NotDestroy result.
            if (ShouPopNodeScene)
            {
                if (popedInfo.popResult == PopResult.Destroy || popedInfo.popResult == PopResult.NotDestroy)
                {
                    node.PopScene(mPoppingMethod);
                }
            }
        }
        return popedInfo;
    }

    private void AddList(List<PuzzleBlockInstance> blockList, PendingSortedSet<IPoppable> sortedSet)
    {
        for (int i = 0; i < blockList.Count; ++i)
        {
            sortedSet.AddRange(blockList[i].PuzzleStatuses);
        }
    }
    private void InitTargetState(PendingSortedSet<IPoppable> targetSet, PuzzleBlockInstance block, PuzzleNodeInstance node)
    {
        if (node != null)
        {
            targetSet.AddRange(node.PuzzleStatuses);
        }

        if (block != null)
        {
            targetSet.AddRange(block.PuzzleStatuses);
        }
    }
    /// <summary>
    /// Source statuses are the trigger node's, the trigger block's and those of every block in
    /// every step. They are added again on each GarvoraPop call.
    /// </summary>
    protected virtual void PutSourceStateInPopMethod()
    {
        if (Trigger != null)
            this.mPoppingMethod.AddStatuses(Trigger.PuzzleStatuses);
        if (TriggerBlock != null)
            this.mPoppingMethod.AddStatuses(TriggerBlock.PuzzleStatuses);

        List<PopBlockList>.Enumerator iter = mInfo.GetPopBlockListItor();
        while (iter.MoveNext())
        {
            AddList(iter.Current.DirectPopList, mPoppingMethod.PuzzleStatuses);
        }
    }

    /// <summary>
    /// While neighbours pop, the method is marked as popping a neighbour and its trigger block is
    /// the popped block. Both are reset to the group's values afterwards. Only neighbours listed in
    /// blockList are popped.
    /// </summary>
    private void PopExtraNode(PuzzleBlockInstance block, List<PuzzleBlockInstance> blockList)
    {
        mPoppingMethod.IsPopingNeighbour = true;
        mPoppingMethod.TriggerBlock = block;
        List<PuzzleBlockInstance> blocks = block.GetActiveNeighbours();
        for (int i = 0;i < blocks.Count;i++)
        {
            PuzzleBlockInstance tmpBlock = blocks[i];
            PuzzleNodeInstance tmp = tmpBlock.StayingNode;
            if (blockList.Contains(tmpBlock))
            {
                GarvoraPop(tmpBlock, tmp);
            }
        }
        mPoppingMethod.TriggerBlock = TriggerBlock;
        mPoppingMethod.IsPopingNeighbour = false;
    }

    protected void PopBlockList(PopBlockList list, bool unlockNode, bool popNodeScene, List<PuzzleBlockInstance> destroyedBlocks = null, bool forcePopNeighbour = false)
    {
        for (int i = 0; i < list.DirectPopList.Count; i++)
        {
            PuzzleBlockInstance block = list.DirectPopList[i];
            PopedResult popResult = PopOneBlock(block, unlockNode, popNodeScene, forcePopNeighbour);
            // Only blocks whose pop ended in Destroy are collected, and only when a list is passed
            // in.
            if (popResult.popResult == PopResult.Destroy && destroyedBlocks != null)
            {
                destroyedBlocks.Add(block);
            }
        }
    }

    protected PopedResult PopOneBlock(PuzzleBlockInstance block, bool unlockNode, bool popNodeScene, bool forcePopNeighbour = false)
    {
        // Taken before the pop, since popping can change the block's node.
        bool tmb = block.IsActiveSceneBlock() && block.StayingNode != null && block.StayingNode.CanPopNeighbour();
        // A locked node is unlocked first only when the caller asks, so locked nodes can otherwise
        // still be popped in their locked state.
        if (unlockNode && (block.StayingNode != null) && block.StayingNode.IsFSMLocked())
        {
            block.StayingNode.UnLock();
        }
        PopedResult popResult = GarvoraPop(block, block.StayingNode, popNodeScene);
        // Reads as (Destroy and tmb) or forcePopNeighbour, so force pops neighbours whatever the
        // result.
        if (popResult.popResult == PopResult.Destroy && tmb == true || forcePopNeighbour)
        {
            PopExtraNode(block, mInfo.ExtraBlockList);
        }
        return popResult;
    }


    public void PopOneWithNewID(PuzzleBlockInstance block, PuzzleNodeInstance node)
    {
        // The new ID is taken before the pop, so everything this pop does carries it.
        UpdateID();
        PopOneBlock(block, false, true, false);
    }

    public void PopOne(PuzzleBlockInstance block, PuzzleNodeInstance node)
    {
        PopOneBlock(block, false, true, false);
    }

    protected abstract void StartPop();


    /// <summary>
    /// Run in registration order before the first step.
    /// </summary>
    private List<PreparePopFunc> _prepareFuncList = new List<PreparePopFunc>();
    private List<PostPopFunc> _postPopFuncList = new List<PostPopFunc>();
    private PopOnStepFunc _popFunc;
    protected void RegisterPreparePopFunc(PreparePopFunc func)
    {
        _prepareFuncList.Add(func);
    }

    protected void RegisterPopFunc(PopOnStepFunc func)
    {
        // Replaces any earlier function, so a single step function serves every step.
        _popFunc = func;
    }

    protected void RegisterPostPopFunc(PostPopFunc func)
    {
        _postPopFuncList.Add(func);
    }

    /// <summary>
    /// Builds one action per prepare function, per step and per post function. Each action waits
    /// for its callback before the next starts. The step function must be registered whenever mInfo
    /// has a step.
    /// </summary>
    protected void StartPopProcess()
    {
        ActionSequence sequence = new ActionSequence();
        // prepart
        for (int i = 0; i < _prepareFuncList.Count; ++i)
        {
            PreparePopFunc func = _prepareFuncList[i];
            sequence.AddAction(new PendingActionFunc((Action cb) =>
            {
                func(() => { cb(); });
            }));
        }
        // pop step by step
        List<PopBlockList>.Enumerator iter = this.mInfo.GetPopBlockListItor();
        while (iter.MoveNext())
        {
            // Declared inside the loop so each action keeps its own step list.
            PopBlockList list = iter.Current;
            sequence.AddAction(new PendingActionFunc((Action callback) =>
            {
                _popFunc(list, callback);
            }));
        }

        // post pop
        for (int i = 0; i < _postPopFuncList.Count; ++i)
        {
            PostPopFunc func = _postPopFuncList[i];
            sequence.AddAction(new PendingActionFunc((Action cb) =>
            {
                func(() => { cb(); });
            }));
        }

        sequence.Start();
    }
}
