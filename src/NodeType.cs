/// <summary>
/// 节点类型。数值写在关卡数据里，不要改动顺序。
/// 道具按威力排序（Cross < H1,V1 < Area3 < All），NodeTypeUtils.TryMergeToItem 用大小比较。
/// 后面的别名是匹配形状的名字（MatchPatternManager），形状对应合成出的道具。
/// </summary>
public enum NodeType
{
    None = 0,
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
    Cross,
    H1,
    V1,
    HV1,
    Area3,
    All,
    Merged_HV1,
    Merged_HV3,
    Merged_Area5,
    Merged_Area3_Cross,
    Merged_HV1_Cross,
    Merged_Cross_Cross,
    Merged_All_All,
    Merged_All_Changing,

    // 形状
    S = Cross,
    L = HV1,
    R = HV1,
    T = Area3,
    Line = All,

    // 火箭的两个方向
    Small = H1,
    Tiny = V1,
}

/// <summary>
/// 普通节点的颜色。0-5 的顺序被当作下标使用（特效名数组、随机颜色）。
/// </summary>
public enum NodeValue
{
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
