/*
 * Turns pointer input on the puzzle board into block swaps. A first press selects a source block
 * and shows SelectBox over it for a configured time; Update drops the selection when that time
 * passes or the source node leaves Idle. Pressing the same block again tries a double-click pop,
 * while pressing another block or dragging toward a neighbour tries a switch. ForceSwitchCommand
 * events run the same path for scripted moves. While a power is armed through ClickPower, a press
 * uses it instead. Game end, stop and restart events toggle _isWorking, which gates pointer
 * handling and Update.
 */
using System;
using PelviRio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PuzzleSwitchNodeManager : MonoBehaviourEx, IPointerDownHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Parking spot far off screen that hides SelectBox when nothing is selected.
	/// </summary>
	public static readonly Vector3 OUT_OF_SCREEN_POSTION = new Vector3(10000f, 10000f, 0f);
	public Image SelectBox;

	private bool _isWorking = true;

	/// <summary>
	/// While set, OnDrag ignores events; OnEndDrag clears it only for the matching pointer id.
	/// </summary>
	private int? _validDragID;

	/// <summary>
	/// Selected source block; null means nothing is selected.
	/// </summary>
	private PuzzleBlockInstance _srcBlock;
	/// <summary>
	/// World position of the last press that selected a block, the origin for measuring drags.
	/// </summary>
	private Vector2 _pointDownPosition;

	/// <summary>
	/// Time.time after which Update drops the selection; 0 after a reset.
	/// </summary>
	private float _selectBoxTime;

	/// <summary>
	/// Each successful switch takes its GameSwitchPairNodes from this buffer via Get.
	/// </summary>
	private RingBuffer<GameSwitchPairNodes> _gameSwitchPairNodes = new RingBuffer<GameSwitchPairNodes>(4);

	/// <summary>
	/// Anything other than None makes OnPointerDown use the power instead of selecting or
	/// switching.
	/// </summary>
	private PuzzlePowerType _powerType = PuzzlePowerType.None;

	/// <summary>
	/// Outcome of a switch attempt, which HandleSwitchDstBlock turns into a reset, a bounce or a
	/// reselect.
	/// </summary>
	private enum SwitchResult
	{
		INVALID_TARGET,
		NOT_SWITCH_NEIGHBOUR,
		SWITCH,
	}

	private void Start()
	{
		// Starts hidden; each listener added here is removed in OnDestroy.
		SelectBox.transform.localPosition = OUT_OF_SCREEN_POSTION;
		CitrusEventManager.instance.AddListener<LevelInspectorEventDefine.ClickPowerEvent>(ClickPower);
		CitrusEventManager.instance.AddListener<LevelInspectorEventDefine.ClickInvalidAreaEvent>(ClickInvalid);

		CitrusEventManager.instance.AddListener<ForceSwitchCommand>(OnCommandMove);
		CitrusEventManager.instance.AddListener<GameEndEvent>(OnGameEnd);
		CitrusEventManager.instance.AddListener<GameStopEvent>(OnGameStop);
		CitrusEventManager.instance.AddListener<GameRestartEvent>(OnGameStart);
	}
	private void OnDestroy()
	{
		// Cleared so Update and the pointer handlers do nothing from here on.
		_isWorking = false;
		CitrusEventManager.instance.RemoveListener<LevelInspectorEventDefine.ClickPowerEvent>(ClickPower);
		CitrusEventManager.instance.RemoveListener<LevelInspectorEventDefine.ClickInvalidAreaEvent>(ClickInvalid);

		CitrusEventManager.instance.RemoveListener<ForceSwitchCommand>(OnCommandMove);
		CitrusEventManager.instance.RemoveListener<GameEndEvent>(OnGameEnd);
		CitrusEventManager.instance.RemoveListener<GameStopEvent>(OnGameStop);
		CitrusEventManager.instance.RemoveListener<GameRestartEvent>(OnGameStart);
	}

	private void Update()
	{
		if(!_isWorking)
		{
			return;
		}

		// Nothing selected, so there is no timeout to check.
		if(_isSelectBoxOutOfSreen)
		{
			return;
		}

		// Drops the selection once its display time runs out or the source block is gone.
		if(Time.time > _selectBoxTime || _srcBlock == null)
		{
			ResetSwitch();
		}
		else if(_srcBlock.StayingNode != null && !_srcBlock.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
		{
			// Also drops it when the source node has left its Idle state.
			ResetSwitch();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!_isWorking)
		{
			return;
		}

		// Clears move hints on every press, before the press is resolved.
		PuzzleGameMain.PuzzleScene.ResetIndicates();

		Vector3 worldPos;
		GamePuzzleBlock gameBlock = PuzzleSwitchHelper.TransformPointToGameBlock(eventData.position, out worldPos);

		// Power mode comes first and also handles a press off the board, where gameBlock is null.
		if(_powerType != PuzzlePowerType.None)
		{
			UsePower(gameBlock);
			return;
		}

		// A press off the board, or while clicks are blocked, cancels any selection.
		if(gameBlock == null || !SimpleSingleton<PuzzleGameMain>.Instance.CanPlayerClick())
		{
			ResetSwitch();
			return;
		}

		PuzzleBlockInstance curBlock = gameBlock.BlockInstance;

		// No usable source yet: this press selects one and plays the click influence even if
		// selection fails.
		if(_srcBlock == null || _srcBlock.StayingNode == null)
		{
			//选中格子
			HandleSetSrcBlock(curBlock, true);
			_pointDownPosition = worldPos;
			return;
		}

		if(curBlock == _srcBlock)
		{
			// Second press on the source pops it if its node allows double-click; otherwise the
			// selection is kept.
			HandleDoubleClickBlock(curBlock);
			return;
		}

		//如果不为双击，尝试做交换
		SwitchResult result = HandleSwitchDstBlock(curBlock, true);
		// A non-neighbour press has tried to reselect that block, so later drags measure from
		// here.
		if(result == SwitchResult.NOT_SWITCH_NEIGHBOUR)
		{
			_pointDownPosition = worldPos;
		}
	}

	private void OnCommandMove(ForceSwitchCommand command)
	{
		Debug.LogError("OnCommandMove");
		// Scripted switch between two board indices, run without click effects; raises
		// GameSwitchFailEvent when the source cannot be selected or no switch happens.
		int from = command.command.Action.SwitchFrom;
		int to = command.command.Action.SwitchTo;

		PuzzleBlockInstance fromGame = PuzzleGameMain.PuzzleScene.CurrentBoard.GetBlock(from);
		PuzzleBlockInstance toGame = PuzzleGameMain.PuzzleScene.CurrentBoard.GetBlock(to);

		if(!HandleSetSrcBlock(fromGame, false))
		{
			CitrusEventManager.instance.Raise<GameSwitchFailEvent>(GameSwitchFailEvent.Event);
			return;
		}

		// Equal from and to indices are handled as a double-click on the source and count as done.
		if(HandleDoubleClickBlock(toGame))
		{
			return;
		}


		// Passing false makes a non-neighbour target clear the selection instead of reselecting.
		if(HandleSwitchDstBlock(toGame, false) != SwitchResult.SWITCH)
		{
			CitrusEventManager.instance.Raise<GameSwitchFailEvent>(GameSwitchFailEvent.Event);
			return;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!_isWorking)
		{
			return;
		}

		if(_validDragID != null) //上一次Drag还没被End过
		{
			return;
		}

		// After a switch, ResetSwitch clears _srcBlock, so later drag events of the same gesture
		// stop here.
		if(_srcBlock == null || !SimpleSingleton<PuzzleGameMain>.Instance.CanPlayerClick())
		{
			return;
		}

		Vector3 worldPos;
		GamePuzzleBlock gameBlock = PuzzleSwitchHelper.TransformPointToGameBlock(eventData.position, out worldPos);
		// The pointer must be over a board block, though the target comes from the drag direction,
		// not from this block.
		if(gameBlock == null)
		{
			return;
		}

		PuzzleBlockInstance dstBlock = GetDragToBlock(worldPos);
		if(dstBlock == null)
		{
			return;
		}

		// A drag never reselects; a failed target clears the selection.
		HandleSwitchDstBlock(dstBlock, false);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!_isWorking)
		{
			return;
		}

		if(_validDragID != null && eventData.pointerId == _validDragID)
		{
			_validDragID = null;
		}
	}

	private void OnGameEnd(GameEndEvent e)
	{
		_isWorking = false;
	}
	private void OnGameStop(GameStopEvent e)
	{
		_isWorking = false;
	}
	private void OnGameStart(GameRestartEvent e)
	{
		_isWorking = true;
	}

	/// <summary>
	/// Selects the block if it passes CanSetAsSrcBlock and returns whether it did; when
	/// playFailAnim is true the click influence runs whether or not selection succeeded.
	/// </summary>
	private bool HandleSetSrcBlock(PuzzleBlockInstance block, bool playFailAnim)
	{
		bool success = false;
		if(CanSetAsSrcBlock(block))
		{
			SetSrcBlock(block);
			success = true;
		}

		if(playFailAnim)
		{
			InfluenceParam inParam = new InfluenceParam();
			inParam.InfluType = InfluenceType.Click;
			PoppableInfluenceManager.DoInfluence(block, inParam);
		}

		return success;
	}

	private bool HandleDoubleClickBlock(PuzzleBlockInstance block)
	{
		if(block == _srcBlock && DoubleClickSrcBlock())
		{
			ResetSwitch();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A switch deselects; an invalid target bounces the source node toward it and deselects; a
	/// non-neighbour becomes the new source when setAsSrcIfFail is true, else the selection is
	/// cleared.
	/// </summary>
	private SwitchResult HandleSwitchDstBlock(PuzzleBlockInstance block, bool setAsSrcIfFail)
	{
		SwitchResult result = SwitchDstBlockWithSrc(block);
		switch (result)
		{
			case SwitchResult.SWITCH:
			{
				ResetSwitch();
				break;
			}
			case SwitchResult.INVALID_TARGET:
			{
				PlayCannotSwitchBounceAnimation(block);
				ResetSwitch();
				break;
			}
			case SwitchResult.NOT_SWITCH_NEIGHBOUR:
			{
				if (setAsSrcIfFail)
				{
					HandleSetSrcBlock(block, false);
				}
				else
				{
					ResetSwitch();
				}
				break;
			}
			default:
				break;
		}
		return result;
	}

	private void ResetSwitch()
	{
		_srcBlock = null;
		ResetSelectBox();
	}

	/// <summary>
	/// A source must hold a node that can move, while a destination may be empty or hold a movable
	/// node; both also need tutorial permission, switchable statuses and an active scene block.
	/// </summary>
	private bool CanSetAsSrcBlock(PuzzleBlockInstance block)
	{
		return 
			TutorialBlackBoard.IsBlockCanClick(block) &&
			block.StayingNode != null &&
			block.StayingNode.CanMove() &&
			block.CanAllStatuesSwitch() && 
			block.IsActiveSceneBlock();
	}

	private bool CanSetAsDstBlock(PuzzleBlockInstance block)
	{
		return 
			TutorialBlackBoard.IsBlockCanClick(block) &&
			(block.StayingNode == null || block.StayingNode.CanMove()) &&
			block.CanAllStatuesSwitch() && 
			block.IsActiveSceneBlock();
	}

	private PuzzleBlockInstance GetDragToBlock(Vector3 position)
	{
		// Either axis past its minimum is enough: with both minimums at 0.2, a move of (0.3, 0.05)
		// passes on x alone. The target is the source's neighbour in the direction from the press
		// origin to the current point.
		float dx = position.x - _pointDownPosition.x;
		float dy = position.y - _pointDownPosition.y;
		if(!IsDragEnoughDistance(dx, dy))
		{
			return null;
		}

		PuzzleScene.PuzzleDir dir = PuzzleDirUtility.GetDir(_pointDownPosition, position);
		if(dir == PuzzleScene.PuzzleDir.None)
		{
			return null;
		}

		PuzzleBlockInstance neighbour = _srcBlock.GetCoordNeighbour(dir);
		if(neighbour == null)
		{
			return null;
		}

		return neighbour;
	}

	private void SetSrcBlock(PuzzleBlockInstance block)
	{
		_srcBlock = block;
		// StayingNode is non-null here because CanSetAsSrcBlock required it.
		SetSelectBox(block.SceneBlock.transform.position, block.StayingNode.IsItemNode());
	}

	/// <summary>
	/// Snaps the node back to its block before locking, so an interrupted switch animation leaves
	/// no offset; an empty block only locks itself.
	/// </summary>
	private void LockBlock(PuzzleBlockInstance block)
	{
		if(block.StayingNode != null)
		{
			ResetGameNodeTransform(block.StayingNode);
			block.StayingNode.Lock();
		}
		block.Lock(true);
	}

	/// <summary>
	/// Returns true whenever the node allows double-click pop, even if the group cannot pop, so the
	/// caller deselects in both cases.
	/// </summary>
	private bool DoubleClickSrcBlock()
	{
		if(!_srcBlock.StayingNode.CanDoubleClickPop())
		{
			return false;
		}

		var group = new PuzzlePopGroupClickGarvora(_srcBlock.StayingNode, _srcBlock);
		if(group.CanPop())
		{
			// Puzzling listens for this event and moves to EndTurn; from and to carry the same
			// index.
			CitrusEventManager.instance.Raise<GameClickGarvoraEvent>(new GameClickGarvoraEvent()
			{
				switchFrom = _srcBlock.Index,
				switchTo = _srcBlock.Index,
			});

			// Idle reads this click to enter Puzzling, and Puzzling treats the move as
			// player-started.
			PuzzleGameMain.PuzzleScene.PlayerClicked = PuzzleSceneInstance.PlayerClickType.Puzzle;
			SimpleSingleton<PuzzleGameMain>.Instance.AddMoveStep(1);
			group.Pop();
		}

		return true;
	}

	private SwitchResult SwitchDstBlockWithSrc(PuzzleBlockInstance dstBlock)
	{
		if(!CanSetAsDstBlock(dstBlock))
		{
			return SwitchResult.INVALID_TARGET;
		}

		// Non-neighbours are refused unless free switching is on in either the configuration or
		// the user settings.
		if(!_srcBlock.IsNeighbourBlock(dstBlock) && !RuntimeSingleton<SwitchConfiguration>.Instance.FreeSwitch&&!UserSetting.FreeSwitch)
		{
			return SwitchResult.NOT_SWITCH_NEIGHBOUR;
		}

		GamePuzzleEffect.PlaySwapEffect(_srcBlock.SceneBlock, dstBlock.SceneBlock);

		GameSwitchPairNodes switchPairNodes = _gameSwitchPairNodes.Get();

		// Both blocks are locked before the pair is built and switched.
		LockBlock(_srcBlock);
		LockBlock(dstBlock);
		switchPairNodes.InitPairNodes(_srcBlock, dstBlock);
		switchPairNodes.DoSwitch();

		return SwitchResult.SWITCH;
	}

	private void PlayCannotSwitchBounceAnimation(PuzzleBlockInstance targetBlock)
	{
		if (_srcBlock.StayingNode == null)
		{
			return;
		}

		// Bounces only for targets within one cell on each axis, diagonals included: source (3,4)
		// and target (5,4) differ by 2 in x, so no bounce.
		FastVector2Int vec = _srcBlock.Coord - targetBlock.Coord;
		if (Mathf.Abs(vec.x) > 1 || Mathf.Abs(vec.y) > 1)
		{
			return;
		}

		PuzzleScene.PuzzleDir dir = PuzzleDirUtility.GetDir(_srcBlock, targetBlock);
		PuzzleNodeInstance node = _srcBlock.StayingNode;
		node.SceneNode.PlayCannotSwitchBounceAnimation(dir);

		Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ElementToWall);
	}

	private bool IsDragEnoughDistance(float x, float y)
	{
		return Mathf.Abs(x) > RuntimeSingleton<SwitchConfiguration>.Instance.DragXMinDistance
		       || Mathf.Abs(y) > RuntimeSingleton<SwitchConfiguration>.Instance.DragYMinDistance;
	}

	private void ResetSelectBox()
	{
		// The zero deadline and the out-of-screen flag together stop Update from checking until
		// the next selection.
		_selectBoxTime = 0;
		SelectBox.transform.localPosition = OUT_OF_SCREEN_POSTION;
		_isSelectBoxOutOfSreen = true;
	}

	private void SetSelectBox(Vector3 pos, bool isItem)
	{
		// At Time.time 10 with SelectBoxDuration 3, Update deselects after 13; item nodes use
		// SelectBoxDurationForItem.
		_selectBoxTime = Time.time +
		                (isItem == false
			                ? RuntimeSingleton<SwitchConfiguration>.Instance.SelectBoxDuration
			                : RuntimeSingleton<SwitchConfiguration>.Instance.SelectBoxDurationForItem);
		SelectBox.transform.position = pos;
		_isSelectBoxOutOfSreen = false;
	}

	/// <summary>
	/// Starts true so Update does nothing before the first selection.
	/// </summary>
	private bool _isSelectBoxOutOfSreen = true;

	private void ResetGameNodeTransform(PuzzleNodeInstance node)
	{
		if(node == null)
		{
			return;
		}

		// Restores the node only when switch sequences on it were killed: pivot, scale, position
		// over its block and rotation, plus the animation image's rotation.
		if(GameMain.GamePuzzleScene.AniSeqManager.KillSeqInSwitch(node.SceneNode.gameObject) > 0)
		{
			RectTransformPivotUtility.ResetPivotInDoTween(node.SceneNode.PresentationObj.transform as RectTransform);
			node.SceneNode.transform.localScale = Vector3.one;
			node.SceneNode.transform.position = node.StayingBlock.SceneBlock.transform.position;
			node.SceneNode.transform.rotation = Quaternion.identity;
			if(node.SceneNode.ImageForAni != null)
			{
				node.SceneNode.ImageForAni.transform.rotation = Quaternion.identity;
			}
		}
	}

	private void OnPowerUseDone()
	{
		// The event carries the power type, so it is raised before _powerType is cleared.
		CitrusEventManager.instance.Raise<LevelInspectorEventDefine.UsePowerDoneEvent>(
			new LevelInspectorEventDefine.UsePowerDoneEvent(_powerType));
		_powerType = PuzzlePowerType.None;
		PuzzleGameMain.PuzzleScene.PuzzleItemMag.RemoveMaskEffect();
	}

	private void ClickPower(LevelInspectorEventDefine.ClickPowerEvent evt)
	{
		if(!SimpleSingleton<PuzzleGameMain>.Instance.CanPlayerClick())
		{
			return;
		}

		// A power click while one is armed disarms it, whichever power was clicked; otherwise the
		// clicked power is armed only if TryPreparePower succeeds.
		if(_powerType != PuzzlePowerType.None)
		{
			OnPowerUseDone();
		}
		else
		{
			PuzzlePowerManager powerMgr = PuzzleGameMain.PuzzleScene.PuzzleItemMag;
			if(powerMgr.TryPreparePower(PuzzleGameMain.PuzzleScene.CurrentBoard))
			{
				_powerType = evt.PowerType;
			}
		}
	}

	private void ClickInvalid(LevelInspectorEventDefine.ClickInvalidAreaEvent e)
	{
		if(_powerType == PuzzlePowerType.None)
		{
			return;
		}

		// While this tutorial flag is set, an invalid-area click keeps the power armed.
		if(TutorialBlackBoard.HasFlag("HAMMER_HIGHTLIGHT_NODE"))
		{
			return;
		}

		OnPowerUseDone();
	}

	private void UsePower(GamePuzzleBlock gameBlock)
	{
		PuzzlePowerManager powerMgr = PuzzleGameMain.PuzzleScene.PuzzleItemMag;
		bool powerDone = false;
		if (gameBlock == null || !gameBlock.BlockInstance.IsActiveSceneBlock() ||
		    !TutorialBlackBoard.IsBlockCanClick(gameBlock.BlockInstance) ||
		    !SimpleSingleton<PuzzleGameMain>.Instance.CanPlayerClick())
		{
			// An unusable press ends power mode unless the tutorial flag is set, in which case the
			// power stays armed.
			powerDone = !TutorialBlackBoard.HasFlag("HAMMER_HIGHTLIGHT_NODE");
		}
		else
		{
			// A usable press ends power mode only if the item was actually used.
			powerDone = powerMgr.TryUsePuzzleItem(_powerType, gameBlock.BlockInstance);
		}

		if(powerDone)
		{
			OnPowerUseDone();
		}
	}
}
