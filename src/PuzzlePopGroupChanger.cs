/*
 * Finds the first match pattern that fits around a trigger block, trying patterns in the order the
 * manager returns them. A fitting pattern yields its item type and the blocks it covers.
 */
using PelviRio;
using System.Collections.Generic;

public class PuzzlePopGroupChanger : Singleton<PuzzlePopGroupChanger>
{
    public List<PuzzleBlockInstance> MakeGroup(PuzzleBlockInstance triggle, out NodeType itemType, bool needActive = true)
    {
        if (triggle != null && triggle.StayingNode != null)
        {
            List<MatchPattern> patternList = Singleton<MatchPatternManager>.Instance.GetShapeList();
            for (int i = 0; i < patternList.Count; ++i)
            {
                // Each index tries the pattern placed relative to its entry at that index. A
                // lower-priority placement is tried only when earlier ones fail.
                for (int index = 0; index < patternList[i].PriorityList.Count; ++index)
                {
                    if (Match(patternList[i].PriorityList, index, triggle.Coord, triggle.ParentBoard, needActive))
                    {
                        itemType = patternList[i].ItemType;
                        return GetPopList(patternList[i].PriorityList, index, triggle.Coord, triggle.ParentBoard);
                    }
                }
            }
        }
        // No trigger, no node on it, or no fitting pattern gives None and a null list.
        itemType = NodeType.None;
        return null;
    }

    private bool Match(List<FastVector2Int> patterns, int matchIndex, FastVector2Int position, PuzzleBoard board, bool needActive = true)
    {
        bool matched = true;
        for (int i = 0; i < patterns.Count; ++i)
        {
            // Each cell is the pattern entry plus the trigger position, passed through Sub with
            // entry matchIndex. Every cell must pass MatchHelper.IsCanMatch, so one failing cell
            // rejects this placement.
            if (!MatchHelper.IsCanMatch(position, (patterns[i] + position).Sub(patterns[matchIndex]), board, needActive))
            {
                matched = false;
                break;
            }
        }
        return matched;
    }

    private List<PuzzleBlockInstance> GetPopList(List<FastVector2Int> patterns, int matchIndex, FastVector2Int position, PuzzleBoard board)
    {
        List<PuzzleBlockInstance> nodes = new List<PuzzleBlockInstance>();
        for (int index = 0; index < patterns.Count; ++index)
        {
            FastVector2Int coord1 = (patterns[index] + position).Sub(patterns[matchIndex]);
            // Cells use the same placement as Match, so the list follows pattern order and covers
            // exactly the cells that were checked.
            nodes.Add(board.GetBlock(coord1));
        }
        return nodes;
    }
}
