/// <summary>
/// 掉落生成器：按配置产生下一个节点。组合生成器（概率、序列）用 Add 收集子生成器。
/// </summary>
public interface IGenerator
{
    float Probability { get; }

    bool ShouldGenerateFirst { get; }

    void Add(IGenerator generator);

    NodeKey GenerateNodeKey();
}
