/// <summary>
/// 把影响从上层传到下层：节点和格子的状态按优先级依次 Influence，被吞掉（Swallow）就停止。
/// </summary>
public static class PoppableInfluenceManager
{
    public static void DoInfluence(PuzzleBlockInstance block, InfluenceParam influPara)
    {
        // Node states and block states are merged into one order by PoppableComparer, so the top
        // layer is influenced first.
        PendingSortedSet<IPoppable> statuses = new PendingSortedSet<IPoppable>(new PoppableComparer());
        // A block with no staying node contributes only its own states.
        if (block.StayingNode != null)
        {
            statuses.AddRange(block.StayingNode.PuzzleStatuses);
        }
        statuses.AddRange(block.PuzzleStatuses);

        foreach (IPoppable status in statuses)
        {
            // Only each status's LastResult is kept, carried forward on the shared influPara.
            InfluenceParam result = status.Influence(influPara);
            influPara.LastResult = result.LastResult;
            if (influPara.LastResult == InfluenceResult.Swallow)
            {
                break;
            }
        }
    }
}
