/// <summary>
/// 节点类型。数值写在关卡数据里，不要改动顺序。
/// 道具按威力排序（Cross < H1,V1 < Area3 < All），NodeTypeUtils.TryMergeToItem 用大小比较。
/// </summary>
public enum NodeType
{
    None = 0,
    /// <summary>
    /// Values count up from Normal = 1 to Preset = 12, so Cross = 13 continues the sequence without
    /// a gap.
    /// </summary>
    Normal,
    DropCollect,
    LockedNone,
    Nut,
    Gift,
    Foam,
    PropBlocker,
    Cracker,
    SubSnowMan,
    SnowMan,
    DiscolorBall,
    Preset,

    // 道具。同值的别名：S/L/R/T/Line 是匹配形状（MatchPatternManager），Small/Tiny 是两个方向的火箭。
    // 同值名字的先后顺序决定 ToString() 取到哪个名字（特效名用到），现在的顺序取到的是道具名，不要调换。
    Cross = 13,
    S = 13,
    Small = 14,
    H1 = 14,
    Tiny = 15,
    V1 = 15,
    L = 16,
    HV1 = 16,
    R = 16,
    Area3 = 17,
    T = 17,
    Line = 18,
    All = 18,

    /// <summary>
    /// Numbering resumes after All = 18, so Merged_HV1 is 19 and Merged_All_Changing is 26.
    /// </summary>
    Merged_HV1,
    Merged_HV3,
    Merged_Area5,
    Merged_Area3_Cross,
    Merged_HV1_Cross,
    Merged_Cross_Cross,
    Merged_All_All,
    Merged_All_Changing,
}

/// <summary>
/// 普通节点的颜色。0-5 的顺序被当作下标使用（特效名数组、随机颜色）。
/// </summary>
public enum NodeValue
{
    /// <summary>
    /// None is -1, so it falls outside the 0-5 range used as indexes.
    /// </summary>
    None = -1,
    Cyan = 0,
    Yellow,
    Green,
    Blue,
    Red,
    Purple,
}

public enum NodeState
{
    None,
}
