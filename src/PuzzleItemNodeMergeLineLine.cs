/*
 * An item node that, when triggered, fires a line pop group in each of four directions from its
 * block. All four groups share the first group's ID, and each one drives a scene effect pointing
 * its way.
 */
using PelviRio;
using System.Collections.Generic;

public class PuzzleItemNodeMergeLineLine : PuzzleItemNodeInstance
{
	/// <summary>
	/// Maps each line pattern to the direction vector passed to the scene effect.
	/// </summary>
	private static Dictionary<PuzzlePatternGroup.Pattern, FastVector2Int> dataDic = new Dictionary<PuzzlePatternGroup.Pattern, FastVector2Int>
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
			PuzzlePatternGroup.Pattern.LineRight,
			FastVector2Int.Right
		},
		{
			PuzzlePatternGroup.Pattern.LineLeft,
			FastVector2Int.Left
		}
	};

	public PuzzleItemNodeMergeLineLine(NodeKey key, ItemKey iKey, PuzzleBlockInstance block)
		: base(PuzzlePatternGroup.Pattern.None, key, iKey, block)
	{
	}

	protected override void TriggerItemPop()
	{
		// The first group's ID is copied into the other three, so the four lines act as one pop
		// group.
		int firstLineId = 0;
		bool isFirst = true;
		GamePuzzleNodeItemMergeHV sceneNode = SceneNode as GamePuzzleNodeItemMergeHV;
		foreach (KeyValuePair<PuzzlePatternGroup.Pattern, FastVector2Int> item in dataDic)
		{
			PuzzlePopGroupLine puzzlePopGroupLine = new PuzzlePopGroupLine(sceneNode.ItemName, StayingBlock, item.Key, Offset, Range);
			if (isFirst)
			{
				firstLineId = puzzlePopGroupLine.ID;
			}
			else
			{
				puzzlePopGroupLine.SetID(firstLineId);
			}
			puzzlePopGroupLine.Pop();
			isFirst = false;
			// SetGameScene is handed over as a callback so the scene can bind its effect to this
			// line group.
			sceneNode.ShowTriggerItemPopEffect(puzzlePopGroupLine, item.Value, puzzlePopGroupLine.SetGameScene);
		}
	}
}
