/// <summary>
/// Waits until the statistics report every block idle, then moves to Prepare.
/// </summary>
public class PuzzleSceneStateGameStart : PuzzleSceneState
{
	public PuzzleSceneStateGameStart(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.GameStart;
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
		if (PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			TransitionTo(PuzzleSceneFSM.StateUniqueId.Prepare);
		}
	}
}
