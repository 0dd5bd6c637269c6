/*
 * Runs the end-of-level bonus phase. DoLastBonus clears the skip flag, subscribes AddItemCoin to
 * item-pop events and credits the level's coin reward. It then starts two coroutines on GameMain.
 * LastBonus first pops the items already on the board, type by type. It then keeps turning
 * remaining moves into items by flying trails from the move counter onto random normal blocks,
 * pops them and waits for the board to settle, and finally moves the game to GameOver.
 * SkipLastBonusWatcher polls the static _forceStopped flag set by ForceSkip; when it is set, the
 * watcher credits coins directly and jumps to GameOver. _popedTypes records which item types have
 * started popping, for CanMergedItemPop.
 */
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// Carries the node type of a popped item; AddItemCoin turns that type into coins, and the default
/// None maps to zero coins in GetCoinCount.
/// </summary>
public class LastBonusItemPopEvent : CitrusGameEvent
{
	public NodeType type = NodeType.None;
}

[LuaCallCSharp(GenFlag.No)]
public static class LastBonusHelper
{
	/// <summary>
	/// Prefab names passed to LoadObject or PlayEffect for the trail, the glow on the new item and
	/// the flying coin.
	/// </summary>
	private static readonly string LASTBONUS_TRAIL_NAME = "FX_Last Bonus_tuowei_01";

	private static readonly string LASTBONUS_APPEAR_LIGHT = "FX_Last Bonus_Glow_01";

	private static readonly string LASTBONUS_FLY_COIN = "FX_Last Bonus_tuowei_02";

	/// <summary>
	/// Key-value sheet keys that GetCoinCount looks up to get the coin reward for each item kind.
	/// </summary>
	private const string LEVEL_GOLD_BONUS = "LevelGoldBonus";

	private const string PLANE_GOLD_BONUS = "PlaneGoldBonus";

	private const string ROCKET_GOLD_BONUS = "RocketGoldBonus";

	private const string BOMB_GOLD_BONUS = "BombGoldBonus";

	private const string RAINBOWGOLDBONUS = "RainbowGoldBonus";

	/// <summary>
	/// Item types whose pop has begun. It is cleared after the first pass and again at the end, so
	/// during the move-conversion loop it grows across rounds and can hold the same type more than
	/// once, which CanMergedItemPop tolerates.
	/// </summary>
	private static List<NodeType> _popedTypes = new List<NodeType>();

	/// <summary>
	/// Set by ForceSkip and read by the watcher coroutine and CanMergedItemPop; DoLastBonus resets
	/// it so a new bonus phase starts unskipped.
	/// </summary>
	private static volatile bool _forceStopped = false;

	public static LastBonusItemPopEvent sLastBonusItemPopEvent = new LastBonusItemPopEvent();

	/// <summary>
	/// Calls LoadKeyValueInfoSheet on every access rather than caching the sheet.
	/// </summary>
	private static KeyValueInfoSheet KeyValueData => SimpleSingleton<ConfManager>.Instance.LoadKeyValueInfoSheet();

	/// <summary>
	/// Waits one frame before crediting coins and launching the coroutines. The returned enumerator
	/// ends as soon as both coroutines are started, so a caller yielding on it does not wait for
	/// the bonus phase to finish.
	/// </summary>
	public static IEnumerator DoLastBonus(PuzzleBoard currentBoard, Callback<PuzzleBlockInstance> generateNode)
	{
		_forceStopped = false;
		// Subscribes before any popping starts, so every item popped during the phase credits
		// coins; LastBonus unsubscribes at its end.
		CitrusEventManager.instance.AddListener<LastBonusItemPopEvent>(AddItemCoin, false);
		yield return null;
		AddLevelSuccessGoldBonus();
		// Started on GameMain so both coroutines keep running independently of whoever yielded on
		// DoLastBonus.
		GameMain.Instance.StartCoroutine(LastBonus(currentBoard, generateNode));
		GameMain.Instance.StartCoroutine(SkipLastBonusWatcher(currentBoard));
	}

