/*
 * Finds the active neighbours of a pop list's blocks that lie outside that list. Each one is
 * collected once and inserted into the result in the board order kept by
 * PopListFinderUtils.AddNodeToList, which also skips blocks with invalid coordinates.
 */
using System.Collections.Generic;
using AssetModule;

public static class ExtraPopListFinder
{
    public static List<PuzzleBlockInstance> InitExtraPopList(List<PuzzleBlockInstance> popList, PuzzlePopGroup popGroup)
    {
        List<PuzzleBlockInstance> extraList = new List<PuzzleBlockInstance>();
        for (int i = 0; i < popList.Count; i++)
        {
            PuzzleBlockInstance block = popList[i];
            List<PuzzleBlockInstance> tmpList = block.GetActiveNeighbours();
            for (int j = 0; j < tmpList.Count; j++)
            {
                PuzzleBlockInstance tmp = tmpList[j];
                // A block shared by several popped blocks is added only once, and blocks already
                // being popped are never treated as extras.
                if (!popList.Contains(tmp) && !extraList.Contains(tmp))
                    PopListFinderUtils.AddNodeToList(tmp, extraList);
            }
        }
        return extraList;
    }
}
