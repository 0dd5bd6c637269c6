/// <summary>
/// 下落优先级，High > Normal > Low。默认值 0 为建议的 Normal，小于等于 0 的方向算作斜落。
/// </summary>
public enum DropPriorityType
{
    Low = -1,
    Normal = 0,
    High = 1,
    Highest = 2,
}
