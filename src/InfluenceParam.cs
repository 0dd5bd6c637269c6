/// <summary>
/// 点击、提示、风吹对格子的影响；LastResult 为 Swallow 时下层不再受影响。
/// </summary>
public class InfluenceParam
{
    public InfluenceType InfluType;
    public InfluenceResult LastResult;
    public PuzzleBlockInstance InfluSourceBlock;
}
