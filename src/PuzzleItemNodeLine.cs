/*
 * Line item node. When popped, it asks PuzzlePopGroupLine for groups at its block, passing whether
 * its Type is V1, and pops every group returned.
 */
using System;
using PelviRio;
using WingRoot;

/// <summary>
/// 爆开横线道具所在方块，并发爆开两边方块
/// </summary>
public class PuzzleItemNodeLine : PuzzleItemNodeInstance
{
    public PuzzleItemNodeLine(NodeKey key, ItemKey iKey,
        PuzzleBlockInstance block)
        : base(PuzzlePatternGroup.Pattern.None, key, iKey,block) { }

    /// <summary>
    /// 产生爆开横线道具时，触发爆开该道具
    /// </summary>
    protected override void TriggerItemPop()
    {
        // The bool is true only for V1; every other type, H1 included, passes false.
        var type = Type == NodeType.V1;
        var group = PuzzlePopGroupLine.CreatPopGroupLine(type, StayingBlock);
        for (int i = 0; i < group.Count; i++)
        {
            group[i].Pop();
        }
    }
}
