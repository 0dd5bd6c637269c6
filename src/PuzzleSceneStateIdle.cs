/*
 * Resting state between player moves. On entry it clears per-puzzle statistics and an
 * automatic-fall click, refreshes potential switches, and raises the idle and tutorial events only
 * when a switch exists. While idle it enters Puzzling on a recorded click once blocks are moving.
 * Otherwise, while the game runs, it refreshes hints, checks replacement and lets the scene try to
 * end the game.
 */
using PelviRio;
using UnityEngine;

public class PuzzleSceneStateIdle : PuzzleSceneState
{
	public PuzzleSceneStateIdle(PuzzleSceneInstance scene)
		: base(scene)
	{
	}

	public override int GetUniqueId()
	{
		return (int)PuzzleSceneFSM.StateUniqueId.Idle;
	}

	public override void DoBeforeEntering(PelviRio.IFSMHost host)
	{
		base.DoBeforeEntering(host);
		PuzzleGameMain.GameStatistics.ResetPuzzleInfo();
		if (PuzzleGameMain.PuzzleScene.PlayerClicked == PuzzleSceneInstance.PlayerClickType.AutoFall)
		{
			PuzzleGameMain.PuzzleScene.PlayerClicked = PuzzleSceneInstance.PlayerClickType.None;
		}

		WindAlongDropPathEffect.SetWindEndTime();
		mOwner.UpdatePotentialSwitch();

		if(mOwner.HasPotentialSwitch())
		{
			CitrusEventManager.instance.Raise<GameIdleEvent>(new GameIdleEvent());
			CitrusEventManager.instance.Raise<GameTutorialEvent>(GameTutorialIdleEvent.Instance);
		}
	}

	public override void DoBeforeLeaving(IFSMHost host)
	{
		base.DoBeforeLeaving(host);
	}

	public override void Reason(PelviRio.IFSMHost host)
	{
		// Needs both a recorded click and blocks no longer all idle in this frame's info; a click
		// alone does not leave Idle.
		if (!PuzzleGameMain.GameStatistics.GameFrameInfo.AllBlocksIdle &&
		    PuzzleGameMain.PuzzleScene.PlayerClicked != PuzzleSceneInstance.PlayerClickType.None)
		{
			TransitionTo(PuzzleSceneFSM.StateUniqueId.Puzzling);
		}
		else if (SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.Running)
		{
			mOwner.UpdateIndicates();
			mOwner.CheckReplace();
		}
	}

	public override void Act(PelviRio.IFSMHost host)
	{
		if (SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.Running && PuzzleGameMain.GameStatistics.GameFrameInfo.AllBlocksIdle)
		{
			mOwner.TryEndGame();
			WindAlongDropPathEffect.PlayWindEffect(mOwner);
		}
	}
}
