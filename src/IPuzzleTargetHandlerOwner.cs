/// <summary>
/// 目标处理器的拥有者（场景、棋盘、子关卡），回答某个格子是否归它管。
/// </summary>
public interface IPuzzleTargetHandlerOwner
{
    bool ResponseFor(PuzzleBlockInstance block);
}
