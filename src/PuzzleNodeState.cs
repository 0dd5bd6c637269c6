/*
 * States for the puzzle node state machine. The base class wraps a GamePuzzleNodeFSMState made by
 * CreateGameState and forwards enter, leave, Reason and Act to it together with the owner's
 * SceneNode. Subclasses supply their id and behaviour. Init waits for the scene node's init
 * callback and then goes Idle. Idle starts drop-outs and drops. Dropping moves a node across
 * blocks, including teleports. DroppingOut chooses between an instant finish and an animation.
 * Dead kills the scene node.
 */
using UnityEngine;
using PelviRio;

public abstract class PuzzleNodeState : FSMState
{
    protected PuzzleNodeInstance mOwner;
    protected GamePuzzleNodeFSMState mGameNodeState;

    public PuzzleNodeState(PuzzleNodeInstance node)
    {
        mOwner = node;

        // CreateGameState is virtual and runs from the base constructor, so overrides run before a
        // subclass constructor body and must not rely on fields it sets.
        mGameNodeState = CreateGameState();
    }

    /// <summary>
    /// Read through the owner each time rather than stored.
    /// </summary>
    protected PuzzleNodeFSM mFSM { get { return mOwner.FSM; } }
    
    protected virtual GamePuzzleNodeFSMState CreateGameState()
    {
        return new GamePuzzleNodeFSMState();
    }

    public virtual void Reset()
    {
        mGameNodeState.Reset();
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);

        mGameNodeState.DoBeforeEntering(mOwner.SceneNode);
    }

    public override void DoBeforeLeaving(IFSMHost host)
    {
        base.DoBeforeLeaving(host);
        
        mGameNodeState.DoBeforeLeaving(mOwner.SceneNode);
    }

    public override void Act(IFSMHost host)
    {
        base.Act(host);

        mGameNodeState.Act(mOwner.SceneNode);
    }

    public override void Reason(IFSMHost host)
    {
        base.Reason(host);

        mGameNodeState.Reason(mOwner.SceneNode);
    }
}

public class PuzzleNodeStateInit : PuzzleNodeState
{
    protected bool mInited = false;
    protected bool mfirstPass = true;
    public PuzzleNodeStateInit(PuzzleNodeInstance node) : base(node)
    {

    }
    public override void Reset()
    {
        mfirstPass = true;
        mInited = false;
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Init;
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);
    }

    public override void Reason(IFSMHost host)
    {
        // DoInit is started only once. mInited is set by its callback and checked on every Reason,
        // so Idle follows on the first Reason after the callback, which is the same call if the
        // callback runs at once. This override does not forward Reason to the wrapped game state.
        if (mfirstPass)
        {
            mfirstPass = false;
            mOwner.SceneNode.DoInit(() =>
            {
                mInited = true;
            });
        }

        if (mInited)
        {
            mFSM.DoIdle();
        }
    }

    public override void Act(IFSMHost host)
    {
    }
}

public class PuzzleNodeStateIdle : PuzzleNodeState
{
    public PuzzleNodeStateIdle(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Idle;
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);

        // On entry the row is set, pops are checked, and any previous drop target is cleared.
        mOwner.SceneNode.SetRow();

        mOwner.CheckPop();

        mOwner.DropTarget.Reset();
    }

    public override void DoBeforeLeaving(IFSMHost host)
    {
        base.DoBeforeLeaving(host);

        mOwner.SceneNode.OnLeavingIdle();

        // Leaving Idle marks the board as not all idle.
        PuzzleGameMain.GameStatistics.AllBlocksIdle = false;
    }

    public override void Act(IFSMHost host)
    {
        base.Act(host);
    }

    public override void Reason(IFSMHost host)
    {
        // Collection is checked first. The drop test below still runs in the same Reason.
        if (mOwner.StayingBlock.CanColloctNow())
        {
            mFSM.DoDropOut();
        }

        // Drops only when a target exists, the target lets this node pass, and the current block,
        // if any, is unlocked. Otherwise the target is reset so a stale target is not reused.
        if (mOwner.DropTarget.targetBlock != null 
            && mOwner.DropTarget.targetBlock.CanPassBlock(mOwner, PuzzleScene.PuzzleDir.None)
            && (mOwner.StayingBlock == null || !mOwner.StayingBlock.IsLocked()))
        {
            mFSM.DoDropping();
        }
        else
        {
            mOwner.DropTarget.Reset();
        }
    }
}

