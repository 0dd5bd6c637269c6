/*
 * Abstract base for a node on the board. It takes type, colour and hit points from its NodeKey and
 * drives its life through a PuzzleNodeFSM. BindSceneNode creates the FSM and queues the node with
 * the board's NodeHolder, which then calls Update each frame. A pop passes CanPop, then PopSelf
 * applies damage and calls FSM.DoPop at zero hit points. PopScene then plays a pop or hurt
 * animation, and the pop callback sends the FSM to drop out. DoDropOutStart and DoDropOutDone
 * leave the block and finally Die. Subclasses override the virtual hooks and checks.
 */
using PelviRio;
using LevelData;
using System.Collections.Generic;
using UnityEngine;

public abstract class PuzzleNodeInstance : IPoppable
{
    /// <summary>
    /// Where a node is dropping to; while targetBlock is set, IsBlockIdle reports the node as busy.
    /// </summary>
    public struct DropingTarget
    {
        public PuzzleBlockInstance targetBlock;
        public bool isTelePot;
        public DropPriorityType droppingPriority;
        public DropingTarget(PuzzleBlockInstance targetBlock, DropPriorityType droppingPriority, bool isTelePot)
        {
            this.targetBlock = targetBlock;
            this.isTelePot = isTelePot;
            this.droppingPriority = droppingPriority;
        }

        public void Reset()
        {
            targetBlock = null;
            droppingPriority = DropPriorityType.Low;
            isTelePot = false;
        }
    }
    /// <summary>
    /// Starts cleared: no block, Low priority, not a teleport.
    /// </summary>
    public DropingTarget DropTarget = new DropingTarget(null, DropPriorityType.Low, false);

    private PuzzleBoard _parentBoard;
    public List<PuzzleNodeInstance> SourceNodes;
    public PuzzleBlockInstance StayingBlock;

    public bool IsPendingPop;
    public PuzzlePoppingMethod PopMethod;

    public GamePuzzleNode SceneNode { get; private set; }
    public PuzzleNodeFSM FSM { get; private set; }
    public readonly NodeBasicProp BasicProp;
    public NodeType Type;
    public NodeValue Value;
    public NodeKey GeneratedKey;
    /// <summary>
    /// Created once in the constructor; PopSelf records every accepted pop here, and CanPop uses it
    /// to refuse repeated pops.
    /// </summary>
    protected readonly PuzzleNodeLastPopInfoHolder _LastPopInfo;

    private string _Name;
    /// <summary>
    /// Default only: the constructor overwrites it from the key.
    /// </summary>
    protected int _HitPoint = 1;
    public virtual int HitPoint
    {
        get { return this._HitPoint; }
        set { this._HitPoint = value; }
    }

    /// <summary>
    /// Ordered by PoppableComparer. The node adds itself in the constructor, so the set is never
    /// empty.
    /// </summary>
    public PendingSortedSet<IPoppable> PuzzleStatuses 
        = new PendingSortedSet<IPoppable>(new PoppableComparer());

    /// <summary>
    /// block must be non-null, since its ParentBoard is read here. StayingBlock is not set by this
    /// constructor, and FSM stays null until BindSceneNode.
    /// </summary>
    public PuzzleNodeInstance(NodeKey key, PuzzleBlockInstance block)
    {
        GeneratedKey = key;
        SourceNodes = key.SourceNodes;
        Value = key.Prop.Value;
        Type = key.Prop.Type;
        _HitPoint = key.Prop.HitPoint;
        BasicProp = NodeFactory.GetNodeBasicProp(key.Prop.Type);
        this.PuzzleStatuses.Add(this);
        _parentBoard = block.ParentBoard;
        _LastPopInfo = new PuzzleNodeLastPopInfoHolder(this);
    }

    /// <summary>
    /// Invalid when the node sits on no block, for example after OnDropOutStartFinish clears
    /// StayingBlock.
    /// </summary>
    public FastVector2Int Coord
    {
        get
        {
            return StayingBlock == null ? FastVector2Int.Invalid : StayingBlock.Coord;
        }
    }

