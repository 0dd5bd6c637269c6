/// <summary>
/// One cell of a snowman. After SetOwner, HitPoint reads and writes go to the owner's shared total,
/// so HitPoint needs an owner first, while GetSubHitPoint reads the cell's own field. PopSelf
/// clamps the hit points to zero or more before and after the base pop. It calls the owner's
/// OnHpChange if they differ and always reports the difference to the scene as a SnowMan target,
/// for example 4 down to 3 gives −1. Its PopScene does nothing, influence animations play on the
/// owner, and CanPop also needs non-negative shared hit points and the owner's check.
/// </summary>
public class PuzzleSubSnowMan : PuzzleNodeInstance
{
    private PuzzleNodeSnowMan mOwner;

    public PuzzleSubSnowMan(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
    }

    public override int HitPoint
    {
        get { return mOwner.HitPoint; }
        set { mOwner.HitPoint = value; }
    }

    public void SetOwner(PuzzleNodeSnowMan owner)
    {
        this.mOwner = owner;
    }

    public int GetSubHitPoint()
    {
        return this._HitPoint;
    }

    public override void PopScene(PuzzlePoppingMethod popMethod)
    {
        //do nothing
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        int oldHitPoint = this.HitPoint >= 0 ? this.HitPoint : 0;
        PopedResult popResult = base.PopSelf(popMethod, source, forcePop);
        int newHitPoint = this.HitPoint >= 0 ? this.HitPoint : 0;
        if (oldHitPoint != newHitPoint)
        {
            this.mOwner.OnHpChange(popMethod);
        }
        PuzzleGameMain.PuzzleScene.NotifyTargetAdded(GameTargetType.SnowMan, newHitPoint - oldHitPoint);
        return popResult;
    }

    public override bool CanPop(PuzzlePoppingMethod popMethod)
    {
        return base.CanPop(popMethod) && this.HitPoint >= 0 && this.mOwner.CanPop(popMethod);
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        this.mOwner.SceneNode.DoInfluenceAni(influPara);
        InfluenceParam param = new InfluenceParam();
        param.LastResult = InfluenceResult.Swallow;
        return param;
    }
}
