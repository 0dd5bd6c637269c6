/// <summary>
/// On entry resets the scene's triggers, runs its end-of-turn step and at once moves to Expanding,
/// so Reason has nothing to decide.
/// </summary>
public class PuzzleSceneStateEndTurn : PuzzleSceneState
{
	public PuzzleSceneStateEndTurn(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.EndTurn;
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		base.DoBeforeEntering(host);

		mOwner.ResetTriggers();
		mOwner.OnEndTurn();
		TransitionTo(PuzzleSceneFSM.StateUniqueId.Expanding);
	}
}