/// <summary>
/// Same entry, leave and Reason behaviour as Idle; only the id differs.
/// </summary>
public class PuzzleNodeStatePresetInScene : PuzzleNodeStateIdle
{
    public PuzzleNodeStatePresetInScene(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.PreSetInScene;
    }

    public override void Reason(IFSMHost host)
    {
        base.Reason(host);
    }
}

public class PuzzleNodeStateDropping : PuzzleNodeState
{
    private PuzzleBlockInstance _teleFromBlock = null;
    private PuzzleBlockInstance _teleToBlock = null;

    public PuzzleNodeStateDropping(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Dropping;
    }

    protected override GamePuzzleNodeFSMState CreateGameState()
    {
        return new GamePuzzleNodeFSMDropping();
    }

    private void DoIdle()
    {
        // The direction is taken before the node is snapped onto its block, because after the snap
        // both positions are equal.
        var dir = PuzzleDirUtility.GetDir(mOwner.SceneNode.transform.position,
                    mOwner.StayingBlock.SceneBlock.transform.position);
        mOwner.SceneNode.transform.position = mOwner.StayingBlock.SceneBlock.transform.position;
        mFSM.TransitionTo(PuzzleNodeFSM.StateUniqueId.Idle);
        mOwner.SceneNode.DoDither(dir);
    }

    public override void Act(IFSMHost host)
    {
        base.Act(host);

        if (mOwner == null)
        {
            return;
        }

        GamePuzzleNodeFSMDropping droppingGameState = mGameNodeState as GamePuzzleNodeFSMDropping;

        float velocity = 0;

        // Each true result moves the node on to its next target block. The loop lets one Act pass
        // through several blocks, and it stops into Idle when there is no target, the target
        // cannot be passed, or the current block is locked.
        while (droppingGameState.UpdateVelocity(mOwner.SceneNode, mOwner.StayingBlock.SceneBlock,
                                                ref velocity))
        {
            if (mOwner.DropTarget.targetBlock == null)
            {
                DoIdle();
                return;
            }

            PuzzleBlockInstance newStayingBlock = mOwner.DropTarget.targetBlock;

            if (!newStayingBlock.CanPassBlock(mOwner, PuzzleScene.PuzzleDir.None)
                || mOwner.StayingBlock.IsLocked())
            {
                DoIdle();
                return;
            }
            else
            {
                // The from and to blocks are remembered so EnterTeleport and LeavingTeleport can
                // play effects on them later.
                if (mOwner.DropTarget.isTelePot)
                {
                    _teleFromBlock = mOwner.StayingBlock;
                    _teleToBlock = mOwner.DropTarget.targetBlock;
                    droppingGameState.SetTeleport(_teleFromBlock.GetTeleportInDir(), _teleToBlock.GetTeleportOutDir());
                }

                // A node still pending in its block's generator is popped from there and faded in,
                // and StayingBlock is cleared instead of calling Leave.
                if (mOwner.StayingBlock.NodeGenerator.HavePendingNode())
                {
                    mOwner.StayingBlock.NodeGenerator.PopPendingNode();
                    mOwner.SceneNode.DoFadeIn(RuntimeSingleton<DroppingConfiguration>.Instance.AlphaFadeInDuration);
                    mOwner.StayingBlock = null;
                }
                else
                {
                    mOwner.StayingBlock.Leave(mOwner);
                }

                mOwner.DropTarget.targetBlock.Stay(mOwner);
                mOwner.DropTarget.Reset();
            }
        }

        var teleportType = droppingGameState.UpdateNodePosition(mOwner.SceneNode, mOwner.StayingBlock.SceneBlock,
                                                                velocity);

        // And requires every bit of the flag, so entering and leaving can both fire in the same
        // Act.
        if(And(teleportType, GamePuzzleNodeFSMDropping.TeleportDoingType.Entering))
        {
            EnterTeleport();
        }

        if(And(teleportType, GamePuzzleNodeFSMDropping.TeleportDoingType.Leaving))
        {
            LeavingTeleport();
        }
    }

