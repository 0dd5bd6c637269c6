/// <summary>
/// On entry resets turn statistics, increments and logs the level's player round counter and lets
/// the scene set up the new turn; once all blocks are idle it moves to Idle.
/// </summary>
public class PuzzleSceneStateStartTurn : PuzzleSceneState
{
	public PuzzleSceneStateStartTurn(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.StartTurn;
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		base.DoBeforeEntering(host);
		PuzzleGameMain.GameStatistics.ResetTurnInfo();

		SimpleSingleton<PuzzleGameMain>.Instance.Level.PlayerRoundCounter++;
		PelviRio.GameDebug.Log("Start Turn " + SimpleSingleton<PuzzleGameMain>.Instance.Level.PlayerRoundCounter);

		mOwner.UpdateNewTurn();
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
		if (PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
		}
	}
}
