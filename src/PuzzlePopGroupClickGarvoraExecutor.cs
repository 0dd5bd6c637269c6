/*
 * Holds the shared state and checks of the click pop executors, which PuzzlePopGroupClickGarvora
 * builds and drives through CanPop, Pop and Put. When the trigger is an item node, the destination
 * block's statuses are kept in a sorted set and added to the popping method along with the source
 * statuses.
 */
using System.Collections.Generic;
public abstract class PuzzlePopGroupClickGarvoraExecutor : PuzzlePopGroup
{
    private PendingSortedSet<IPoppable> dstPopingStatus = new PendingSortedSet<IPoppable>(new PoppableComparer());
    protected PuzzleBlockInstance mDstBlock;
    public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.ClickGarvora;
    public PuzzlePopGroupClickGarvoraExecutor(PuzzleBlockInstance triggerBlock, PuzzleBlockInstance dstBlock)
        : base(triggerBlock)
    {
        mDstBlock = dstBlock;
        if (dstBlock != null)
        {
            // switchFromNode is taken from the destination block here; for item triggers it is
            // read again in PutSourceStateInPopMethod.
            mPoppingMethod.switchFromNode = dstBlock.StayingNode;
        }
        if (Trigger.IsItemNode())
        {
            // Item triggers require a destination block, because its statuses are read here.
            dstPopingStatus.AddRange(mDstBlock.PuzzleStatuses);
        }
    }
    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod puzzlePoppingMethod = new PuzzlePoppingMethod(1, mTrigger.Value, mTrigger.Type, EliminateType.PlayerClick);
        puzzlePoppingMethod.PoppingGroup = this;
        return puzzlePoppingMethod;
    }
    public abstract void CollectPopBlockListInfo();
    public override bool CanPop()
    {
        return mInfo.CanPop(mPoppingMethod);
    }
    /// <summary>
    /// Checks only that the collected info has an element, a looser test than CanPop, which also
    /// consults the popping method.
    /// </summary>
    public virtual bool CanPopLater()
    {
        return mInfo.HasElement();
    }
    protected override void PutSourceStateInPopMethod()
    {
        base.PutSourceStateInPopMethod();
        if (Trigger.IsItemNode())
        {
            mPoppingMethod.AddStatuses(dstPopingStatus);
            mPoppingMethod.switchFromNode = mDstBlock.StayingNode;
        }
    }
    /// <summary>
    /// Public entry so the wrapper can run the protected status step.
    /// </summary>
    public void Put()
    {
        PutSourceStateInPopMethod();
    }
}
