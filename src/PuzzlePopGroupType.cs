public enum PuzzlePopGroupType
{
    ClickGarvora,
    Item,
    ItemAllColor,
    ItemAllChanger,
    ItemMerge,
    FakePop,
    FinalPop,
    PopSelf,
    Plane,
    Power,
    WallPaper,
}

/// <summary>
/// 锤子道具。Lua 按整数传入，ToString() 作为 EliminateConfiguration 的键。
/// </summary>
public enum PuzzlePowerType
{
    None = 0,
    NormalHammer = 1,
    SuperHammer = 2,
}
