/// <summary>
/// Result of popping one block: the outcome, plus whether the pop blocked further popping, which
/// line patterns use to stop. PuzzlePoppingMethod below records how a pop was caused: damage, the
/// source node's value and type, the elimination type, the owning group, and sorted statuses merged
/// from the sources. It also stores one result per element type in a thirteen-slot array indexed by
/// the type's integer value. ResetPopResult sets every slot to NotAppear.
/// </summary>
public struct PopedResult
{
	public PopResult popResult;

	public bool Obstruct;

	public PopedResult(PopResult result, bool obstruct = false)
	{
		popResult = result;
		Obstruct = obstruct;
	}
}

public class PuzzlePoppingMethod
{
	public PuzzlePopGroup PoppingGroup;

	public PuzzleNodeInstance switchFromNode;

	public PuzzleBlockInstance TriggerBlock;

	public bool HasPlayedHighlightEffect;

	public NodeValue Value;

	public NodeType Type;

	public EliminateType PoppingType;

	public bool IsPopingNeighbour;

	public PuzzlePatternGroup.Pattern Pat = PuzzlePatternGroup.Pattern.None;

	public PopResult[] HadPoped = new PopResult[13];

	protected PendingSortedSet<IPoppable> _puzzleStatuses = new PendingSortedSet<IPoppable>(new PoppableComparer());

	protected int mDamage = 1;

	public PendingSortedSet<IPoppable> PuzzleStatuses => _puzzleStatuses;

	public int Damage => mDamage;

	public PuzzlePoppingMethod(int damage = 1, NodeValue v = NodeValue.None, NodeType t = NodeType.None, EliminateType eT = EliminateType.None)
	{
		mDamage = damage;
		Value = v;
		Type = t;
		PoppingType = eT;
	}

	public void AddStatuses(PendingSortedSet<IPoppable> pendingSortedSet)
	{
		_puzzleStatuses.AddRange(pendingSortedSet);
	}

	public void AddStatus(IPoppable status)
	{
		_puzzleStatuses.Add(status);
	}

	public bool CanPopNode(PuzzleNodeInstance node)
	{
		return true;
	}

	public bool CanPopNeighbour()
	{
		return Type == NodeType.Normal && PoppingType == EliminateType.PlayerClick;
	}

	public bool IsItemPoping()
	{
		return PoppingType == EliminateType.Item;
	}

	public void HadPop(PopableElementType type, PopResult popResult)
	{
		HadPoped[(int)type] = popResult;
	}

	public PopResult GetPopResult(PopableElementType type)
	{
		return HadPoped[(int)type];
	}

	public void ResetPopResult()
	{
		for (int i = 0; i < HadPoped.Length; i++)
		{
			HadPoped[i] = PopResult.NotAppear;
		}
	}
}
