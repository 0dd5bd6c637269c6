/*
 * Collects turn, frame and game counters. The puzzle code feeds them through event methods such as
 * OnNodePoped and the drop-out pair, and reads them back through the Get methods. Each scope is a
 * nested object with its own reset. OnNewTurn zeroes the pop-group counters, and Reset clears only
 * the frame flag. OnInit resets the turn, frame and puzzle scopes but leaves GameInfo alone, so
 * the drop-out count and start seed outlast it.
 */
using System.Collections.Generic;

public class PuzzleGameStatistics
{
	public class TurnInfo
	{
		public bool CollectionGenerated;

		/// <summary>
		/// OnNodePoped appends to this list and only TurnInfo.Reset empties it, so it keeps growing
		/// across turns until ResetTurnInfo or OnInit runs.
		/// </summary>
		public List<PuzzleNodeInstance> NodePoppedLastTurn = new List<PuzzleNodeInstance>();

		public void Reset()
		{
			NodePoppedLastTurn.Clear();
			CollectionGenerated = false;
		}
	}

	public class FrameInfo
	{
		/// <summary>
		/// Starts true and goes back to true on each Reset. The AllBlocksIdle property below reads
		/// and writes this field directly.
		/// </summary>
		public bool AllBlocksIdle = true;

		public void Reset()
		{
			AllBlocksIdle = true;
		}
	}

	public class PuzzleInfo
	{
		public int NormalPopGroupCount;

		public int RocketPopGroupCount;

		public int AreaPopGroupCount;

		public void Reset()
		{
		}

		public void ResetTurn()
		{
			NormalPopGroupCount = 0;
			RocketPopGroupCount = 0;
			AreaPopGroupCount = 0;
		}
	}

	public class GameInfo
	{
		/// <summary>
		/// Goes up when a node starts dropping out and down when it finishes. It counts the drops
		/// still running as long as each start is matched by one done call.
		/// </summary>
		public int DroppingOutNodeCount;

		public uint StartSeed;
	}

	public TurnInfo GameTurnInfo = new TurnInfo();

	public FrameInfo GameFrameInfo = new FrameInfo();

	public PuzzleInfo GamePuzzleInfo = new PuzzleInfo();

	public GameInfo GameMainInfo = new GameInfo();

	public bool AllBlocksIdle
	{
		get
		{
			return GameFrameInfo.AllBlocksIdle;
		}
		set
		{
			GameFrameInfo.AllBlocksIdle = value;
		}
	}

	public void OnInit()
	{
		GameTurnInfo.Reset();
		GameFrameInfo.Reset();
		GamePuzzleInfo.Reset();
	}

	public void Reset()
	{
		GameFrameInfo.Reset();
	}

	/// <summary>
	/// At most one counter rises per call. Area and rocket nodes count on any pop. A normal node
	/// counts only when a player click popped it and it is the group's trigger, so a clicked group
	/// of five normal nodes adds one, not five. Every node is still added to the turn list.
	/// </summary>
	public void OnNodePoped(PuzzleNodeInstance node, PuzzlePoppingMethod popInfo)
	{
		if (node.Type == NodeType.Area3)
		{
			GamePuzzleInfo.AreaPopGroupCount++;
		}
		else if (node.Type == NodeType.H1 || node.Type == NodeType.V1)
		{
			GamePuzzleInfo.RocketPopGroupCount++;
		}
		else if (node.Type == NodeType.Normal && popInfo.PoppingType == EliminateType.PlayerClick && node == popInfo.PoppingGroup.Trigger)
		{
			GamePuzzleInfo.NormalPopGroupCount++;
		}
		GameTurnInfo.NodePoppedLastTurn.Add(node);
	}

	public void OnNewTurn()
	{
		GamePuzzleInfo.ResetTurn();
	}

	public void OnNodeStartDropOut(PuzzleNodeInstance node)
	{
		GameMainInfo.DroppingOutNodeCount++;
	}

	public void OnNodeDropOutDone(PuzzleNodeInstance node)
	{
		GameMainInfo.DroppingOutNodeCount--;
	}

	public int GetAreaItemGroupCount()
	{
		return GamePuzzleInfo.AreaPopGroupCount;
	}

	public int GetRocketItemPopCount()
	{
		return GamePuzzleInfo.RocketPopGroupCount;
	}

	public int GetNormalNodePopCount()
	{
		return GamePuzzleInfo.NormalPopGroupCount;
	}

	public int GetDroppingOutNodeCount()
	{
		return GameMainInfo.DroppingOutNodeCount;
	}

	public void ResetTurnInfo()
	{
		GameTurnInfo.Reset();
	}

	public void ResetPuzzleInfo()
	{
		GamePuzzleInfo.Reset();
	}
}
