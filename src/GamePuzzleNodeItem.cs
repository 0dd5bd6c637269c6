/// <summary>
/// Base for item nodes. Reset reads their timings from EliminateConfiguration under ItemName and
/// uses the third value as both drop-out and die delay. DoPop highlights the staying block before
/// the base pop.
/// </summary>
public abstract class GamePuzzleNodeItem : GamePuzzleNode
{
    public abstract string ItemName { get; }

    protected PuzzleItemNodeInstance ItemNode
    {
        get { return NodeInstance as PuzzleItemNodeInstance; }
    }

    public override void Reset()
    {
        base.Reset();
        float dummy;
        float lastDropOutDelay;
        float lastPopDelay;
        // Only the third value is used; the first two outputs are discarded.
        RuntimeSingleton<EliminateConfiguration>.Instance.GetEliminateProperty(ItemName, out dummy, out lastPopDelay,
            out lastDropOutDelay);
        this._startDropOutDelay = lastDropOutDelay;
        this._dieDelay = lastDropOutDelay;
    }

    public override void DoInit(PelviRio.Callback cb)
    {
        base.DoInit(cb);
    }


    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        StayingBlock.PanBlock.DoHighlight();
        base.DoPop(method, finishCallBack);
    }
}