    /// <summary>
    /// Overrides must call this base: it creates the FSM the checks below rely on and queues the
    /// node for per-frame updates.
    /// </summary>
    public virtual void BindSceneNode(GamePuzzleNode sceneNode)
    {
        this.SceneNode = sceneNode;
        this.FSM = new PuzzleNodeFSM(this);
        _Name = this.SceneNode.name;
        _parentBoard.NodeHolder.RegisterNode(this);
    }

    /// <summary>
    /// The holder only holds nodes that went through BindSceneNode, so FSM is set for IsBlockIdle
    /// here. The AND leaves AllBlocksIdle false once any node is busy.
    /// </summary>
    public bool Update()
    {
        if (FSM != null)
        {
            FSM.Update();
        }
        PuzzleGameMain.GameStatistics.AllBlocksIdle &= IsBlockIdle();
        UpdateExtra();
        return true;
    }

    protected virtual void UpdateExtra()
    {
    }

    public virtual void OnStartGame()
    {
        // Only requests the transition; the FSM applies it on a later update.
        FSM.PendingTransitionTo(PuzzleNodeFSM.StateUniqueId.PreSetInScene);
    }

    public virtual void OnNewTurn()
    {
    }

    public virtual void OnEndTurn()
    {
    }

    public virtual void OnPuzzleEnd()
    {
    }

    /// <summary>
    /// Unregistering is queued until the holder's next Update, but the block is left right away.
    /// </summary>
    public virtual void Destroy()
    {
        _parentBoard.NodeHolder.UnRegisterNode(this);
        QuitBlock();
    }

    public virtual void Lock()
    {
        FSM.DoLock();
    }

    public virtual void UnLock()
    {
        FSM.DoUnLock();
    }

    public virtual void DoIdle()
    {
        FSM.DoIdle();
    }

    /// <summary>
    /// Sends both drop-out notifications back to back with no animation, then dies.
    /// </summary>
    public virtual void Disappear()
    {
        PuzzleGameMain.PuzzleScene.PreNodeDropOut(this);
        PuzzleGameMain.PuzzleScene.OnNodeDropOut(this);
        Die();
    }

    public virtual void Die()
    {
        // FSM is null when no scene node was ever bound.
        if (FSM != null)
        {
            FSM.DoDie();
        }
        QuitBlock();
    }

    public virtual void QuitBlock()
    {
        // Does nothing if another node already holds the block, so repeated calls are no-ops.
        if (this.StayingBlock != null && this.StayingBlock.StayingNode == this)
        {
            this.StayingBlock.Leave(this);
        }
    }

    public virtual void CheckPop()
    {
    }

    public virtual void DoDamage(int d)
    {
        HitPoint -= d;
    }

