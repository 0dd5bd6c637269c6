/*
 * Static helpers for swapping what two blocks hold and for converting between screen positions and
 * the scene's block grid. SwitchRelation picks between moving one node and exchanging two,
 * depending on which block is empty. The conversions go through the main camera and the local
 * space of the BlockLayer grid, with block (0,0) as the origin.
 */
#nullable disable
using UnityEngine;

public static class PuzzleSwitchHelper
{
	public static void SwitchRelation(PuzzleBlockInstance block1, PuzzleBlockInstance block2)
	{
		PuzzleNodeInstance stayingNode = block1.StayingNode;
		PuzzleNodeInstance stayingNode2 = block2.StayingNode;
		if (stayingNode == null)
		{
			MoveOneNode(block2, block1, stayingNode2);
		}
		else if (stayingNode2 == null)
		{
			MoveOneNode(block1, block2, stayingNode);
		}
		else
		{
			SwitchTwoNodes(block1, block2, stayingNode, stayingNode2);
		}
	}

	private static void SwitchTwoNodes(PuzzleBlockInstance block1, PuzzleBlockInstance block2, PuzzleNodeInstance node1, PuzzleNodeInstance node2)
	{
		// Both blocks leave before either one stays, so neither block holds two nodes at the same
		// time.
		block1.Leave(node1);
		block2.Leave(node2);
		block1.Stay(node2);
		block2.Stay(node1);
	}

	private static void MoveOneNode(PuzzleBlockInstance block1, PuzzleBlockInstance block2, PuzzleNodeInstance node)
	{
		block1.Leave(node);
		block2.Stay(node);
	}

	public static GamePuzzleBlock TransformPointToGameBlock(Vector3 screenPos, out Vector3 blockParentCoordinatePos)
	{
		GamePuzzleScene gamePuzzleScene = GameMain.GamePuzzleScene;
		Transform transform = gamePuzzleScene.GetGameBlock(0, 0).transform;
		Vector3 rhs = gamePuzzleScene.GetGridLayer("BlockLayer").InverseTransformPoint(transform.position);
		Vector3 position = Camera.main.ScreenToWorldPoint(screenPos);
		Vector3 vector = gamePuzzleScene.GetGridLayer("BlockLayer").InverseTransformPoint(position);
		blockParentCoordinatePos = vector;
		Vector2 cellSize = gamePuzzleScene.BlockGrids.cellSize;
		// Adding 0.5 before flooring rounds to the nearest cell. With a cell width of 1, an offset
		// of 1.4 gives floor(1.9) = 1 and 1.6 gives floor(2.1) = 2. An offset of -0.4 still maps
		// to column 0.
		int x_arg = Mathf.FloorToInt((vector.x - rhs.x) / cellSize.x + 0.5f);
		int y_arg = Mathf.FloorToInt((vector.y - rhs.y) / cellSize.y + 0.5f);
		return gamePuzzleScene.GetGameBlock(x_arg, y_arg);
	}

	public static Vector3 TransformGameBlockToPoint(GamePuzzleBlock block)
	{
		return Camera.main.WorldToScreenPoint(block.transform.position);
	}

	public static bool IsCanSwitchDir(PuzzleScene.PuzzleDir dir)
	{
		// Only the four orthogonal directions allow a switch; any other PuzzleDir value gives
		// false.
		bool result = dir == PuzzleScene.PuzzleDir.Up || dir == PuzzleScene.PuzzleDir.Left || dir == PuzzleScene.PuzzleDir.Right || dir == PuzzleScene.PuzzleDir.Down;
		return result;
	}
}
