/*
 * Finds candidate swaps on a puzzle board: a single swap that completes one of the match shapes
 * from MatchPatternManager, or a swap or in-place use of an item node. Match is the shared core.
 * It anchors a shape's offset list at one cell, allows exactly one cell that differs from the
 * rest, and asks TryMatchFromMove for a movable neighbour that could fill that cell.
 * GetPotentialSwitch returns the first candidate, GetHighScoreSwitch returns the best one by
 * GetScore after first preferring two adjacent items, and GetAllSwitch gathers every candidate.
 * Match works in the shared PotentialSwitch.Tmp scratch object and hands back copies, so its calls
 * must not interleave.
 */
using System.Collections.Generic;
using UnityEngine;
public static class PotentialPopGroup
{
    /// <summary>
    /// Four orthogonal unit offsets. Their order decides which neighbour wins where a method
    /// returns its first hit, and which neighbour TryMatchFromMove keeps, since it keeps the last
    /// one.
    /// </summary>
    public static List<FastVector2Int> DirectionList = new List<FastVector2Int>
    {
        new FastVector2Int(-1, 0),
        new FastVector2Int(1, 0),
        new FastVector2Int(0, -1),
        new FastVector2Int(0, 1)
    };
    /// <summary>
    /// A swap between two adjacent items is returned at once without scoring. Otherwise every shape
    /// is tried at every cell and the strictly highest GetScore wins, so on a tie the earliest
    /// shape is kept, then the lowest x, then the lowest y. Returns null when nothing matches.
    /// </summary>
    public static PotentialSwitch GetHighScoreSwitch(PuzzleBoard board)
    {
        PotentialSwitch potentialSwitch = GetTwoItemSwitch(board);
        if (potentialSwitch != null)
        {
            return potentialSwitch;
        }
        // Starting at int.MinValue means a first candidate with a negative score is still taken.
        int bestScore = int.MinValue;
        List<MatchPattern> shapeList = PelviRio.Singleton<MatchPatternManager>.Instance.GetShapeList();
        FastVector2Int valuePoint = new FastVector2Int(-1, -1);
        for (int i = 0; i < shapeList.Count; i++)
        {
            MatchPattern matchPattern = shapeList[i];
            for (int j = 0; j < board.Width; j++)
            {
                for (int k = 0; k < board.Height; k++)
                {
                    valuePoint.x = j;
                    valuePoint.y = k;
                    PotentialSwitch potentialSwitch2 = Match(matchPattern.PriorityList, valuePoint, board);
                    if (potentialSwitch2 != null)
                    {
                        int score = GetScore(board, potentialSwitch2);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            potentialSwitch = potentialSwitch2;
                        }
                    }
                }
            }
        }
        return potentialSwitch;
    }
    /// <summary>
    /// Returns the first active item block whose node and statuses allow switching and that has a
    /// switchable item node in a neighbouring cell, with neighbours taken in DirectionList order.
    /// The result's MatchList stays empty, and null means no such pair exists.
    /// </summary>
    public static PotentialSwitch GetTwoItemSwitch(PuzzleBoard board)
    {
        List<PuzzleBlockInstance> activeItemBlocks = board.GetActiveItemBlocks(NodeType.None);
        for (int i = 0; i < activeItemBlocks.Count; i++)
        {
            PuzzleNodeInstance stayingNode = activeItemBlocks[i].StayingNode;
            // A block with no staying node is skipped before StayingBlock is read.
            if (stayingNode == null || !stayingNode.CanSwitch() || !stayingNode.StayingBlock.CanAllStatuesSwitch())
            {
                continue;
            }
            for (int j = 0; j < DirectionList.Count; j++)
            {
                PuzzleNodeInstance nodeIn = board.GetNodeIn(activeItemBlocks[i].Coord + DirectionList[j]);
                if (nodeIn != null && nodeIn.CanSwitch() && nodeIn.StayingBlock.CanAllStatuesSwitch() && nodeIn.IsItemNode())
                {
                    return new PotentialSwitch
                    {
                        MatchPositionFrom = activeItemBlocks[i].Coord,
                        MatchPositionTo = activeItemBlocks[i].Coord + DirectionList[j]
                    };
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Looks up each block in a score panel built around the move target. Every matched block adds
    /// its panel value minus 999, and the target adds its full value. For example, matched blocks
    /// at 1000 and 1002 with a target at 5 give 1 + 3 + 5 = 9. Every matched block and the target
    /// must be in the panel, since the Dictionary indexer throws on a missing key.
    /// </summary>
    public static int GetScore(PuzzleBoard board, PotentialSwitch potentialSwitch)
    {
        int score = 0;
        Dictionary<PuzzleBlockInstance, int> scorePanel = PlaneUtility.GetScorePanel(board, board.GetBlock(potentialSwitch.MatchPositionTo));
        for (int i = 0; i < potentialSwitch.MatchList.Count; i++)
        {
            score += scorePanel[board.GetBlock(potentialSwitch.MatchList[i])] - 999;
        }
        return score + scorePanel[board.GetBlock(potentialSwitch.MatchPositionTo)];
    }
    /// <summary>
    /// Returns the first shape match in shape order, scanning x in the outer loop and y in the
    /// inner loop. It falls back to GetItemSwitch only when no shape matches anywhere on the board.
    /// </summary>
    public static PotentialSwitch GetPotentialSwitch(PuzzleBoard board)
    {
        PotentialSwitch potentialSwitch = null;
        List<MatchPattern> shapeList = PelviRio.Singleton<MatchPatternManager>.Instance.GetShapeList();
        FastVector2Int valuePoint = new FastVector2Int(-1, -1);
        for (int i = 0; i < shapeList.Count; i++)
        {
            MatchPattern matchPattern = shapeList[i];
            for (int j = 0; j < board.Width; j++)
            {
                for (int k = 0; k < board.Height; k++)
                {
                    valuePoint.x = j;
                    valuePoint.y = k;
                    potentialSwitch = Match(matchPattern.PriorityList, valuePoint, board);
                    if (potentialSwitch != null)
                    {
                        return potentialSwitch;
                    }
                }
            }
        }
        if (potentialSwitch == null)
        {
            potentialSwitch = GetItemSwitch(board);
        }
        return potentialSwitch;
    }
    /// <summary>
    /// Scans only ActiveRect, with min bounds inclusive and max bounds exclusive, and returns the
    /// first usable switchable item node. An item of type All needs a switchable normal or item
    /// neighbour and yields a swap toward it; an All item without one is passed over. Any other
    /// item yields a switch whose From and To are both its own cell, with no neighbour needed.
    /// </summary>
    public static PotentialSwitch GetItemSwitch(PuzzleBoard board)
    {
        FastRectInt activeRect = board.ActiveRect;
        for (int i = activeRect.xMin; i < activeRect.xMax; i++)
        {
            for (int j = activeRect.yMin; j < activeRect.yMax; j++)
            {
                PuzzleNodeInstance nodeIn = board.GetNodeIn(new FastVector2Int(i, j));
                if (nodeIn == null || !nodeIn.IsItemNode() || !nodeIn.CanSwitch() || !nodeIn.StayingBlock.CanAllStatuesSwitch())
                {
                    continue;
                }
                if (nodeIn.Type == NodeType.All)
                {
                    for (int k = 0; k < DirectionList.Count; k++)
                    {
                        PuzzleBoard puzzleBoard = board;
                        FastVector2Int valueFrom = new FastVector2Int(i, j);
                        PuzzleNodeInstance nodeIn2 = puzzleBoard.GetNodeIn(valueFrom.Add(DirectionList[k]));
                        if (nodeIn2 != null && nodeIn2.CanSwitch() && nodeIn2.StayingBlock.CanAllStatuesSwitch() && (nodeIn2.IsNormalNode() || nodeIn2.IsItemNode()))
                        {
                            PotentialSwitch obj = new PotentialSwitch
                            {
                                MatchPositionFrom = new FastVector2Int(i, j)
                            };
                            FastVector2Int valueFrom2 = new FastVector2Int(i, j);
                            obj.MatchPositionTo = valueFrom2.Add(DirectionList[k]);
                            return obj;
                        }
                    }
                }
                else
                {
                    PotentialSwitch obj = new PotentialSwitch
                    {
                        MatchPositionTo = new FastVector2Int(i, j),
                        MatchPositionFrom = new FastVector2Int(i, j)
                    };
                    return obj;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike GetPotentialSwitch, this never stops early. It first adds every shape match for every
    /// shape and anchor, so the same swap can appear more than once. Then it adds item moves for
    /// each switchable item node in ActiveRect.
    /// </summary>
    public static List<PotentialSwitch> GetAllSwitch(PuzzleBoard board)
    {
        List<PotentialSwitch> list = new List<PotentialSwitch>();
        List<MatchPattern> shapeList = PelviRio.Singleton<MatchPatternManager>.Instance.GetShapeList();
        FastVector2Int valuePoint = new FastVector2Int(-1, -1);
        for (int i = 0; i < shapeList.Count; i++)
        {
            MatchPattern matchPattern = shapeList[i];
            for (int j = 0; j < board.Width; j++)
            {
                for (int k = 0; k < board.Height; k++)
                {
                    valuePoint.x = j;
                    valuePoint.y = k;
                    PotentialSwitch potentialSwitch = Match(matchPattern.PriorityList, valuePoint, board);
                    if (potentialSwitch != null)
                    {
                        list.Add(potentialSwitch);
                    }
                }
            }
        }
        FastRectInt activeRect = board.ActiveRect;
        for (int l = activeRect.xMin; l < activeRect.xMax; l++)
        {
            for (int m = activeRect.yMin; m < activeRect.yMax; m++)
            {
                PuzzleNodeInstance nodeIn = board.GetNodeIn(new FastVector2Int(l, m));
                if (nodeIn == null || !nodeIn.IsItemNode() || !nodeIn.CanSwitch() || !nodeIn.StayingBlock.CanAllStatuesSwitch())
                {
                    continue;
                }
                for (int n = 0; n < DirectionList.Count; n++)
                {
                    PuzzleBoard puzzleBoard = board;
                    FastVector2Int valueFrom = new FastVector2Int(l, m);
                    PuzzleNodeInstance nodeIn2 = puzzleBoard.GetNodeIn(valueFrom.Add(DirectionList[n]));
                    // All items get one swap per neighbour that is a switchable normal or item
                    // node.
                    if (nodeIn.Type == NodeType.All)
                    {
                        if (nodeIn2 != null && nodeIn2.CanSwitch() && nodeIn2.StayingBlock.CanAllStatuesSwitch() && (nodeIn2.IsNormalNode() || nodeIn2.IsItemNode()))
                        {
                            PotentialSwitch potentialSwitch2 = new PotentialSwitch();
                            potentialSwitch2.MatchPositionFrom = new FastVector2Int(l, m);
                            FastVector2Int valueFrom2 = new FastVector2Int(l, m);
                            potentialSwitch2.MatchPositionTo = valueFrom2.Add(DirectionList[n]);
                            list.Add(potentialSwitch2);
                        }
                    }
                    else if (nodeIn2 == null || (nodeIn2.CanSwitch() && nodeIn2.StayingBlock.CanAllStatuesSwitch() && (nodeIn2.IsNormalNode() || nodeIn2.IsItemNode())))
                    {
                        // Reached for non-All items when the neighbour is a switchable normal or
                        // item node, and also when GetNodeIn returns null for that direction, so a
                        // null neighbour still produces a swap toward it.
                        PotentialSwitch potentialSwitch3 = new PotentialSwitch();
                        potentialSwitch3.MatchPositionFrom = new FastVector2Int(l, m);
                        FastVector2Int valueFrom2 = new FastVector2Int(l, m);
                        potentialSwitch3.MatchPositionTo = valueFrom2.Add(DirectionList[n]);
                        list.Add(potentialSwitch3);
                    }
                }
                // Non-All items also get an in-place switch, with From equal to To, after their
                // directional swaps; this is the same switch GetItemSwitch returns for them.
                if (nodeIn.Type != NodeType.All)
                {
                    PotentialSwitch obj = new PotentialSwitch
                    {
                        MatchPositionTo = new FastVector2Int(l, m),
                        MatchPositionFrom = new FastVector2Int(l, m)
                    };
                    list.Add(obj);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Checks all four neighbours of the move target. It accepts one that lies outside the anchored
    /// shape, holds a movable block and can match the reference cell valuePoint. The loop never
    /// stops early, so when several neighbours qualify, the last in DirectionList order is written
    /// to matchFrom. With none, matchFrom stays (0, 0) and false is returned.
    /// </summary>
    private static bool TryMatchFromMove(List<FastVector2Int> pattern, FastVector2Int matchToPoint, FastVector2Int matchPoint, FastVector2Int valuePoint, PuzzleBoard board, out FastVector2Int matchFrom)
    {
        bool result = false;
        matchFrom = new FastVector2Int(0, 0);
        for (int i = 0; i < DirectionList.Count; i++)
        {
            FastVector2Int value = matchToPoint + DirectionList[i];
            // Excluding the shape's own cells keeps a block that is already part of the intended
            // match from being the one moved into the gap.
            if (NotInPattern(pattern, value, matchPoint) && MatchHelper.IsCanMoveBlock(value, board) && MatchHelper.IsCanMatch(valuePoint, value, board, true))
            {
                matchFrom = value;
                result = true;
            }
        }
        return result;
    }
    /// <summary>
    /// Compares fromPoint with each shape offset shifted by the anchor, and returns true only when
    /// it equals none of them.
    /// </summary>
    private static bool NotInPattern(List<FastVector2Int> pattern, FastVector2Int fromPoint, FastVector2Int matchPoint)
    {
        for (int i = 0; i < pattern.Count; i++)
        {
            FastVector2Int fastVector2Int = pattern[i];
            if (fastVector2Int.x + matchPoint.x == fromPoint.x && pattern[i].y + matchPoint.y == fromPoint.y)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Anchors the shape at matchPoint and compares each later cell with the reference cell, which
    /// starts as the shape's first cell. The first mismatch becomes the move target, and a second
    /// mismatch rejects the anchor. A shape that already matches everywhere yields null, because it
    /// needs no move.
    /// </summary>
    private static PotentialSwitch Match(List<FastVector2Int> pattern, FastVector2Int matchPoint, PuzzleBoard board)
    {
        // The shared Tmp instance is cleared here and reused by the next call. Only a copy made
        // with the PotentialSwitch copy constructor leaves this method.
        PotentialSwitch potentialSwitch = PotentialSwitch.Tmp;
        potentialSwitch.Clear();
        bool matched = false;
        bool hasMoveTarget = false;
        FastVector2Int valuePoint = matchPoint + pattern[0];
        for (int i = 1; i < pattern.Count; i++)
        {
            if (!MatchHelper.IsCanMatch(valuePoint, pattern[i] + matchPoint, board, true))
            {
                if (hasMoveTarget)
                {
                    return null;
                }
                // When the second cell differs but the third matches it, the first cell is the odd
                // one out: it becomes the target, and the second cell becomes the new reference.
                // For example, with offsets (0,0),(1,0),(2,0) anchored at (3,4): if (4,4) differs
                // from (3,4) but (5,4) matches (4,4), the target is (3,4); if (5,4) does not match
                // (4,4), the target is (4,4).
                if (i == 1 && i + 1 < pattern.Count && MatchHelper.IsCanMatch(pattern[i + 1] + matchPoint, pattern[i] + matchPoint, board, true))
                {
                    hasMoveTarget = true;
                    potentialSwitch.MatchPositionTo = valuePoint;
                    valuePoint = pattern[i] + matchPoint;
                }
                else
                {
                    hasMoveTarget = true;
                    potentialSwitch.MatchPositionTo = pattern[i] + matchPoint;
                }
            }
        }
        // The target must itself hold a movable block, and a qualifying neighbour must exist;
        // TryMatchFromMove writes that neighbour into MatchPositionFrom.
        if (hasMoveTarget && MatchHelper.IsCanMoveBlock(potentialSwitch.MatchPositionTo, board) && TryMatchFromMove(pattern, potentialSwitch.MatchPositionTo, matchPoint, valuePoint, board, out potentialSwitch.MatchPositionFrom))
        {
            matched = true;
        }
        if (matched)
        {
            // MatchList gets every anchored shape cell, and then the target is removed, leaving
            // the cells that already match the reference.
            for (int j = 0; j < pattern.Count; j++)
            {
                potentialSwitch.MatchList.Add(matchPoint + pattern[j]);
            }
            potentialSwitch.MatchList.Remove(potentialSwitch.MatchPositionTo);
            return new PotentialSwitch(potentialSwitch);
        }
        return null;
    }
}
