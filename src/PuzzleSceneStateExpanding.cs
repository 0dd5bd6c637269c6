/// <summary>
/// On entry runs the expansion update only when CheckExpanding allows it, then returns to Idle on
/// the first Reason call.
/// </summary>
public class PuzzleSceneStateExpanding : PuzzleSceneState
{
	public PuzzleSceneStateExpanding(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.Expanding;
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		base.DoBeforeEntering(host);
		if (mOwner.CheckExpanding())
		{
			mOwner.UpdateExpanding();
		}
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
		TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
	}
}
