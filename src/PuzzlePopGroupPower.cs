/// <summary>
/// Pattern pop group for power items that records which power type created it. Its popping method
/// copies the trigger node's value and type, or uses a blue normal node when there is no trigger.
/// When the pop finishes, it resets the scene's hint indicators before the remaining blocks are
/// unlocked.
/// </summary>
public class PuzzlePopGroupPower : PuzzlePopGroupPattern
{
	private PuzzlePowerType _puzzleItemTypeInGroup;

	public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.Power;

	public PuzzlePowerType PuzzleItemTypeInGroup => _puzzleItemTypeInGroup;

	public PuzzlePopGroupPower(string paraName, PuzzleBlockInstance trigger, PuzzlePowerType puzzleItemType, PuzzlePatternGroup.Pattern pat, int[] offset, int[] range)
		: base(paraName, EliminateType.Power, trigger, pat, offset, range)
	{
		_puzzleItemTypeInGroup = puzzleItemType;
	}

	protected override PuzzlePoppingMethod CreatePoppingMethod()
	{
		PuzzlePoppingMethod result;
		if (mTrigger != null)
		{
			result = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.Power);
			result.PoppingGroup = this;
		}
		else
		{
			result = new PuzzlePoppingMethod(1, NodeValue.Blue, NodeType.Normal, EliminateType.Power);
			result.PoppingGroup = this;
		}
		return result;
	}

	protected override void OnPopFinish(System.Action postFinishCB)
	{
		PuzzleGameMain.PuzzleScene.ResetIndicates(true);
		base.OnPopFinish(postFinishCB);
	}
}
