/*
 * A plain node with no value that can neither match nor change its key.
 */
using PelviRio;

/// <summary>
/// 基本节点
/// </summary>
public class PuzzleNodeBasic : PuzzleNodeInstance
{
    public PuzzleNodeBasic(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
        Value = NodeValue.None;
    }

    public override bool CanMatch()
    {
        return false;
    }

    public override bool CanChangeKey()
    {
        return false;
    }
}
