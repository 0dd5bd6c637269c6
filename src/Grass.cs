/// <summary>
/// 草地：消除组里只要有一格带草，组里其余的格子都会长上草（目标 ClearGrass）。
/// 草没有自己的 GamePuzzleState，显示用拼接的底板 "Grass"（GameStateGrass）。
/// </summary>
public class Grass : PuzzleState
{
    /// <summary>
    /// Name of the spliced base texture set that InitGameState refreshes.
    /// </summary>
    private const string PAN_NAME = "Grass";

    public static Grass GrassInstance = new Grass(NodeState.None, 0, null);

    public Grass(NodeState s, int l, PuzzleBlockInstance blockInstance)
        : base(s, l, blockInstance)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.Grass;
        }
    }

    /// <summary>
    /// Redraws the spliced grass base for the block, passing HasGrass as its block test;
    /// gamePuzzleState is unused, so PopTarget passes null.
    /// </summary>
    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
        SpliceUtility.Refresh(block, PAN_NAME, HasGrass);
    }

    /// <summary>
    /// Grass itself never pops: both paths return NotPop and nothing is destroyed; a permitted pop
    /// only records the group ID.
    /// </summary>
    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop, false);
        }
        _lastPopGroupID = popMethod.PoppingGroup.ID;
        return new PopedResult(PopResult.NotPop, false);
    }

    public override void PopTarget(PuzzlePoppingMethod popMethod, PuzzleBlockInstance target)
    {
        // Spreads only to scene blocks without grass; null targets are ignored.
        if (target == null || !target.IsSceneBlock() || HasGrass(target))
        {
            return;
        }
        Grass grass = new Grass(NodeState.None, 0, target);
        // The new grass carries the popping group's ID, is added to the block, redrawn, shown with
        // an effect and counted once toward ClearGrass.
        grass._lastPopGroupID = popMethod.PoppingGroup.ID;
        target.PuzzleStatuses.Add(grass);
        grass.InitGameState(null, target);
        GamePuzzleEffect.PlayGrassEffect(target.SceneBlock);
        PuzzleGameMain.PuzzleScene.ChangeBlockStatusForTarget(GameTargetType.ClearGrass, target, 1);
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        // Grass exerts no influence; an empty parameter is returned.
        return new InfluenceParam();
    }

    private static bool HasGrass(PuzzleBlockInstance block)
    {
        return block.PuzzleStatuses.Contains(GrassInstance);
    }
}
