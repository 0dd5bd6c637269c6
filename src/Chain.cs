/// <summary>
/// 锁链：锁住格子上的节点，不能交换、不能掉落，Life 层，每次被消除掉一层。
/// </summary>
public class Chain : PuzzleState
{
    public Chain(NodeState s, int l, PuzzleBlockInstance blockInstance)
        : base(s, l, blockInstance)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.Chain;
        }
    }

    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
        base.InitGameState(gamePuzzleState, block);
        // Resetting the scene view with Life after the base init keeps the shown layers in step
        // with the starting count.
        SceneState.Reset(Life);
    }

    /// <summary>
    /// Unless forced, a refused pop returns NotPop and leaves Life alone. Otherwise one layer is
    /// removed each time, so Life 2 gives NotDestroy and then Destroy on the next pop.
    /// </summary>
    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop, false);
        }
        _lastPopGroupID = popMethod.PoppingGroup.ID;
        Life--;
        SceneState.Pop(Life, null);
        return new PopedResult(Life > 0 ? PopResult.NotDestroy : PopResult.Destroy, false);
    }

    public override bool CanSwitch()
    {
        return false;
    }

    public override bool CanDrop()
    {
        return false;
    }

    public override bool CanChangeKey()
    {
        return false;
    }

    /// <summary>
    /// The incoming param only drives the animation. A fresh param that reports Swallow is returned
    /// in its place.
    /// </summary>
    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        SceneState.DoInfluenceAni(influPara);
        InfluenceParam param = new InfluenceParam();
        param.LastResult = InfluenceResult.Swallow;
        return param;
    }
}
