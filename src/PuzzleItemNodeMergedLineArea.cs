/*
 * An item node that pops three parallel unlimited lines in each of four directions. The horizontal
 * pair is fired at once; the vertical pair follows after LineAreaDelayBetweenDir through
 * UnityLogicTimer. Every group adopts the ID of the first group created and tells the bound scene
 * node to launch a missile, which is then linked back to the group.
 */
using PelviRio;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleItemNodeMergedLineArea : PuzzleItemNodeInstance
{
	/// <summary>
	/// Offsets for horizontal lines: the centre row plus one row on each side.
	/// </summary>
	public static List<KeyValuePair<Vector2, int[]>> VList = new List<KeyValuePair<Vector2, int[]>>
	{
		new KeyValuePair<Vector2, int[]>(Vector2.zero, PuzzlePatternGroup.Offset1),
		new KeyValuePair<Vector2, int[]>(Vector2.up, PuzzlePatternGroup.OffsetAdd1),
		new KeyValuePair<Vector2, int[]>(Vector2.down, PuzzlePatternGroup.OffsetMinus1)
	};

	/// <summary>
	/// Offsets for vertical lines: the centre column plus one column on each side.
	/// </summary>
	public static List<KeyValuePair<Vector2, int[]>> HList = new List<KeyValuePair<Vector2, int[]>>
	{
		new KeyValuePair<Vector2, int[]>(Vector2.zero, PuzzlePatternGroup.Offset1),
		new KeyValuePair<Vector2, int[]>(Vector2.left, PuzzlePatternGroup.OffsetMinus1),
		new KeyValuePair<Vector2, int[]>(Vector2.right, PuzzlePatternGroup.OffsetAdd1)
	};

	/// <summary>
	/// A horizontal pattern is paired with VList so its three lines are stacked vertically, and a
	/// vertical pattern with HList so they sit side by side.
	/// </summary>
	public static Dictionary<PuzzlePatternGroup.Pattern, List<KeyValuePair<Vector2, int[]>>> PatternDictionary = new Dictionary<PuzzlePatternGroup.Pattern, List<KeyValuePair<Vector2, int[]>>>
	{
		{
			PuzzlePatternGroup.Pattern.LineUp,
			HList
		},
		{
			PuzzlePatternGroup.Pattern.LineDown,
			HList
		},
		{
			PuzzlePatternGroup.Pattern.LineLeft,
			VList
		},
		{
			PuzzlePatternGroup.Pattern.LineRight,
			VList
		}
	};

	public static Dictionary<PuzzlePatternGroup.Pattern, FastVector2Int> PatternDirDic = new Dictionary<PuzzlePatternGroup.Pattern, FastVector2Int>
	{
		{
			PuzzlePatternGroup.Pattern.LineUp,
			FastVector2Int.Up
		},
		{
			PuzzlePatternGroup.Pattern.LineDown,
			FastVector2Int.Down
		},
		{
			PuzzlePatternGroup.Pattern.LineLeft,
			FastVector2Int.Left
		},
		{
			PuzzlePatternGroup.Pattern.LineRight,
			FastVector2Int.Right
		}
	};

	private GamePuzzleNodeItemMergeLineArea _GameNode;

	/// <summary>
	/// Starts at int.MinValue as a "not yet set" marker; the first group created supplies the
	/// shared ID.
	/// </summary>
	private int _groupID;

	private PuzzleBlockInstance _startPopBlock;

	public PuzzleItemNodeMergedLineArea(NodeKey key, ItemKey iKey, PuzzleBlockInstance block)
		: base(PuzzlePatternGroup.Pattern.None, key, iKey, block)
	{
		_groupID = int.MinValue;
		_startPopBlock = block;
	}

	public override void BindSceneNode(GamePuzzleNode sceneNode)
	{
		base.BindSceneNode(sceneNode);
		// Kept as the concrete scene type because the pop steps call its OnPopHorizontal,
		// OnPopVertical and OnMissileLaunch.
		_GameNode = (sceneNode as GamePuzzleNodeItemMergeLineArea);
	}

	protected override void TriggerItemPop()
	{
		PopHorizontal();
		EliminateConfiguration.ItemLineEffectProperty lineEffectProperty = RuntimeSingleton<EliminateConfiguration>.Instance.LineEffectProperty;
		// The vertical lines are delayed by the configured gap between directions.
		SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(lineEffectProperty.LineAreaDelayBetweenDir, PopVertical);
	}

	private void PopHorizontal()
	{
		GenerateDirPopGroup(PuzzlePatternGroup.Pattern.LineLeft);
		GenerateDirPopGroup(PuzzlePatternGroup.Pattern.LineRight);
		_GameNode.OnPopHorizontal();
	}

	private void PopVertical()
	{
		GenerateDirPopGroup(PuzzlePatternGroup.Pattern.LineUp);
		GenerateDirPopGroup(PuzzlePatternGroup.Pattern.LineDown);
		_GameNode.OnPopVertical();
	}

	/// <summary>
	/// Example: LineLeft uses VList, so three groups are made at offsets Offset1, OffsetAdd1 and
	/// OffsetMinus1; the indices 0–2 go to OnMissileLaunch to pick the matching missile.
	/// </summary>
	public void GenerateDirPopGroup(PuzzlePatternGroup.Pattern pattern)
	{
		for (int i = 0; i < PatternDictionary[pattern].Count; i++)
		{
			PuzzlePopGroupLine g = new PuzzlePopGroupLine("ItemLineArea", _startPopBlock, pattern, PatternDictionary[pattern][i].Value, PuzzlePatternGroup.RangeUnimitedLine1);
			g.StrangeSpawnPoint = true;
			// The group's own ID is adopted only while _groupID is still negative, then forced
			// onto every group.
			_groupID = ((_groupID >= 0) ? _groupID : g.ID);
			g.SetID(_groupID);
			g.Pop();
			// The scene calls back with the launched effect, which is then bound to this group.
			_GameNode.OnMissileLaunch(pattern, i, delegate(GamePuzzleLineFX fx)
			{
				g.SetGameScene(fx);
			});
		}
	}
}
