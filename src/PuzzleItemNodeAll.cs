/*
 * Item node that, when popped by anything other than its own all-color groups, starts a
 * PuzzlePopGroupAllColor instead of being destroyed. The visual sequence is driven from outside in
 * two steps. StartPrepare enters POPING, plays the wait animation and runs the callback when it
 * ends. StartRaying then creates a ray to the staying node of each given block except this one,
 * and a coroutine updates the rays every frame until all are done, then hands them to the scene
 * node's OnStartRealPop. While POPING the block is not idle and alpha updates stop.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PelviRio;

public class PuzzleItemNodeAll : PuzzleItemNodeInstance
{
    /// <summary>
    /// Per-target ray record created by the scene node's AddRayTarget and advanced by its
    /// UpdateRay.
    /// </summary>
    public class RayTracing
    {
        public enum RayState
        {
            WAIT_TO_START = 0,
            RAYING,
            FADING_TO_TARGET,
            FINISH
        }

        public PuzzleNodeInstance Target;
        public LightningBoltEx ThunderHead;
        public float StartTime = 0.0f;
        public float FullyProgressTime;

        public RayState State;
    }

    public enum ItemAllState
    {
        IDLE = 0,
        POPING,
    }

    /// <summary>
    /// Gates IsBlockIdle and UpdateExtra. ChangeToPopingState sets it to POPING, and no method in
    /// this class sets it back to IDLE.
    /// </summary>
    ItemAllState _state = ItemAllState.IDLE;

    GamePuzzleNodeItemAll _nodeAll;

    List<RayTracing> _rayList = new List<RayTracing>();

    /// <summary>
    /// Type that ReplaceTargetWithChangeToItem converts targets into; None means no change is
    /// pending.
    /// </summary>
    public NodeType _changingTo = NodeType.None;

    public PuzzleItemNodeAll(NodeKey key, ItemKey iKey, PuzzleBlockInstance block) :
        base(PuzzlePatternGroup.Pattern.None, key, iKey,block)
    {
    }


    public override void BindSceneNode(GamePuzzleNode sceneNode)
    {
        base.BindSceneNode(sceneNode);
        // _nodeAll is null when the bound scene node is not a GamePuzzleNodeItemAll, and the
        // prepare, ray and alpha paths all dereference it.
        _nodeAll = sceneNode as GamePuzzleNodeItemAll;
    }
    
    public override bool IsBlockIdle()
	{
		return base.IsBlockIdle() && _state == ItemAllState.IDLE;
	}

	public override bool CanDoubleClickPop()
	{
		return false;
	}
	
	public void ChangeToPopingState()
	{
		_state = ItemAllState.POPING;
	}
    
	public void StartPrepare(Action prepareFinishCB)
    {
        ChangeToPopingState();

        _nodeAll.StartWaitAnim();

        SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(
            WaitPrepareDone(prepareFinishCB));
    }

    IEnumerator WaitPrepareDone(Action prepareFinishCB)
    {
        // Polls once per frame until the wait animation stops, then runs the callback.
        while (_nodeAll.IsPlayWaitAnim())
        {
            yield return null;
        }

        prepareFinishCB();
    }

    public void StartRaying(Action prepareFinishCB, 
        List<PuzzleBlockInstance> blocks)
    {
        // The rays are built before the coroutine starts because DoRaying iterates _rayList.
        DoStopWaitPrepare(blocks);

        SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(
            WaitForRayDone(prepareFinishCB));
    }

    IEnumerator WaitForRayDone(Action prepareFinishCB)
    {
        while (!DoRaying())
        {
            yield return null;
        }

        _nodeAll.OnStartRealPop(_rayList, prepareFinishCB);
    }
    
	public override bool CanPop(PuzzlePoppingMethod popMethod)
    {
        if (!base.CanPop(popMethod))
        {
            return false;
        }
        // A pop that is not a switch is always allowed. When the pop comes from a switch, only a
        // normal or item node may trigger it.
        if (popMethod.switchFromNode == null)
        {
            return true;
        }
        return popMethod.switchFromNode.IsNormalNode() ||
               popMethod.switchFromNode.IsItemNode();
    }

	public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, 
        PuzzleNodeInstance source, bool forcePop = false)
	{
        // Pops from the ItemAllChanger or ItemAllColor groups take the base path, so the node is
        // removed as usual.
        if (popMethod.PoppingGroup.GroupType ==
            PuzzlePopGroupType.ItemAllChanger ||
            popMethod.PoppingGroup.GroupType == 
            PuzzlePopGroupType.ItemAllColor)
        {
            return base.PopSelf(popMethod, source, forcePop);
        }

        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop);
        }

        // Any other pop starts an all-color group from this node that carries the triggering
        // method's statuses. NotDestroy keeps this node on the board.
        var _popGroup = new PuzzlePopGroupAllColor(this, null);

        _popGroup.CopyPopMethodStatuses(popMethod);
        _popGroup.Pop();
        return new PopedResult(PopResult.NotDestroy);
	}
    
	/// <summary>
	/// Left empty so the base PuzzlePopGroupItem is not built; the node's effect comes from PopSelf
	/// instead.
	/// </summary>
	protected override void TriggerItemPop()
	{
	    //do nothing;
	}

    protected override void UpdateExtra()
    {
        base.UpdateExtra();
        // While POPING nothing extra happens; in every other state the scene node's alpha is
        // refreshed on each update.
        switch (_state)
        {
        case ItemAllState.POPING:
        {
            
        }
        break;
        default:
        {
            _nodeAll.UpdateAlpha();
        }
        break;
        }
    }
    
    bool DoStopWaitPrepare(List<PuzzleBlockInstance> blocks)
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            PuzzleNodeInstance node = blocks[i].StayingNode;
            // This node's own block is skipped, but the index passed on is the block's position in
            // the list, so blocks [A, self, B] give ray indexes 0 and 2.
            if (node == this)
            {
                continue;
            }
            _rayList.Add(_nodeAll.AddRayTarget(node, i));
        }

        return true;
    }

    bool DoRaying()
    {
        bool ret = true;
        // Each ray's result is ANDed into ret, so every ray is updated each frame and the result
        // is true only when all of them report done. An empty list is done at once.
        for (int i = 0; i < _rayList.Count; i++)
        {
            var ray = _rayList[i];

            ret &= _nodeAll.UpdateRay(ray);
        }
        return ret;
    }

    /// <summary>
    /// Extra Function
    /// </summary>
    public bool NeedChange()
    {
        return _changingTo != NodeType.None;
    }

    public void SetChangeTo(NodeType type)
    {
        _changingTo = type;
    }

    /// <summary>
    /// Unlocks and idles the target, then runs a forced key on the target's block whose type is the
    /// change type for _changingTo. The node that results is locked and returned. NeedChange
    /// reports whether a type has been set.
    /// </summary>
    public PuzzleNodeInstance ReplaceTargetWithChangeToItem(
        PuzzleNodeInstance target)
    {
        target.UnLock();
        target.DoIdle();

        NodeKey key = new NodeKey
        {
            Force = true,
            Prop = { Type = NodeTypeUtils.GetNodeChangeType(_changingTo, true) },
            GeneratingEff = "FX_LastBouns_Target"
        };
        PuzzleNodeInstance node = target.StayingBlock.ExecuteKey(key, false);
        node.Lock();
        return node;
    }
}
