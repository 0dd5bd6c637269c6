/// <summary>
/// 铺在格子下面的底板视图（巧克力底、无遮罩底），由 PanStateManager 按格子管理。
/// </summary>
public interface IGamePan
{
    void AddToTarget(PuzzleBlockInstance blockInstance);

    void RemoveFromTarget();

    void ReSet(int index);
}
