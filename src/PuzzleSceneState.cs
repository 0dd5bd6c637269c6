/*
 * Base for the puzzle scene states: keeps the owning scene and forwards TransitionTo to that
 * scene's FSM.
 */
using PelviRio;
using UnityEngine;

public abstract class PuzzleSceneState : FSMState
{
	protected PuzzleSceneInstance mOwner;

	/// <summary>
	/// Read through the owner on each use rather than stored.
	/// </summary>
	protected PuzzleSceneFSM mFSM { get { return mOwner.FSM; } }

	public PuzzleSceneState(PuzzleSceneInstance scene)
	{
		mOwner = scene;
	}

	public override void DoBeforeEntering(IFSMHost host)
	{
		base.DoBeforeEntering(host);
	}

	public override void DoBeforeLeaving(IFSMHost host)
	{
		base.DoBeforeLeaving(host);
	}

	protected void TransitionTo(PuzzleSceneFSM.StateUniqueId targetState)
	{
		mFSM.TransitionTo(targetState);
	}
}
