/// <summary>
/// 可消除元素的类型。从 None 到 ElementTotal 连续，PuzzlePoppingMethod.HadPoped 按数值下标记录。
/// </summary>
public enum PopableElementType
{
    None = 0,
    WallPaper,
    Chain,
    Node,
    Cookie,
    Box,
    Snowman,
    Cracker,
    Ice,
    Grass,
    Hidden,
    NoHidden,
    Block,
    /// <summary>
    /// ElementTotal equals the number of values before it (13), so it can size an array indexed by
    /// type.
    /// </summary>
    ElementTotal,
}

public enum PopResult
{
    NotAppear = 0,
    NotPop,
    NotDestroy,
    Destroy,
}

[System.Flags]
public enum EliminateType
{
    /// <summary>
    /// These are flags that combine with |; for example, PlayerClick | Item is 3.
    /// </summary>
    None = 0,
    PlayerClick = 1,
    Item = 1 << 1,
    SelfPop = 1 << 2,
    FinalPop = 1 << 3,
    Power = 1 << 4,
}

public enum BlastType
{
    None = 0,
    Slight,
    Normal,
}

public enum InfluenceType
{
    Click,
    Wind,
    Hint,
}

public enum InfluenceResult
{
    Pass,
    Swallow,
}
