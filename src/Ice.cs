/// <summary>
/// 冰块：铺在格子上，Life 层，每次被消除掉一层，全部消掉后完成一个 ClearIce 目标。
/// </summary>
public class Ice : PuzzleState
{
    public Ice(NodeState s, int l, PuzzleBlockInstance blockInstance)
        : base(s, l, blockInstance)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.Ice;
        }
    }

    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
        base.InitGameState(gamePuzzleState, block);
        // Set the view to the current layer count.
        SceneState.Reset(Life);
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop, false);
        }
        _lastPopGroupID = popMethod.PoppingGroup.ID;
        // Each permitted pop removes one layer; the ice stays registered with PopsicleGenerator
        // until the pop animation's callback removes it.
        Life--;
        PopsicleGenerator.AddPopingIce(this);
        SceneState.Pop(Life, () => PopsicleGenerator.RemovePopingIce(this));
        // Life 2 becomes 1 and returns NotDestroy; Life 1 becomes 0, counts one ClearIce target on
        // the owning block and returns Destroy.
        if (Life > 0)
        {
            return new PopedResult(PopResult.NotDestroy, false);
        }
        PuzzleGameMain.PuzzleScene.ChangeBlockStatusForTarget(GameTargetType.ClearIce, _Owner, 1);
        return new PopedResult(PopResult.Destroy, false);
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        return new InfluenceParam();
    }
}
