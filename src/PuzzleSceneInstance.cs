/*
 * Runs one puzzle level across one or more boards. InitLevel builds a board for each board entry
 * in the level data, starts the scene state machine and hangs each board's target handler under
 * one shared target handler. Each frame, Update rebuilds the shared idle flag, updates the current
 * board's blocks and ticks the state machine. Node drop-outs and target changes go through the
 * target handler and then CheckTargetState. That check can start a coroutine that locks the state
 * machine, waits for the scene to settle, and then ends the level, moves on to the next board or
 * shifts the current board's active rect before unlocking to Idle.
 */
#nullable disable
using System.Collections;
using System.Collections.Generic;
using PelviRio;

public class PuzzleSceneInstance : PuzzleScene, IPuzzleTargetHandlerOwner
{
	public enum PlayerClickType
	{
		None,
		Puzzle,
		AutoFall,
		count
	}

	protected PuzzleSceneFSM mFSM;
	public PlayerClickType PlayerClicked;
	public bool StartTurnTrigger = false;
	protected GamePuzzleScene _SceneView;
	protected GameData _Data;
	protected PuzzleBoard[] _Boards;
	/// <summary>
	/// Index into _Boards that CurrentBoard reads. CreateBoards and ResetBoards set it to 0, and
	/// ChangeActiveBoard is the only place that raises it.
	/// </summary>
	protected int _CurrentBoardIndex;
	private PuzzlePowerManager _puzzleItemMag = new PuzzlePowerManager();
	private PuzzleBoostManager _puzzleBoostMag = new PuzzleBoostManager();
	private PuzzleSceneIndicate _indicate = new PuzzleSceneIndicate();
	private PuzzleTargetHandler _target = new PuzzleTargetHandler();

	public PuzzlePowerManager PuzzleItemMag => _puzzleItemMag;

	public PuzzleBoostManager PuzzleBoostMag => _puzzleBoostMag;

	public PuzzleSceneFSM FSM => mFSM;

	public GamePuzzleScene SceneView => _SceneView;

	public PuzzleBoard[] Boards => _Boards;

	/// <summary>
	/// Needs boards to exist: after ResetBoards sets _Boards to null, this has nothing to index
	/// until InitLevel runs again.
	/// </summary>
	public PuzzleBoard CurrentBoard => _Boards[_CurrentBoardIndex];

	/// <summary>
	/// The order matters. CreateBoards sets _Data and _Boards, which InitTargets reads, and
	/// InitScene creates the state machine that CheckTargetState and IsBusy use.
	/// </summary>
	public PuzzleBoard[] InitLevel(GamePuzzleScene scene, GameData data)
	{
		CreateBoards(scene, data);
		InitScene();
		InitTargets();
		return _Boards;
	}

	public void InitScene()
	{
		PuzzleGameMain.GameStatistics.OnInit();
		mFSM = new PuzzleSceneFSM(this);
		mFSM.Init();
	}

	public bool CheckExpanding()
	{
		return CurrentBoard.CheckExpanding();
	}

	public void UpdateExpanding()
	{
		CurrentBoard.UpdateExpanding();
	}

	public void OnPuzzleEnd()
	{
		CurrentBoard.OnPuzzleEnd();
	}

	public void OnEndTurn()
	{
		CurrentBoard.OnEndTurn();
		PuzzleGameMain.GameStatistics.OnNewTurn();
	}

	public void OnStartGame()
	{
		CurrentBoard.OnStartGame();
	}

	public void UpdateNewTurn()
	{
		CurrentBoard.UpdateNewTurn();
		PuzzleGameMain.GameStatistics.OnNewTurn();
	}

	public virtual void Update(float deltaTime)
	{
		// After Reset, each &= can only lower AllBlocksIdle, so one plane, popsicle, ice or
		// wallpaper pop still running marks the whole scene as not idle for this frame.
		PuzzleGameMain.GameStatistics.Reset();
		PuzzleGameMain.GameStatistics.AllBlocksIdle &= !PlaneUtility.IsPlaneFlying();
		PuzzleGameMain.GameStatistics.AllBlocksIdle &= !PopsicleGenerator.HasPopingPopSicle();
		PuzzleGameMain.GameStatistics.AllBlocksIdle &= !PopsicleGenerator.HasPopingIce();
		PuzzleGameMain.GameStatistics.AllBlocksIdle &= !PuzzlePopGroupWallPaper.IsPoping();
		CurrentBoard.UpdateBlocks(deltaTime);
		mFSM.Update();
	}

	internal void LateUpdate(float deltaTime)
	{
	}

	public void UpdateIndicates()
	{
		_indicate.UpdateIndicates(this, CurrentBoard);
	}

