/// <summary>
/// 标记：这个格子下面不生成随机冰棒（PopsicleGenerator 的过滤条件），不参与消除。
/// </summary>
public class NoHidden : PuzzleState
{
    public NoHidden(NodeState s, int l, PuzzleBlockInstance blockInstance)
        : base(s, l, blockInstance)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            // Returns the NoHidden type, which PoppableComparer uses to place this state among a
            // block's layers.
            return PopableElementType.NoHidden;
        }
    }

    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
    }

    /// <summary>
    /// Never pops, whatever the method or force flag, so the marker stays on its block.
    /// </summary>
    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        return new PopedResult(PopResult.NotPop, false);
    }

    /// <summary>
    /// A fresh param's LastResult defaults to Pass, so influence always continues to the next
    /// layer.
    /// </summary>
    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        return new InfluenceParam();
    }
}
