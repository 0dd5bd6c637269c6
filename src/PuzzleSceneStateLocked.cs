/// <summary>
/// Its Reason decides nothing, so leaving it, which is only allowed to Idle, takes a TransitionTo
/// call from elsewhere.
/// </summary>
public class PuzzleSceneStateLocked : PuzzleSceneState
{
	public PuzzleSceneStateLocked(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.Locked;
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
	}
}
