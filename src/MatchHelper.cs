/// <summary>
/// Static checks on board positions used by the match and move rules; each check reads the block
/// and its staying node and returns false when either is missing where one is required.
/// </summary>
public static class MatchHelper
{
	/// <summary>
	/// Two positions match only when both are scene blocks holding normal nodes of equal Value and
	/// every status on both blocks allows matching. Passing needActive false skips only the
	/// active-block check.
	/// </summary>
	public static bool IsCanMatch(FastVector2Int point1, FastVector2Int point2, PuzzleBoard board, bool needActive = true)
	{
		PuzzleBlockInstance block = board.GetBlock(point1);
		PuzzleBlockInstance block2 = board.GetBlock(point2);
		if (block == null || block2 == null)
		{
			return false;
		}
		if (needActive && (!block.IsActiveSceneBlock() || !block2.IsActiveSceneBlock()))
		{
			return false;
		}
		if (!block.IsSceneBlock() || !block2.IsSceneBlock())
		{
			return false;
		}
		PuzzleNodeInstance stayingNode = block.StayingNode;
		PuzzleNodeInstance stayingNode2 = block2.StayingNode;
		if (stayingNode == null || stayingNode2 == null)
		{
			return false;
		}
		return stayingNode.IsNormalNode() && stayingNode2.IsNormalNode() && stayingNode.Value == stayingNode2.Value && block.CanAllStatusCanMatch() && block2.CanAllStatusCanMatch();
	}

	/// <summary>
	/// An empty scene block counts as movable once its statuses allow it; an occupied one also
	/// needs its node's CanMove.
	/// </summary>
	public static bool IsCanMoveBlock(FastVector2Int point, PuzzleBoard board)
	{
		PuzzleBlockInstance block = board.GetBlock(point);
		if (block == null || !block.IsSceneBlock() || !block.CanAllPopableSwitch())
		{
			return false;
		}
		PuzzleNodeInstance stayingNode = block.StayingNode;
		return stayingNode == null || stayingNode.BasicProp.CanMove;
	}

	/// <summary>
	/// An empty scene block is legal when its statuses allow matching; an occupied one also needs
	/// its node's CanMatch.
	/// </summary>
	public static bool IsLegalBlock(FastVector2Int point, PuzzleBoard board)
	{
		PuzzleBlockInstance block = board.GetBlock(point);
		return block != null && block.IsSceneBlock() && block.CanAllStatusCanMatch() && (block.StayingNode == null || block.StayingNode.CanMatch());
	}

	public static bool IsNormalNode(FastVector2Int point, PuzzleBoard board)
	{
		PuzzleNodeInstance nodeIn = board.GetNodeIn(point);
		return nodeIn != null && nodeIn.IsNormalNode();
	}
}
