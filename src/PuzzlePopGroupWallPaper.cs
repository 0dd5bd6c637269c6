/*
 * Spreads a wallpaper along one direction, one block at a time. CreateAndPop builds the group,
 * starts it and raises a shared counter. StartPop asks the wall manager to pop the first block,
 * and after one move time PopNext pops that block and re-checks its node. After each further move
 * time the chain moves to the neighbour in the same direction, as long as that neighbour still has
 * the wallpaper status. When the chain ends, the counter drops and the scene state is told it is
 * dead.
 */
using PelviRio;

public class PuzzlePopGroupWallPaper : PuzzlePopGroup
{
	/// <summary>
	/// Shared by all wallpaper groups, so IsPoping is true while any chain is still running.
	/// </summary>
	private static int sPopingCount;

	private PuzzleBlockInstance _popBlock;

	private PuzzleScene.PuzzleDir Ori;

	private GameStateWallPaperSpine _sceneState;

	public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.WallPaper;

	public PuzzlePopGroupWallPaper(GameStateWallPaperSpine sceneState, PuzzleBlockInstance trigger, PuzzleBlockInstance popBlock, bool forcePop, PuzzlePopGroup triggerSource, float delay, PuzzleScene.PuzzleDir dir)
		: base(trigger)
	{
		_sceneState = sceneState;
		_popBlock = popBlock;
		Ori = dir;
		mInfo = GetPopListInfo(mTrigger, null, EliminateType.SelfPop, PuzzlePatternGroup.Pattern.None);
	}

	public static PuzzlePopGroupWallPaper CreateAndPop(GameStateWallPaperSpine sceneState, PuzzleBlockInstance trigger, PuzzleBlockInstance target, PuzzleScene.PuzzleDir ori)
	{
		PuzzlePopGroupWallPaper puzzlePopGroupWallPaper = new PuzzlePopGroupWallPaper(sceneState, trigger, target, forcePop: false, null, 0f, ori);
		puzzlePopGroupWallPaper.Pop();
		sPopingCount++;
		return puzzlePopGroupWallPaper;
	}

	public static bool IsPoping()
	{
		return sPopingCount > 0;
	}

	public PuzzleScene.PuzzleDir GetPuzzleDir()
	{
		return Ori;
	}

	public PuzzleBlockInstance GetFirstBlock()
	{
		return _popBlock;
	}

	protected override PuzzlePoppingMethod CreatePoppingMethod()
	{
		PuzzlePoppingMethod result = new PuzzlePoppingMethod(1, NodeValue.None, NodeType.None, EliminateType.None);
		result.PoppingGroup = this;
		result.TriggerBlock = TriggerBlock;
		return result;
	}

	private PopBlockListInfo GetPopListInfo(PuzzleNodeInstance trigger, PuzzleNodeInstance moveTarget, EliminateType eliminateType, PuzzlePatternGroup.Pattern pattern)
	{
		PopBlockListInfo obj = new PopBlockListInfo(1);
		obj.AddMainPopListItem(0, TriggerBlock);
		return obj;
	}

	protected override void StartPop()
	{
		_popBlock.ParentBoard.WallManager.Pop(_popBlock, Ori);
		SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperMoveOneBlockTime, delegate
		{
			PopNext(_popBlock, Ori);
		});
	}

	private void AutoCheck(PuzzleBlockInstance blockInstance)
	{
		// A node still in the preset state is sent to idle. Any other node is asked to check
		// whether it can pop now.
		if (blockInstance.StayingNode != null)
		{
			if (blockInstance.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.PreSetInScene))
			{
				blockInstance.StayingNode.DoIdle();
			}
			else
			{
				blockInstance.StayingNode.CheckPop();
			}
		}
	}

	private void PopNext(PuzzleBlockInstance blockInstance, PuzzleScene.PuzzleDir dir)
	{
		PopOneBlock(blockInstance, false, false, false);
		AutoCheck(blockInstance);
		// Each step waits one move time. For a run of three wallpapered blocks, the chain ends
		// about four move times after StartPop.
		Singleton<UnityTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.WallPaperMoveOneBlockTime, delegate
		{
			PuzzleBlockInstance coordNeighbour = blockInstance.GetCoordNeighbour(dir);
			if (coordNeighbour != null && coordNeighbour.PuzzleStatuses.Contains(PuzzleStateWallPaper.WallPaperInstance))
			{
				PopNext(coordNeighbour, dir);
			}
			else
			{
				sPopingCount--;
				_sceneState.Dead();
			}
		});
	}
}