    /// <summary>
    /// forcePop skips CanPop. The pop is recorded before damage, so the same group cannot hit this
    /// node twice. Example: HitPoint 3 and Damage 1 leave 2, the FSM returns to Idle and the result
    /// is NotDestroy; Damage 3 leaves 0 and the result is Destroy.
    /// </summary>
    public virtual PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop);
        }
        PopMethod = popMethod;
        _LastPopInfo.RecordPopInfo(popMethod);
        DoDamage(popMethod.Damage);
        if (HitPoint < 1)
        {
            PuzzleGameMain.GameStatistics.OnNodePoped(this, popMethod);
            FSM.DoPop();
            if (SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.LastBonus && IsItemNode())
            {
                // The shared static event object is filled in with this node's type right before
                // it is raised.
                LastBonusHelper.sLastBonusItemPopEvent.type = Type;
                CitrusEventManager.instance.Raise<LastBonusItemPopEvent>(LastBonusHelper.sLastBonusItemPopEvent);
            }
            return new PopedResult(PopResult.Destroy);
        }
        else
        {
            if (!FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
            {
                FSM.DoIdle();
            }
            return new PopedResult(PopResult.NotDestroy);
        }
    }

    /// <summary>
    /// Plays the influence animation and stops the influence with Swallow; the incoming parameter
    /// is not changed.
    /// </summary>
    public virtual InfluenceParam Influence(InfluenceParam influPara)
    {
        SceneNode.DoInfluenceAni(influPara);
        InfluenceParam param = new InfluenceParam();
        param.LastResult = InfluenceResult.Swallow;
        return param;
    }

    public virtual void PopScene(PuzzlePoppingMethod popMethod)
    {
        // At zero or fewer hit points the pop animation's callback, OnSceneNodePoped, starts the
        // drop-out; otherwise only a hurt animation plays.
        if (HitPoint <= 0)
        {
            SceneNode.DoPop(popMethod, this.OnSceneNodePoped);
        }
        else
        {
            SceneNode.DoHurt(popMethod);
        }
    }

    protected virtual void OnSceneNodePoped()
    {
        FSM.DoDropOut();
    }

    public virtual void PopTarget(PuzzlePoppingMethod popMethod, PuzzleBlockInstance target)
    {
    }

    public virtual void DoDropOutStart(bool immediately)
    {
        PuzzleGameMain.PuzzleScene.PreNodeDropOut(this);
        PuzzleGameMain.GameStatistics.OnNodeStartDropOut(this);
        // immediately skips the scene animation and finishes at once.
        if (immediately)
        {
            OnDropOutStartFinish();
        }
        else
        {
            SceneNode.OnDropOutStart(new Callback(OnDropOutStartFinish));
        }
    }

    private void OnDropOutStartFinish()
    {
        // QuitBlock reads StayingBlock, so it has to run before the field is cleared.
        QuitBlock();
        StayingBlock = null;
    }

    public virtual void DoDropOutDone(bool immediately)
    {
        if (immediately)
        {
            OnDropOutDoneFinish();
        }
        else
        {
            SceneNode.OnDropOutDone(new Callback(OnDropOutDoneFinish));
        }
    }

    private void OnDropOutDoneFinish()
    {
        PuzzleGameMain.PuzzleScene.OnNodeDropOut(this);
        PuzzleGameMain.GameStatistics.OnNodeDropOutDone(this);
        Die();
    }

    public virtual void DoSwitchStart()
    {
    }

    public virtual void DoDoubleClick(System.Action finishAction)
    {
        if (finishAction != null) finishAction.Invoke();
    }

    /// <summary>
    /// Three gates in order: the last-pop record (interval and group), the neighbour colour and
    /// flags when the pop comes from a neighbour, then the FSM state and pop type.
    /// </summary>
    public virtual bool CanPop(PuzzlePoppingMethod popMethod)
    {
        if (!_LastPopInfo.CanPop(popMethod))
        {
            return false;
        }

        if (popMethod.IsPopingNeighbour && !PoppableByNeighbour(popMethod))
        {
            return false;
        }

        if (!CanPop(popMethod.PoppingType))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// False with no FSM, when Locked, with no block, or when BasicProp.PopMethod lacks the type.
    /// Otherwise only the Unlocked and Idle states allow a pop.
    /// </summary>
    public virtual bool CanPop(EliminateType popMethodType)
    {
        if (FSM == null)
        {
            return false;
        }
        if (FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Locked))
        {
            return false;
        }
        if (this.StayingBlock == null)
        {
            return false;
        }
        if (!BasicProp.PopMethod.HasFlag(popMethodType))
        {
            return false;
        }
        if (IsInState(PuzzleNodeFSM.StateUniqueId.Unlocked) || IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
        {
            return true;
        }
        return false;
    }

    public virtual bool CanSwitch()
    {
        return true;
    }

    public virtual bool CanDoubleClickPop()
    {
        return false;
    }

    public virtual bool CanPopNeighbour()
    {
        return BasicProp.CanPopNeighBour;
    }

    /// <summary>
    /// True unless some PuzzleState entry refuses. The node's own entry is skipped unless it is
    /// itself a PuzzleState.
    /// </summary>
    public bool CanAllStatesPopNeighbour(PuzzlePoppingMethod popMethod)
    {
        bool result = true;
        using (var itor = this.PuzzleStatuses.GetEnumerator())
        {
            while (itor.MoveNext())
            {
                if (itor.Current is PuzzleState && !(itor.Current as PuzzleState).CanPopNeighbour(popMethod))
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// After the flag check, None on either side matches any colour. Example: a node with Value
    /// None accepts a neighbour pop of any colour.
    /// </summary>
    public virtual bool PoppableByNeighbour(PuzzlePoppingMethod popMethod)
    {
        if (!BasicProp.PopMethodTypeByNeighBour.HasFlag(popMethod.PoppingType))
        {
            return false;
        }
        return Value == NodeValue.None || popMethod.Value == NodeValue.None || Value == popMethod.Value;
    }

    /// <summary>
    /// Needs a bound FSM; it compares the raw state ID as a byte.
    /// </summary>
    public bool IsFSMLocked()
    {
        return FSM.CurrentStateID == (byte)PuzzleNodeFSM.StateUniqueId.Locked;
    }

    public bool CanLock()
    {
        // Locking is allowed in more states than CanLockInPop accepts; that one allows only Idle
        // and Dropping.
        return IsInState(PuzzleNodeFSM.StateUniqueId.Idle)
            || IsInState(PuzzleNodeFSM.StateUniqueId.Dropping)
            || IsInState(PuzzleNodeFSM.StateUniqueId.PreSetInScene)
            || IsInState(PuzzleNodeFSM.StateUniqueId.Unlocked);
    }

    public virtual bool CanLockInPop()
    {
        return IsInState(PuzzleNodeFSM.StateUniqueId.Idle)
            || IsInState(PuzzleNodeFSM.StateUniqueId.Dropping);
    }

    public bool CanBeShuffled()
    {
        // Needs a StayingBlock; with none, this throws before the block check.
        return BasicProp.CanShuffle && StayingBlock.CanAllStatuesSwitch();
    }

    public virtual bool CanExpand()
    {
        return false;
    }

    public virtual NodeKey GetExpandKey()
    {
        return null;
    }

    public virtual bool CanMove()
    {
        // Calls the FSM directly, so unlike IsInState this needs a bound FSM.
        return BasicProp.CanMove && FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Idle);
    }

    public virtual bool CanDrop()
    {
        if (!BasicProp.CanDrop)
        {
            return false;
        }
        // Init also counts, so freshly created nodes can drop in.
        return FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Idle) ||
            FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Dropping) ||
            FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Init);
    }

    public virtual bool CanBlockProp()
    {
        return BasicProp.CanBlockPop;
    }

    public virtual bool IsBlockIdle()
    {
        // DroppingOut counts as idle so that leaving nodes do not hold up AllBlocksIdle, as long
        // as no drop target is pending.
        return (FSM.IsInState(PuzzleNodeFSM.StateUniqueId.Idle) ||
            FSM.IsInState(PuzzleNodeFSM.StateUniqueId.DroppingOut))
            && DropTarget.targetBlock == null;
    }

    public virtual bool IsItemNode()
    {
        return false;
    }

    public virtual bool IsNormalNode()
    {
        return false;
    }

    public virtual bool CanPassBy(PuzzleNodeInstance node)
    {
        // By default a node lets only itself pass.
        return node == this;
    }

    public virtual bool IsInState(PuzzleNodeFSM.StateUniqueId id)
    {
        // Safe before BindSceneNode: with no FSM, every state test is false.
        return FSM != null && FSM.IsInState(id);
    }

    public PopableElementType PopableType
    {
        get
        {
            return BasicProp.PopableType;
        }
    }

    public virtual bool CanChangeKey()
    {
        return true;
    }

    public virtual bool CanMatch()
    {
        return true;
    }
}