	public static void ForceSkip()
	{
		_forceStopped = true;
	}

	/// <summary>
	/// Returns true only when the node's type matches a recorded type under NodeTypeEqual; after a
	/// skip it is false for every node.
	/// </summary>
	public static bool CanMergedItemPop(PuzzleNodeInstance node)
	{
		if (_forceStopped)
		{
			return false;
		}
		for (int i = 0; i < _popedTypes.Count; i++)
		{
			if (NodeTypeHelper.NodeTypeEqual(_popedTypes[i], node.Type))
			{
				return true;
			}
		}
		return false;
	}

	private static IEnumerator LastBonus(PuzzleBoard currentBoard, Callback<PuzzleBlockInstance> generateNode)
	{
		LuaManager.OpenLuaPanel("PanelSkipLastBonus");
		PowerConfiguration config = RuntimeSingleton<PowerConfiguration>.Instance;
		// Pops the items that were already on the board before any move is converted.
		yield return PopItemOnBoard(currentBoard);
		yield return WaitSceneIdle();
		_popedTypes.Clear();
		// Each round converts part of the remaining moves into items and pops them. The loop ends
		// when the limit counter reaches zero or no bare normal block is left to convert.
		while (SimpleSingleton<PuzzleGameMain>.Instance.Level.GetLimitCounter() > 0)
		{
			List<PuzzleBlockInstance> normalBlocks = BlockListHelper.GetBareBlocks(currentBoard.GetActiveNormalBlocks());
			if (normalBlocks.Count == 0)
			{
				break;
			}
			SortAlgorithm.Shuffle(normalBlocks);
			int leftMove = SimpleSingleton<PuzzleGameMain>.Instance.Level.GetLimitCounter();
			// The count is a percentage of the bare normal blocks, at least 1 and at most the
			// moves left. Example: 20 blocks with MaxTransformP 30 gives 600/100 = 6, capped to 4
			// if 4 moves remain. With 3 blocks, 90/100 truncates to 0 and is raised to 1.
			int maxTransform = Mathf.Min(Mathf.Max(1, normalBlocks.Count * config.MaxTransformP / 100), leftMove);
			yield return ChangeStepToItem(normalBlocks, maxTransform, generateNode);
			yield return PopItemOnBoard(currentBoard);
			yield return WaitSceneIdle();
		}
		// Pops every remaining item, waits for the board to settle, and repeats until a pass finds
		// no item blocks.
		while (PopAllItemOnBoard(currentBoard))
		{
			yield return WaitSceneIdle();
		}
		_popedTypes.Clear();
		LuaManager.ClosePanel("PanelSkipLastBonus");
		GameMain.Instance.StopCoroutine("SkipLastBonusWatcher");
		CitrusEventManager.instance.RemoveListener<LastBonusItemPopEvent>(AddItemCoin);
		SimpleSingleton<PuzzleGameMain>.Instance.TransitionTo(GameState.GameOver);
	}

