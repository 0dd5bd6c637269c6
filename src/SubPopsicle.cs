/*
 * One Hidden piece of a popsicle on a single block; destroying it tells its Owner to count down
 * Life.
 */
using PelviRio;

public class SubPopsicle : PuzzleState
{
    public Popsicle Owner { get; set; }

    public SubPopsicle(NodeState s, int l, PuzzleBlockInstance block) : base(s, l, block)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.Hidden;
        }
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop, false);
        }
        _lastPopGroupID = popMethod.PoppingGroup.ID;
        // Owner must already be set, as InitSubPopsicleOwner does.
        Owner.OnSubPopsicleDestroy();
        return new PopedResult(PopResult.Destroy, false);
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        return new InfluenceParam();
    }
}
