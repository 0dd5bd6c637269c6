/// <summary>
/// Colourless blocker whose hit points come from its key. It uses the base pop rules but marks
/// every result, NotPop included, as Obstruct, and it never matches.
/// </summary>
public class PuzzleNodePropBlocker : PuzzleNodeInstance
{
    public PuzzleNodePropBlocker(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
        HitPoint = key.Prop.HitPoint;
        Value = NodeValue.None;
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        PopedResult popResult = base.PopSelf(popMethod, source, forcePop);
        popResult.Obstruct = true;
        return popResult;
    }

    public override bool CanMatch()
    {
        return false;
    }
}
