/// <summary>
/// 能被消除的东西：格子、节点和格子上的状态（草、冰、锁链……）。
/// </summary>
public interface IPoppable
{
    PopableElementType PopableType { get; }

    /// <summary>
    /// In Grass and Ice a refused pop returns NotPop unless forcePop is set; Ice then returns
    /// NotDestroy until its last layer goes.
    /// </summary>
    PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false);

    void PopTarget(PuzzlePoppingMethod popMethod, PuzzleBlockInstance target);

    bool CanSwitch();

    bool CanDrop();

    bool CanChangeKey();

    bool CanMatch();

    InfluenceParam Influence(InfluenceParam influPara);
}
