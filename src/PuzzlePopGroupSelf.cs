/// <summary>
/// Pops a node's own block, either forced or on request. The pop list holds just the trigger's
/// block. The popping method uses the source group's damage when a source is given, and 1
/// otherwise. CanPop passes when the pop is forced or the node accepts a self pop. StartPop orders
/// the same steps differently: a forced pop locks the main list before waiting out the delay, and
/// an unforced one waits first. PopInternal then unlocks the list and pops it. Statuses come from
/// the node, its block and the source group's method.
/// </summary>
public class PuzzlePopGroupSelf : PuzzlePopGroup
{
	private PuzzlePopGroup _triggerSouce;

	private bool _forcePop;

	private float _popDelay;

	public FastVector2Int SourceCoord = FastVector2Int.Invalid;

	public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.PopSelf;

	public PuzzlePopGroupSelf(PuzzleNodeInstance trigger, bool forcePop, PuzzlePopGroup triggerSource, float delay)
		: base(trigger.StayingBlock)
	{
		_triggerSouce = triggerSource;
		if (triggerSource != null)
		{
			SourceCoord = triggerSource.TriggerBlock.Coord;
		}
		_forcePop = forcePop;
		mInfo = GetPopListInfo(mTrigger, null, EliminateType.SelfPop, PuzzlePatternGroup.Pattern.None);
		mPoppingMethod = CreateCustomizedPoppingMethod();
		_popDelay = delay;
	}

	public static PuzzlePopGroupSelf CreateAndPop(PuzzleNodeInstance trigger, bool forcePop, PuzzlePopGroup triggerSource = null, float delay = 0f)
	{
		PuzzlePopGroupSelf puzzlePopGroupSelf = new PuzzlePopGroupSelf(trigger, forcePop, triggerSource, delay);
		if (puzzlePopGroupSelf.CanPop())
		{
			puzzlePopGroupSelf.Pop();
		}
		return puzzlePopGroupSelf;
	}

	protected override PuzzlePoppingMethod CreatePoppingMethod()
	{
		PuzzlePoppingMethod result = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.SelfPop);
		result.PoppingGroup = this;
		return result;
	}

	public virtual PuzzlePoppingMethod CreateCustomizedPoppingMethod()
	{
		int damage = 1;
		if (_triggerSouce != null)
		{
			damage = _triggerSouce.PopMethod.Damage;
		}
		PuzzlePoppingMethod result = new PuzzlePoppingMethod(damage, mTrigger.Value, mTrigger.Type, EliminateType.SelfPop);
		result.PoppingGroup = this;
		return result;
	}

	public override bool CanPop()
	{
		return _forcePop || mTrigger.CanPop(EliminateType.SelfPop);
	}

	public NodeType GetSourceTriggerType()
	{
		return (NodeType)((_triggerSouce != null) ? ((int)_triggerSouce.Trigger.Type) : (-1));
	}

	protected override void StartPop()
	{
		if (_forcePop)
		{
			RegisterPreparePopFunc(Lock);
			RegisterPreparePopFunc(WaitPopDelay);
			RegisterPopFunc(PopInternal);
		}
		else
		{
			RegisterPreparePopFunc(WaitPopDelay);
			RegisterPreparePopFunc(Lock);
			RegisterPopFunc(PopInternal);
		}
		StartPopProcess();
	}

	private void WaitPopDelay(System.Action finishCallBack)
	{
		SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_popDelay, delegate
		{
			finishCallBack();
		});
	}

	private void Lock(System.Action finishCallBack)
	{
		mInfo.SetMainPopListLock(true);
		mInfo.LockNodeInPopList(false);
		finishCallBack();
	}

	private void PopInternal(PopBlockList list, System.Action finishCallBack)
	{
		list.SetLock(false);
		PopBlockList(list, true, true);
		finishCallBack();
	}

	private PopBlockListInfo GetPopListInfo(PuzzleNodeInstance trigger, PuzzleNodeInstance moveTarget, EliminateType eliminateType, PuzzlePatternGroup.Pattern pattern)
	{
		PopBlockListInfo obj = new PopBlockListInfo(1);
		obj.AddMainPopListItem(0, trigger.StayingBlock);
		return obj;
	}

	protected override void PutSourceStateInPopMethod()
	{
		mPoppingMethod.AddStatuses(Trigger.PuzzleStatuses);
		mPoppingMethod.AddStatuses(TriggerBlock.PuzzleStatuses);
		if (_triggerSouce != null && _triggerSouce.PopMethod != null)
		{
			mPoppingMethod.AddStatuses(_triggerSouce.PopMethod.PuzzleStatuses);
		}
	}
}
