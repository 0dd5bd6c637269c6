/*
 * Per-node state machine. It registers nine states, each with one transition object keyed by the
 * state's id, and wires a fixed table of allowed moves between them. The Do methods request moves
 * through TransitionTo. Update applies any pending transition and then runs the current state's
 * Reason and Act, but only while the game scene can update.
 */
using UnityEngine;
using System.Collections.Generic;
using PelviRio;

public class PuzzleNodeFSM : FSMSystem
{
    public enum StateUniqueId
    {
        None = 0,
        Init = 1,
        Idle = 1 << 1,
        /// <summary>
        /// 6 sets the Idle bit plus 1 &lt;&lt; 2, so IsInState(Idle) is also true while the current
        /// id is PreSetInScene.
        /// </summary>
        PreSetInScene = 6,
        Dropping = 1 << 3,
        DroppingOut = 1 << 4,
        Popping = 1 << 5,
        Dead = 1 << 6,
        Locked = 1 << 7,
        Unlocked = 1 << 8
    }

    protected PuzzleNodeInstance mOwner;
    /// <summary>
    /// One transition per state id, created in AddState; a state id added twice makes
    /// Dictionary.Add throw.
    /// </summary>
    protected Dictionary<int, FSMTransition> mTranstions;

    private StateUniqueId _pendingTrans;

    public PuzzleNodeFSM(PuzzleNodeInstance node)
    {
        mOwner = node;

        mTranstions = new Dictionary<int, FSMTransition>();

        Setup();
    }

    public override void AddState(FSMState s)
    {
        base.AddState(s);

        mTranstions.Add(s.GetUniqueId(), new FSMTransition(s.GetUniqueId()));
    }

    /// <summary>
    /// States must be added before any AddTransition call, because AddTransition looks up the
    /// target's transition by id. Dead has no outgoing moves, Locked leads only to Unlocked, and
    /// DroppingOut leads only to Dead.
    /// </summary>
    protected void Setup()
    {
        PuzzleNodeState mInit = new PuzzleNodeStateInit(mOwner);
        AddState(mInit);

        PuzzleNodeState mIdle = new PuzzleNodeStateIdle(mOwner);
        AddState(mIdle);
        
        PuzzleNodeState mPreSetInMap = new PuzzleNodeStatePresetInScene(mOwner);
        AddState(mPreSetInMap);

        PuzzleNodeState mDropping = new PuzzleNodeStateDropping(mOwner);
        AddState(mDropping);

        PuzzleNodeState mPopping = new PuzzleNodeStatePopping(mOwner);
        AddState(mPopping);

        PuzzleNodeState mDroppingOut = new PuzzleNodeStateDroppingOut(mOwner);
        AddState(mDroppingOut);

        PuzzleNodeState mdDead = new PuzzleNodeStateDead(mOwner);
        AddState(mdDead);

        PuzzleNodeStateLocked mLocked = new PuzzleNodeStateLocked(mOwner);
        AddState(mLocked);

        PuzzleNodeStateUnlocked mUnLocked = new PuzzleNodeStateUnlocked(mOwner);
        AddState(mUnLocked);

        //address transtion relation
        AddTransition(mInit, mIdle);
        AddTransition(mInit, mPreSetInMap);
        AddTransition(mInit, mdDead);
        AddTransition(mInit, mDropping);
        AddTransition(mInit, mPopping);

        AddTransition(mIdle, mPopping);
        AddTransition(mIdle, mDropping);
        AddTransition(mIdle, mDroppingOut);
        AddTransition(mIdle, mdDead);
        AddTransition(mIdle, mLocked);

        AddTransition(mPreSetInMap, mPopping);
        AddTransition(mPreSetInMap, mDropping);
        AddTransition(mPreSetInMap, mDroppingOut);
        AddTransition(mPreSetInMap, mdDead);
        AddTransition(mPreSetInMap, mLocked);
        AddTransition(mPreSetInMap, mIdle);

        AddTransition(mDropping, mIdle);
        AddTransition(mDropping, mPopping);
        AddTransition(mDropping, mdDead);
        AddTransition(mDropping, mLocked);

        AddTransition(mDroppingOut, mdDead);

        AddTransition(mPopping, mDroppingOut);
        AddTransition(mPopping, mIdle);

        AddTransition(mLocked, mUnLocked);

        AddTransition(mUnLocked, mdDead);
        AddTransition(mUnLocked, mPopping);
        AddTransition(mUnLocked,mIdle);
        AddTransition(mUnLocked, mLocked);
    }

    public bool DoIdle()
    {
        return TransitionTo(StateUniqueId.Idle);
    }

    public bool DoDropping()
    {
        return TransitionTo(StateUniqueId.Dropping);
    }

    public bool DoPop()
    {
        return TransitionTo(StateUniqueId.Popping);
    }

    public bool DoDie()
    {
        // Refused while dead or popping, so a popping node is not killed midway.
        return !IsInState(StateUniqueId.Dead) && !IsInState(StateUniqueId.Popping) && TransitionTo(StateUniqueId.Dead);
    }

    public bool DoLock()
    {
        return TransitionTo(StateUniqueId.Locked);
    }

    public bool DoUnLock()
    {
        return IsInState(StateUniqueId.Locked) && TransitionTo(StateUniqueId.Unlocked);
    }

    public bool DoDropOut()
    {
        return TransitionTo(StateUniqueId.DroppingOut);
    }

    public bool IsInState(StateUniqueId id)
    {
        // Bitwise test: it is true when every bit of id is set in the current id, and None matches
        // any state.
        return (CurrentStateID & (int)id) == (int)id;
    }

    public void Update()
    {
        if (SimpleSingleton<PuzzleGameMain>.Instance.CanUpdateScene())
        {
            // Guarded because None has no entry in mTranstions. A transition requested during the
            // previous update takes effect before this update's Reason and Act.
            if (_pendingTrans != StateUniqueId.None)
            {
                TransitionTo(_pendingTrans);
                _pendingTrans = StateUniqueId.None;
            }

            mCurrentState.Reason(null);
            mCurrentState.Act(null);
        }
    }

    // 延迟转换。在自己的帧都处理完后，最后调用。
    public void PendingTransitionTo(StateUniqueId state)
    {
        // Only one pending transition is kept; a later call overwrites an earlier one.
        _pendingTrans = state;
    }

    public bool TransitionTo(StateUniqueId state)
    {
        // Throws for an id that never went through AddState.
        return PerformTransition(mTranstions[(int)state]);
    }

    private void AddTransition(PuzzleNodeState from, PuzzleNodeState to)
    {
        from.AddTransition(mTranstions[to.GetUniqueId()],to);
    }
}
