/*
 * Waits for the game to reach the Running state, then moves to Idle.
 */
using PelviRio;

public class PuzzleSceneStatePrepare : PuzzleSceneState
{
	public PuzzleSceneStatePrepare(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.Prepare;
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		base.DoBeforeEntering(host);
	}

	public override void DoBeforeLeaving(PelviRio.IFSMHost host)
	{
		base.DoBeforeLeaving(host);
	}

	public override void Act(IFSMHost host)
	{
		// Checked in Act, which Update calls after Reason, so the move lands at the end of that
		// frame's update.
		if (SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.Running)
		{
			TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
		}
	}
}
