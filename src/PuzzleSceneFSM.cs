/*
 * Builds the puzzle scene's state machine: eight states, each allowed move between them, and a
 * per-frame Update that calls the current state's Reason and then its Act. States change by
 * calling TransitionTo with a state id, which looks up the one FSMTransition kept for that target.
 * Every state except Locked can move to Locked, and Locked can only go back to Idle. Init runs the
 * current state's entry hook, which construction alone does not.
 */
using System.Collections.Generic;

using PelviRio;

public class PuzzleSceneFSM : FSMSystem
{
	public enum StateUniqueId
	{
		Idle = 1001,
		GameStart = 1002,
		ResetPuzzle = 1003,
		Prepare = 1004,
		Expanding = 1005,
		Puzzling = 1006,
		StartTurn = 1007,
		EndTurn = 1008,
		Locked = 1009,
	}

	protected PuzzleSceneInstance                   mOwner;
	/// <summary>
	/// One transition object per target state id, shared by every source state that can reach that
	/// target.
	/// </summary>
	protected Dictionary<int, FSMTransition> mTranstions;

	public PuzzleSceneFSM(PuzzleSceneInstance scene)
	{
		mOwner = scene;
		mTranstions = new Dictionary<int, FSMTransition>();
		Setup();
	}

	public override void AddState(FSMState s)
	{
		base.AddState(s);
		int id = s.GetUniqueId();
		// Dictionary.Add throws if two states report the same unique id, so ids must be distinct.
		mTranstions.Add(id, new FSMTransition(id));
	}

	public void Init()
	{
		// States get a null host here and in Update.
		CurrentState.DoBeforeEntering(null);
	}

	protected void Setup()
	{
		PuzzleSceneState state;

		state = new PuzzleSceneStateGameStart(mOwner);
		AddState(state);
		PuzzleSceneStateGameStart fromState = (PuzzleSceneStateGameStart)state;

		state = new PuzzleSceneStatePrepare(mOwner);
		AddState(state);
		PuzzleSceneStatePrepare prepareState = (PuzzleSceneStatePrepare)state;

		state = new PuzzleSceneStateIdle(mOwner);
		AddState(state);
		PuzzleSceneStateIdle idleState = (PuzzleSceneStateIdle)state;

		state = new PuzzleSceneStateExpanding(mOwner);
		AddState(state);
		PuzzleSceneStateExpanding expandingState = (PuzzleSceneStateExpanding)state;

		state = new PuzzleSceneStatePuzzling(mOwner);
		AddState(state);
		PuzzleSceneStatePuzzling puzzlingState = (PuzzleSceneStatePuzzling)state;

		state = new PuzzleSceneStateStartTurn(mOwner);
		AddState(state);
		PuzzleSceneStateStartTurn startTurnState = (PuzzleSceneStateStartTurn)state;

		state = new PuzzleSceneStateEndTurn(mOwner);
		AddState(state);
		PuzzleSceneStateEndTurn endTurnState = (PuzzleSceneStateEndTurn)state;

		state = new PuzzleSceneStateLocked(mOwner);
		AddState(state);
		PuzzleSceneStateLocked lockState = (PuzzleSceneStateLocked)state;

		AddTransition(fromState, prepareState);
		AddTransition(fromState, lockState);

		AddTransition(prepareState, idleState);
		AddTransition(prepareState, lockState);

		AddTransition(idleState, puzzlingState);
		AddTransition(idleState, lockState);

		AddTransition(expandingState, puzzlingState);
		AddTransition(expandingState, idleState);
		AddTransition(expandingState, lockState);

		AddTransition(puzzlingState, endTurnState);
		AddTransition(puzzlingState, idleState);
		AddTransition(puzzlingState, startTurnState);
		AddTransition(puzzlingState, lockState);

		AddTransition(endTurnState, expandingState);
		AddTransition(endTurnState, lockState);

		AddTransition(startTurnState, idleState);
		AddTransition(startTurnState, lockState);

		AddTransition(lockState, idleState);
	}

	public void Update()
	{
		// mCurrentState is read again for Act, so if Reason switched states, Act runs on whichever
		// state the field holds at that point.
		mCurrentState.Reason(null);
		mCurrentState.Act(null);
	}

	public bool IsInState(StateUniqueId id)
	{
		return this.CurrentStateID == (int)id;
	}

	public FSMTransition GetTransition(int id)
	{
		return mTranstions[id];
	}

	private void AddTransition(PuzzleSceneState from, PuzzleSceneState to)
	{
		// Registers on the source the transition keyed by the target's id; a target never passed
		// to AddState makes GetTransition throw.
		from.AddTransition(GetTransition(to.GetUniqueId()), to);
	}

	public void TransitionTo(StateUniqueId targetState)
	{
		PerformTransition(GetTransition((int)targetState));
	}
}
