/// <summary>
/// Tracks a move while blocks settle. A Puzzle click, or a GameClickGarvoraEvent received while
/// this state is active, ends the turn. Otherwise it waits for blocks to be idle on two Reason
/// calls in a row, then goes to EndTurn if the player started the move or to Idle if not.
/// </summary>
public class PuzzleSceneStatePuzzling : PuzzleSceneState
{
	private const int IDLE_COUNT = 2;

	private int mIdleTurnCounter;

	private bool _isTriggerByPlayer;

	public PuzzleSceneStatePuzzling(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.Puzzling;
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		PelviRio.CitrusEventManager.instance.AddListener<GameClickGarvoraEvent>(OnClickGarvoraEvent);
		base.DoBeforeEntering(host);
		mIdleTurnCounter = 0;
		// Captures and clears the click on entry, so the check in Reason sees only a new Puzzle
		// click made while puzzling.
		_isTriggerByPlayer = mOwner.PlayerClicked == PuzzleSceneInstance.PlayerClickType.Puzzle;
		mOwner.PlayerClicked = PuzzleSceneInstance.PlayerClickType.None;
	}

	public override void DoBeforeLeaving(PelviRio.IFSMHost host)
	{
		base.DoBeforeLeaving(host);
		PelviRio.CitrusEventManager.instance.RemoveListener<GameClickGarvoraEvent>(OnClickGarvoraEvent);
	}

	private void OnClickGarvoraEvent(GameClickGarvoraEvent ss)
	{
		TransitionTo(PuzzleSceneFSM.StateUniqueId.EndTurn);
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
		if (mOwner.PlayerClicked == PuzzleSceneInstance.PlayerClickType.Puzzle)
		{
			TransitionTo(PuzzleSceneFSM.StateUniqueId.EndTurn);
		}
		else if (PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			++mIdleTurnCounter;
			// Example: idle, idle reaches 2 on the second call; idle, moving, idle resets in
			// between and reaches only 1.
			if (mIdleTurnCounter >= IDLE_COUNT && _isTriggerByPlayer)
			{
				TransitionTo(PuzzleSceneFSM.StateUniqueId.EndTurn);
			}
			else if (mIdleTurnCounter >= IDLE_COUNT)
			{
				TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
			}
		}
		else
		{
			mIdleTurnCounter = 0;
		}
	}
}
