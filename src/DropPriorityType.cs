/// <summary>
/// 下落优先级，High > Normal > Low。数值小的优先（DroppingPriority 升序排列，先取排在前面的方向；
/// 节点已被数值不大于请求者的方向认领时不再被抢）。默认值 0 为建议的 Normal。
/// </summary>
public enum DropPriorityType
{
    Highest = -2,
    High = -1,
    Normal = 0,
    Low = 1,
}