    private bool And(GamePuzzleNodeFSMDropping.TeleportDoingType a, GamePuzzleNodeFSMDropping.TeleportDoingType b)
    {
        return (a & b) == b;
    }

    public void EnterTeleport()
    {
        _teleFromBlock.TeleportBlock.PlayTeleportingFX(true);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.Teleport);
    }

    public void LeavingTeleport()
    {
        _teleToBlock.TeleportBlock.PlayTeleportingFX(false);
    }
}

public class PuzzleNodeStatePopping : PuzzleNodeState
{
    public PuzzleNodeStatePopping(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Popping;
    }

    protected override GamePuzzleNodeFSMState CreateGameState()
    {
        return new GamePuzzleNodeFSMPopping();
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);
    }
}

public class PuzzleNodeStateDroppingOut : PuzzleNodeState
{
    public PuzzleNodeStateDroppingOut(PuzzleNodeInstance node) : base(node)
    {
    }
 
    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.DroppingOut;
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);

        // If a target position exists, a normal node whose popping group merges to an item, or any
        // item node, finishes dropping out at once with true. Other nodes unload effects and
        // animate toward finalPos. Without a target position, the drop-out starts and finishes at
        // once with false.
        Vector3 finalPos;

        if (GameMain.Instance.GetTargetPosition(mOwner, out finalPos))
        {
            if (mOwner.PopMethod != null
                && mOwner.PopMethod.PoppingGroup != null
                && ((mOwner.IsNormalNode() && mOwner.PopMethod.PoppingGroup.IsMergeToItem())
                    || mOwner.IsItemNode()))
            {
                mOwner.DoDropOutStart(true);
                mOwner.DoDropOutDone(true);
            }
            else
            {
                mOwner.SceneNode.UnloadEffs();
                mOwner.DoDropOutStart(false);
                mOwner.SceneNode.PlayNodeDropOutAnimation(finalPos);
            }
        }
        else
        {
            mOwner.DoDropOutStart(false);
            mOwner.DoDropOutDone(false);
        }
    }
}

public class PuzzleNodeStateDead : PuzzleNodeState
{
    public PuzzleNodeStateDead(PuzzleNodeInstance node) : base(node) { }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Dead;
    }

    /// <summary>
    /// Reason is not forwarded, so a dead node neither reasons nor requests moves; the transition
    /// table gives Dead no exits either.
    /// </summary>
    public override void Reason(IFSMHost host)
    {
        return;
    }

    public override void DoBeforeEntering(IFSMHost host)
    {
        base.DoBeforeEntering(host);

        // Killing the scene node happens on entry, after the base forwards the enter to the game
        // state.
        mOwner.SceneNode.Kill();
    }
}

public class PuzzleNodeStateLocked : PuzzleNodeState
{
    public PuzzleNodeStateLocked(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Locked;
    }
}

public class PuzzleNodeStateUnlocked : PuzzleNodeState
{
    public PuzzleNodeStateUnlocked(PuzzleNodeInstance node) : base(node)
    {
    }

    public override int GetUniqueId()
    {
        return (int)PuzzleNodeFSM.StateUniqueId.Unlocked;
    }
}