	public void CheckReplace()
	{
		// The board is rebuilt into a legal layout only when no swap is left, no tutorial is
		// running and nothing is animating, so it is never rebuilt in the middle of an animation.
		if (!_indicate.HasPotentialSwitch() && !TutorialManager.IsTutorialRunning() && PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			CurrentBoard.MakeLegalBoard();
		}
	}

	public void UpdatePotentialSwitch()
	{
		if (!SimpleSingleton<PuzzleGameMain>.Instance.IsGameEnd())
		{
			_indicate.SetPotentialSwitch(CurrentBoard);
		}
	}

	public bool HasPotentialSwitch()
	{
		return _indicate.HasPotentialSwitch();
	}

	public void LockScene()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Locked);
	}

	public void UnLockScene()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
	}

	/// <summary>
	/// Returns false before InitScene has created the state machine. A moving scene view counts as
	/// busy even while the state machine is unlocked.
	/// </summary>
	public bool IsBusy()
	{
		if (FSM == null)
		{
			return false;
		}
		if (_SceneView.IsMoving())
		{
			return true;
		}
		return FSM.IsInState(PuzzleSceneFSM.StateUniqueId.Locked);
	}

	public bool IsInIdle()
	{
		return FSM != null && FSM.IsInState(PuzzleSceneFSM.StateUniqueId.Idle);
	}

	public void ResetIndicates(bool force = false)
	{
		_indicate.ResetIndicates(CurrentBoard);
		// With force, the potential switch is found again right after the clear, so
		// HasPotentialSwitch reflects the current board.
		if (force)
		{
			_indicate.SetPotentialSwitch(CurrentBoard);
		}
	}

	public void ResetTriggers()
	{
		StartTurnTrigger = true;
	}

	public void ResetBoards()
	{
		if (_Boards == null)
		{
			return;
		}
		for (int i = 0; i < _Boards.Length; i++)
		{
			_Boards[i].ResetBoard();
		}
		// The boards are reset and then dropped, so CurrentBoard is unusable until InitLevel
		// builds new ones.
		_Boards = null;
		_CurrentBoardIndex = 0;
	}

	protected void CreateBoards(GamePuzzleScene scene, GameData data)
	{
		_Data = data;
		_SceneView = scene;
		_Boards = new PuzzleBoard[data.Boards.Length];
		for (int i = 0; i < _Boards.Length; i++)
		{
			_Boards[i] = new PuzzleBoard();
			_Boards[i].Init(this, data.Boards[i]);
		}
		_CurrentBoardIndex = 0;
	}

	/// <summary>
	/// Records the node as pending for its target type while it starts to drop out. OnNodeDropOut
	/// later pushes that pending count into the counter.
	/// </summary>
	public void PreNodeDropOut(PuzzleNodeInstance node)
	{
		GameTargetType targetType = TargetToNodeTypeConfiguration.GetTargetType(node);
		_target.AddPendingTargetCount(targetType, node);
		CurrentBoard.DropOut(targetType);
		CheckTargetState();
	}

	public void OnNodeDropOut(PuzzleNodeInstance node)
	{
		GameTargetType targetType = TargetToNodeTypeConfiguration.GetTargetType(node);
		// The counter is read before the push so NotifyTargetCountChange can tell the view whether
		// the shown number actually changed.
		int targetCounter = _target.GetTargetCounter(targetType);
		_target.PushPendingTargetCount(targetType, node);
		NotifyTargetCountChange(targetType, targetCounter);
		CheckTargetState();
	}

	public List<LevelData.LevelTarget> GetTargets()
	{
		return _target.GetTargets();
	}

	/// <summary>
	/// Sums the Count of every remaining target, so an empty target list gives 0.
	/// </summary>
	public int GetLeftTargetsCount()
	{
		List<LevelData.LevelTarget> targets = GetTargets();
		int count = 0;
		for (int i = 0; i < targets.Count; i++)
		{
			count += targets[i].Count;
		}
		return count;
	}

	public void LuaInitLevelInspector()
	{
		_SceneView.InitLevelInspector(_Data, GetTargets());
	}

	private void NotifyTargetCountChange(GameTargetType type, int oldCount)
	{
		int targetIndex = GetTargetIndex(type);
		// A negative index means the type is not one of this level's targets, and the view is not
		// notified.
		if (targetIndex >= 0)
		{
			int targetCount = GetTargetCount(type);
			bool countChanged = targetCount != oldCount;
			_SceneView.NotifyTargetCountChange(targetIndex, targetCount, countChanged);
		}
	}

	public void NotifyTargetAdded(GameTargetType type, int count)
	{
		int targetCounter = _target.GetTargetCounter(type);
		_target.AddTargetCount(type, -count);
		NotifyTargetCountChange(type, targetCounter);
		CheckTargetState();
	}

	public void ChangeBlockStatusForTarget(GameTargetType type, PuzzleBlockInstance block, int changeScore)
	{
		int targetCounter = _target.GetTargetCounter(type);
		_target.ChangeBlockStatusForTarget(type, block, changeScore);
		NotifyTargetCountChange(type, targetCounter);
		CheckTargetState();
	}

	private void InitTargets()
	{
		_target.Init(_Data.Targets, this);
		for (int i = 0; i < _Boards.Length; i++)
		{
			_target.AddSubTargetHandler(_Boards[i].TargetHandler);
		}
	}

	public bool ResponseFor(PuzzleBlockInstance block)
	{
		return false;
	}

	public int GetTargetCount(GameTargetType type)
	{
		return _target.GetTargetCounter(type);
	}

	public int GetTargetIndex(GameTargetType type)
	{
		return _target.GetTargetIndex(type);
	}

	/// <summary>
	/// Each coroutine started here locks the state machine as its first step, so the Locked check
	/// stops repeated calls from starting a second one. Completing the whole level takes priority
	/// over finishing the current board, which takes priority over shifting its active rect.
	/// </summary>
	public void CheckTargetState()
	{
		if (mFSM.IsInState(PuzzleSceneFSM.StateUniqueId.Locked))
		{
			return;
		}
		if (SimpleSingleton<PuzzleGameMain>.Instance.IsGameEnd())
		{
			return;
		}
		if (_target.IsTargetsWillComplete())
		{
			SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(FinishGame());
		}
		else if (CurrentBoard.IsBoardTargetWillComplete())
		{
			SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(ChangeActiveBoard());
		}
		else if (CurrentBoard.IsBoardActiveRectChange())
		{
			SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(ChangeBoardActiveRect());
		}
	}

	/// <summary>
	/// Locks the scene and waits one frame before reporting the loss. It never unlocks the state
	/// machine.
	/// </summary>
	private IEnumerator FailGame()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Locked);
		yield return null;
		SimpleSingleton<PuzzleGameMain>.Instance.Level.EndGame(false);
	}

	/// <summary>
	/// The scene counts as idle only when no node is still dropping out and the idle flag that
	/// Update rebuilt this frame is set.
	/// </summary>
	private bool IsSceneIdle()
	{
		if (PuzzleGameMain.GameStatistics.GetDroppingOutNodeCount() > 0)
		{
			return false;
		}
		return PuzzleGameMain.GameStatistics.AllBlocksIdle;
	}

	private IEnumerator FinishGame()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Locked);
		// Waits in two phases: first for running animations to finish, then, after FinalPop, for
		// the pops it caused. The single yield after FinalPop lets Update rebuild the idle flag
		// before the next check.
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		CurrentBoard.FinalPop();
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		SimpleSingleton<PuzzleGameMain>.Instance.Level.EndGame(true);
		PuzzleGameMain.PuzzleScene.PlayerClicked = PlayerClickType.None;
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
	}

	private IEnumerator ChangeBoardActiveRect()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Locked);
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		CurrentBoard.FinalPop();
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		// After the rect changes, the view pans to the board and waits for the pan to end.
		// PopBoardNormal's pops then settle before the scene unlocks.
		CurrentBoard.ChangeActiveRect();
		yield return null;
		SceneView.StartMoveTo(CurrentBoard);
		while (SceneView.IsMoving())
		{
			yield return null;
		}
		CurrentBoard.PopBoardNormal();
		while (!IsSceneIdle())
		{
			yield return null;
		}
		PuzzleGameMain.PuzzleScene.PlayerClicked = PlayerClickType.None;
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
	}

	private IEnumerator ChangeActiveBoard()
	{
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Locked);
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		CurrentBoard.FinalPop();
		yield return null;
		while (!IsSceneIdle())
		{
			yield return null;
		}
		// Reads the next board by index, so this path needs a board after the current one.
		SceneView.StartMoveTo(Boards[_CurrentBoardIndex + 1]);
		while (SceneView.IsMoving())
		{
			yield return null;
		}
		// The index is raised only after the view has finished moving, so CurrentBoard stays the
		// old board during the pan. ActiveSubHandler keeps the target handler on the same board as
		// CurrentBoard.
		_CurrentBoardIndex++;
		_target.ActiveSubHandler = _CurrentBoardIndex;
		yield return null;
		PuzzleGameMain.PuzzleScene.PlayerClicked = PlayerClickType.None;
		mFSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
		CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialSwitchBoardEvent(GameLevelManager.CurrentLevel, _CurrentBoardIndex));
	}

	public void TryEndGame()
	{
		// Failure is checked only when the scene is not Locked, so a finish or board change
		// already in progress is not replaced by a loss.
		if (!mFSM.IsInState(PuzzleSceneFSM.StateUniqueId.Locked) && SimpleSingleton<PuzzleGameMain>.Instance.Level.ReachLimit())
		{
			SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(FailGame());
		}
	}
}
