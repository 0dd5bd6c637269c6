/*
 * A snowman spanning several sub blocks. Its hit points start as the sum of its PuzzleSubSnowMan
 * parts, and each part routes its HitPoint to this shared total through SetOwner. When a part's
 * pop changes the total, OnHpChange pops the FSM at exactly zero and plays the pop or hurt
 * animation. Die drops out and kills every part before the snowman itself.
 */
using System.Collections.Generic;

public class PuzzleNodeSnowMan : PuzzleNodeInstance
{
    private List<PuzzleSubSnowMan> mSubNodes = new List<PuzzleSubSnowMan>();

    public PuzzleNodeSnowMan(NodeKey key, PuzzleBlockInstance block,
        List<PuzzleBlockInstance> subBlocks) : base(key, block)
    {
        // Example: four parts with 1 hit point each give 4. Every sub block must hold a
        // PuzzleSubSnowMan.
        _HitPoint = 0;

        for (int i = 0; i < subBlocks.Count; ++i)
        {
            PuzzleSubSnowMan node = subBlocks[i].StayingNode as PuzzleSubSnowMan;
            mSubNodes.Add(node);
            // The part's own field is read through GetSubHitPoint because its HitPoint property
            // would go to an owner not yet set.
            _HitPoint += node.GetSubHitPoint();
            node.SetOwner(this);
        }
    }

    public override int HitPoint
    {
        get { return this._HitPoint; }
        set { this._HitPoint = value; }
    }

    /// <summary>
    /// The constructor does not set the block, so the generator sets it here.
    /// </summary>
    public void SetStayingBlock(PuzzleBlockInstance block)
    {
        this.StayingBlock = block;
    }

    public void AdjustGameNodePosition()
    {
        (this.SceneNode as GamePuzzleNodeSnowMan).AdjustGameNodePosition(mSubNodes);
    }

    public void OnHpChange(PuzzlePoppingMethod popMethod)
    {
        PopMethod = popMethod;
        // Only exactly zero pops the FSM, while PopScene plays the pop animation for any value at
        // or below zero.
        if (HitPoint == 0)
        {
            FSM.DoPop();
        }
        PopScene(popMethod);
    }

    /// <summary>
    /// Only the interval and group checks apply here, not the FSM state or pop-type flags of the
    /// base check.
    /// </summary>
    public override bool CanPop(PuzzlePoppingMethod popMethod)
    {
        return _LastPopInfo.CanPop(popMethod);
    }

    public override void Die()
    {
        for (int i = 0; i < mSubNodes.Count; ++i)
        {
            PuzzleSubSnowMan node = mSubNodes[i];
            node.FSM.DoDropOut();
            node.Die();
        }
        base.Die();
    }
}
