/*
 * Two enums with explicit integer values; the combination mode's numbers are stored in level data,
 * so they must not change.
 */
namespace LevelData
{
    /// <summary>
    /// 掉落配置的组合方式：按权重随机，或按顺序。数值保存在关卡数据里。
    /// </summary>
    public enum DropSetBaseType
    {
        Probability = 0,
        Sequence = 1,
    }

    /// <summary>
    /// 掉落配置中一项的种类：普通节点、收集物、或者嵌套的另一组配置。
    /// </summary>
    public enum DropSetSubType
    {
        Node = 0,
        DropCollect = 1,
        DropSetConfig = 2,
    }
}