	/// <summary>
	/// Polls once per frame until the game state is GameOver, reacting only when the skip flag is
	/// set.
	/// </summary>
	private static IEnumerator SkipLastBonusWatcher(PuzzleBoard currentBoard)
	{
		while (SimpleSingleton<PuzzleGameMain>.Instance.State != GameState.GameOver)
		{
			if (_forceStopped)
			{
				// Queries item blocks with NodeType.None, the same call PopAllItemOnBoard uses,
				// and credits each one as if it had popped.
				List<PuzzleBlockInstance> itemBlocks = BlockListHelper.GetBareBlocks(currentBoard.GetActiveItemBlocks(NodeType.None));
				for (int j = 0; j < itemBlocks.Count; j++)
				{
					LastBonusItemPopEvent e2 = new LastBonusItemPopEvent
					{
						type = itemBlocks[j].StayingNode.Type
					};
					AddItemCoin(e2);
				}
				int left = SimpleSingleton<PuzzleGameMain>.Instance.Level.GetLimitCounter();
				// Adds a random 0–20% to the remaining moves, truncated. Example: 10 moves and a
				// draw of 0.15 give (int)1.5 = 1, so 11 guessed coin rewards are credited.
				int guessAdd = (int)(UnityEngine.Random.Range(0f, 0.2f) * (float)left);
				left += guessAdd;
				for (int i = 0; i < left; i++)
				{
					AddGuessCoin();
				}
				// This also stops LastBonus and any other coroutine running on GameMain before
				// forcing the GameOver transition.
				GameMain.Instance.StopAllCoroutines();
				WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.StopPuzzleSFX);
				SimpleSingleton<PuzzleGameMain>.Instance.TransitionTo(GameState.GameOver);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Walks PopDelayConfig in order. Null entries and types with no item blocks are skipped
	/// without any wait. Otherwise it waits the start delay, records the type, starts the staggered
	/// pops and waits for the whole stagger to elapse.
	/// </summary>
	private static IEnumerator PopItemOnBoard(PuzzleBoard currentBoard)
	{
		PowerConfiguration config = RuntimeSingleton<PowerConfiguration>.Instance;
		for (int i = 0; i < config.PopDelayConfig.Length; i++)
		{
			LastBonusDelayConfig popDelayConfig = config.PopDelayConfig[i];
			if (popDelayConfig == null)
			{
				continue;
			}
			List<PuzzleBlockInstance> blockList = BlockListHelper.GetBareBlocks(currentBoard.GetActiveItemBlocks(popDelayConfig.Type));
			if (blockList.Count == 0)
			{
				continue;
			}
			// A negative StartDelay means wait until the board is idle instead of waiting a fixed
			// time.
			yield return HandlePopTypeDelay(popDelayConfig.StartDelay);
			_popedTypes.Add(popDelayConfig.Type);
			float delay = PopSpecifiedTypeItem(currentBoard, popDelayConfig.Type, popDelayConfig);
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>
	/// Pops the blocks in shuffled order, each delayed PopItemDelay more than the previous one, and
	/// returns the total stagger. Example: 4 blocks with PopItemDelay 0.1 get delays 0, 0.1, 0.2
	/// and 0.3, and the method returns 0.4.
	/// </summary>
	private static float PopSpecifiedTypeItem(PuzzleBoard currentBoard, NodeType type, LastBonusDelayConfig config)
	{
		List<PuzzleBlockInstance> blockList = BlockListHelper.GetBareBlocks(currentBoard.GetActiveItemBlocks(type));
		if (blockList.Count == 0)
		{
			return 0f;
		}
		float delay = 0f;
		SortAlgorithm.Shuffle(blockList);
		for (int i = 0; i < blockList.Count; i++)
		{
			PuzzlePopGroupSelf.CreateAndPop(blockList[i].StayingNode, forcePop: true, null, delay);
			delay += config.PopItemDelay;
		}
		return delay;
	}

	/// <summary>
	/// Force-pops every item block at once and reports whether there was any; LastBonus loops on
	/// this result.
	/// </summary>
	private static bool PopAllItemOnBoard(PuzzleBoard currentBoard)
	{
		List<PuzzleBlockInstance> blockList = BlockListHelper.GetBareBlocks(currentBoard.GetActiveItemBlocks(NodeType.None));
		if (blockList.Count == 0)
		{
			return false;
		}
		for (int i = 0; i < blockList.Count; i++)
		{
			PuzzlePopGroupSelf.CreateAndPop(blockList[i].StayingNode, forcePop: true);
		}
		return true;
	}

	/// <summary>
	/// Polls AllBlocksIdle once per frame.
	/// </summary>
	private static IEnumerator WaitSceneIdle()
	{
		while (!PuzzleGameMain.GameStatistics.AllBlocksIdle)
		{
			yield return null;
		}
	}

	private static IEnumerator HandlePopTypeDelay(float delay)
	{
		if (delay < 0f)
		{
			yield return WaitSceneIdle();
			yield break;
		}
		yield return new WaitForSeconds(delay);
	}

	/// <summary>
	/// Indexes blocks from 0, so count must not exceed the list length; the caller's percentage
	/// keeps it within range when MaxTransformP is at most 100. Each conversion is spaced by
	/// LastBonusCreateInternal.
	/// </summary>
	private static IEnumerator ChangeStepToItem(List<PuzzleBlockInstance> blocks, int count, Callback<PuzzleBlockInstance> generateNode)
	{
		PowerConfiguration config = RuntimeSingleton<PowerConfiguration>.Instance;
		for (int i = 0; i < count; i++)
		{
			PlayLastBonusFly(blocks[i], generateNode);
			// Adjusts the move limit counter by one for each conversion.
			SimpleSingleton<PuzzleGameMain>.Instance.Level.AddLimitCounter(GameMain.LimitType.Move, 1);
			yield return new WaitForSeconds(config.LastBonusCreateInternal);
		}
		// The final wait covers the begin delay plus one flight time, so the last trail has landed
		// before the caller pops items.
		yield return new WaitForSeconds(config.LastBonusBeginDelay + config.FlyTime);
	}

	/// <summary>
	/// Flies a trail effect from the step counter to the block along a parabola with a random
	/// angle. Only on arrival does it call generateNode to place the item, then it plays the glow
	/// and the creation sound.
	/// </summary>
	private static void PlayLastBonusFly(PuzzleBlockInstance bi, Callback<PuzzleBlockInstance> generateNode)
	{
		PowerConfiguration powerConfiguration = RuntimeSingleton<PowerConfiguration>.Instance;
		Vector3 position = RuntimeSingleton<LevelInspectorManager>.Instance.StepLeftText.position;
		Vector3 position2 = bi.SceneBlock.transform.position;
		float angle = UnityEngine.Random.Range(powerConfiguration.FlyMinAngle, powerConfiguration.FlyMaxAngle);
		GameObject gameObject = GameMain.Instance.LoadObject(LASTBONUS_TRAIL_NAME, position);
		gameObject.GetComponentInChildren<Animator>().speed = powerConfiguration.FlyTime;
		WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.BonusMove);
		CurveUtility.DoParabolaMove(gameObject.transform, position, position2, angle, powerConfiguration.FlyTime, delegate
		{
			generateNode(bi);
			PlayLastBonusItemAppearEffect(bi);
			WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.BonusCreate);
		});
	}

	/// <summary>
	/// Spawns one coin effect per coin that GetCoinCount gives for the node's type.
	/// </summary>
	public static void PlayLastBonusCoinAnimation(PuzzleBlockInstance bi)
	{
		PowerConfiguration powerConfiguration = RuntimeSingleton<PowerConfiguration>.Instance;
		Vector3 position = bi.SceneBlock.transform.position;
		Vector3 position2 = RuntimeSingleton<LevelInspectorManager>.Instance.LastBonusCoinEndPos.position;
		Vector2 direction = new Vector2(position2.x - position.x, position2.y - position.y);
		// Maps the normalized direction's y from [-1, 1] to [0, 1]. Example: an end point straight
		// above gives 1, lifting the curve's control point by about CoinControlDis; an end point
		// straight below gives 0.
		float heightRatio = (direction.normalized.y + 1f) / 2f;
		int i = 0;
		int num2 = 1;
		for (; i < GetCoinCount(bi.StayingNode.Type) / num2; i++)
		{
			// Adds ±0.2 jitter to the lift, and the flight time below gets ±0.2 s, so coins fanned
			// from one block don't overlap.
			float heightOffset = (heightRatio + UnityEngine.Random.Range(-0.2f, 0.2f)) * powerConfiguration.CoinControlDis;
			// The control point sits at the midpoint between start and end, raised by
			// heightOffset, and keeps the start's z.
			Vector3 item = new Vector3((position2.x + position.x) / 2f, (position2.y + position.y) / 2f + heightOffset, position.z);
			List<Vector3> list = new List<Vector3>();
			list.Add(position);
			list.Add(item);
			list.Add(position2);
			Vector3[] bezierPoints = CurveUtility.GetBezierPoints(list.ToArray());
			float time = powerConfiguration.CoinFlyTime + UnityEngine.Random.Range(-0.2f, 0.2f);
			GameObject effect = GameMain.Instance.LoadObject(LASTBONUS_FLY_COIN, position);
			effect.transform.localScale = Vector3.one * powerConfiguration.CoinInitialScale;
			effect.transform.DOScale(powerConfiguration.CoinEndScale, time);
			Sequence sequence = DOTween.Sequence();
			// The sequence moves the coin along the path, fires the Lua collect-light event, waits
			// 0.15 s, then unloads the effect.
			sequence.Append(effect.transform.DOPath(bezierPoints, time, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(powerConfiguration.CoinMoveCurve));
			sequence.AppendCallback(delegate
			{
				LuaManager.FireLuaEvent("evtCoinCollectLightDisplay");
			});
			sequence.AppendInterval(0.15f);
			sequence.OnComplete(delegate
			{
				GameMain.UnloadObject(effect);
			});
		}
	}

	private static void PlayLastBonusItemAppearEffect(PuzzleBlockInstance bi)
	{
		GamePuzzleEffect.PlayEffect(LASTBONUS_APPEAR_LIGHT, bi.SceneBlock.transform.position, 5f);
	}

	/// <summary>
	/// V1 and H1 share the rocket reward; any type without a case, including None, yields 0. The
	/// sheet value is cast to int.
	/// </summary>
	public static int GetCoinCount(NodeType type)
	{
		int result = 0;
		switch (type)
		{
		case NodeType.Cross:
			result = (int)KeyValueData.GetInt("PlaneGoldBonus");
			break;
		case NodeType.Area3:
			result = (int)KeyValueData.GetInt("BombGoldBonus");
			break;
		case NodeType.All:
			result = (int)KeyValueData.GetInt("RainbowGoldBonus");
			break;
		case NodeType.V1:
		case NodeType.H1:
			result = (int)KeyValueData.GetInt(ROCKET_GOLD_BONUS);
			break;
		}
		return result;
	}

	/// <summary>
	/// Adds the level's configured Coin value to the result's RewardCoin once per bonus phase.
	/// </summary>
	private static void AddLevelSuccessGoldBonus()
	{
		PuzzleResultToConstruct puzzleResult = Singleton<ConstructManager>.Instance.PuzzleResult;
		int levelGoldBonus = SimpleSingleton<PuzzleGameMain>.Instance.Level.LevelRawData.Coin;
		puzzleResult.RewardCoin += levelGoldBonus;
	}

	/// <summary>
	/// Adds the item's coins to the running total and refreshes the bonus coin display with the new
	/// total.
	/// </summary>
	private static void AddItemCoin(LastBonusItemPopEvent e)
	{
		int coinCount = GetCoinCount(e.type);
		PuzzleResultToConstruct puzzleResult = Singleton<ConstructManager>.Instance.PuzzleResult;
		puzzleResult.RewardCoin += coinCount;
		GameMain.GamePuzzleScene.UpdateBonusCoin(puzzleResult.RewardCoin, GameMain.Instance.coinChangeTime);
	}

	/// <summary>
	/// Picks a random prop from a copy of TransformItems and credits its coins; the skip path uses
	/// this to estimate coins for unconverted moves.
	/// </summary>
	private static void AddGuessCoin()
	{
		PowerConfiguration purchaseConfig = RuntimeSingleton<PowerConfiguration>.Instance;
		LevelData.DropProp dropProp = NodeFactory.GetRandomProp(new List<LevelData.DropProp>(purchaseConfig.TransformItems), null);
		LastBonusItemPopEvent e = new LastBonusItemPopEvent
		{
			type = dropProp.Prop.Type
		};
		AddItemCoin(e);
	}
}
