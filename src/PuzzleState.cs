/*
 * A state layered onto a puzzle block, holding its node state, remaining Life and owner block.
 * Subclasses decide how it pops and how it influences others. The default Can* answers allow
 * popping the node and its neighbours, dropping, switching, changing key and matching, but refuse
 * being popped by a neighbour.
 */
#nullable disable
using UnityEngine;

public abstract class PuzzleState : IPoppable
{
	public GamePuzzleState SceneState;

	public int Life;

	public NodeState State;

	protected PuzzleBlockInstance _Owner;

	/// <summary>
	/// Starts at -1, meaning no pop group has been recorded. CanPop refuses any pop whose group ID
	/// equals this value.
	/// </summary>
	protected int _lastPopGroupID = -1;

	public abstract PopableElementType PopableType { get; }

	public PuzzleState(NodeState s, int l, PuzzleBlockInstance owner)
	{
		State = s;
		Life = l;
		_Owner = owner;
	}

	public abstract PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false);

	public virtual void PopTarget(PuzzlePoppingMethod popMethod, PuzzleBlockInstance target)
	{
	}

	public virtual void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
	{
		SceneState = gamePuzzleState;
		gamePuzzleState.transform.position = block.SceneBlock.transform.position;
		// The view is placed at the block's position, then parented to the board's NodeUpperLayer
		// with that layer's sort layer. Its scale is reset to one after reparenting.
		gamePuzzleState.transform.SetParent(block.ParentBoard.BoardView.GetGridLayer("NodeUpperLayer"));
		gamePuzzleState.SetSortLayer(block.ParentBoard.BoardView.GetSortLayer("NodeUpperLayer"));
		gamePuzzleState.transform.localScale = Vector3.one;
	}

	public virtual bool CanPopNode()
	{
		return true;
	}

	public virtual bool CanPopByNeighbour(PuzzlePoppingMethod popMethod)
	{
		return false;
	}

	public virtual bool CanPopNeighbour(PuzzlePoppingMethod popMethod)
	{
		return true;
	}

	public virtual bool CanPop(PuzzlePoppingMethod popMethod)
	{
		bool result = true;
		// Example: with _lastPopGroupID 5, a pop from group 5 is refused. A neighbour pop from
		// group 6 passes only if CanPopByNeighbour allows it, which by default it does not.
		if (_lastPopGroupID == popMethod.PoppingGroup.ID)
		{
			result = false;
		}
		else if (popMethod.IsPopingNeighbour && !CanPopByNeighbour(popMethod))
		{
			result = false;
		}
		return result;
	}

	public virtual bool CanDrop()
	{
		return true;
	}

	public virtual bool CanSwitch()
	{
		return true;
	}

	public virtual bool CanChangeKey()
	{
		return true;
	}

	public virtual bool CanMatch()
	{
		return true;
	}

	public abstract InfluenceParam Influence(InfluenceParam influPara);
}
