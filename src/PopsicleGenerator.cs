/*
 * Builds popsicles from the board's hidden blocks, can scatter extra ones over ice, and tracks
 * popsicles and ice still animating their pop. GeneratePopsicle groups by BlockGroupID every block
 * whose own statuses or staying node carry Hidden, and makes one Popsicle per group.
 * GenerateExtraSubPopsicle runs a backtracking search that places rectangles of the requested
 * sizes on free ice blocks without overlap. It then gives those blocks Hidden statuses and new
 * negative group ids, so a later GeneratePopsicle call groups them too. All lists are static and
 * shared; Clear empties them.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class PopsicleGenerator
{
    /// <summary>
    /// Accepts a block when its own statuses or its staying node's statuses include the given type.
    /// </summary>
    class ContainPopableFilter : BlockListHelper.BlockFilter
    {
        public PopableElementType type;
        public override bool Accept(PuzzleBlockInstance block)
        {
            bool ret = block.PuzzleStatuses.Find(item => item.PopableType == type) != null;
            if (ret)
                return ret;
            if (block.StayingNode != null)
            {
                return block.StayingNode.PuzzleStatuses.Find(item => item.PopableType == type) != null;
            }
            return false;
        }
    }

    /// <summary>
    /// Inverse test: accepts a block only when neither it nor its staying node carries the type.
    /// </summary>
    class NotContainPopableFilter : BlockListHelper.BlockFilter
    {
        public PopableElementType type;
        public override bool Accept(PuzzleBlockInstance block)
        {
            bool ret = block.PuzzleStatuses.Find(item => item.PopableType == type) != null;
            if (ret)
                return !ret;
            if (block.StayingNode != null)
            {
                return block.StayingNode.PuzzleStatuses.Find(item => item.PopableType == type) == null;
            }
            return true;
        }
    }

    private const string POPSICLE_PREFAB_NAME = "Popsicle";
    /// <summary>
    /// sPopsicles holds popsicles still on the board; the two popping lists hold those whose pop
    /// animation is still running, which HasPopingPopSicle and HasPopingIce report.
    /// </summary>
    private static List<Popsicle> sPopsicles = new List<Popsicle>();
    private static List<Popsicle> sPopingPopsicles = new List<Popsicle>();
    private static List<Ice> sPopingIce = new List<Ice>();
    private static ContainPopableFilter sHiddenFilter = new ContainPopableFilter(){ type = PopableElementType.Hidden };
    private static ContainPopableFilter sIceFilter = new ContainPopableFilter(){ type = PopableElementType.Ice };
    private static NotContainPopableFilter sAlreadyHiddenFilter = new NotContainPopableFilter(){ type = PopableElementType.Hidden };
    private static NotContainPopableFilter sNoHiddenFilter = new NotContainPopableFilter(){ type = PopableElementType.NoHidden };

    public static void Clear()
    {
        sPopsicles.Clear();
        sPopingPopsicles.Clear();
        sPopingIce.Clear();
    }

    // 找到冰棒格子
    // 按照blockGroupID将格子组合起来生成Popsicle
    public static void GeneratePopsicle(PuzzleBoardAllBlockEnumerator itor)
    {
        // Only the live list is rebuilt from scratch; the popping lists are left as they are.
        sPopsicles.Clear();
        Dictionary<int, List<PuzzleBlockInstance>> blockGroups = new Dictionary<int, List<PuzzleBlockInstance>>();
        List<PuzzleBlockInstance> hiddenBlocks = BlockListHelper.GetBlocks(itor.GetAllBlocks(), sHiddenFilter);
        for (int i = 0; i < hiddenBlocks.Count; i++)
        {
            PuzzleBlockInstance block = hiddenBlocks[i];
            if (!blockGroups.ContainsKey(block.BlockGroupID))
            {
                blockGroups.Add(block.BlockGroupID, new List<PuzzleBlockInstance>());
            }
            blockGroups[block.BlockGroupID].Add(block);
        }

        var enumerator = blockGroups.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Life is the group size, and the group's first block anchors the scene object; group
            // 3 with 6 blocks gives one popsicle with Life 6.
            int count = enumerator.Current.Value.Count;
            PuzzleBlockInstance block = enumerator.Current.Value[0];
            Popsicle popsicle = new Popsicle(NodeState.None, count, block);
            popsicle.InitSubPopsicleOwner(enumerator.Current.Value);

            // The scene object must be bound by InitGameState before AdjustTransform, which works
            // through SceneState.
            GamePuzzleState state = GameMain.Instance.LoadObject(POPSICLE_PREFAB_NAME).GetComponent<GamePuzzleState>();
            popsicle.InitGameState(state, block);
            popsicle.AdjustTransform(enumerator.Current.Value);

            sPopsicles.Add(popsicle);
        }
    }

    public static void RemovePopsicle(Popsicle popsicle)
    {
        sPopsicles.Remove(popsicle);
    }

    public static void GenerateExtraSubPopsicle(PuzzleBoard currentBoard, List<Vector2> popsicleSizeList)
    {
        if (popsicleSizeList != null && popsicleSizeList.Count > 0)
        {
            if (!DFSGenerateExtraSubPopsicle(currentBoard, popsicleSizeList))
            {
                Debug.LogError("额外的随机冰棒无法生成");
            }
        }
    }

    private static bool DFSGenerateExtraSubPopsicle(PuzzleBoard currentBoard, List<Vector2> popsicleSizeList)
    {
        bool ret = true;
        List<PuzzleBlockInstance> allBlocks = currentBoard.GetAllBlockEnumerator().GetAllBlocks();
        // Candidates are ice blocks with no Hidden status, then narrowed to those with no NoHidden
        // status either.
        List<PuzzleBlockInstance> iceBlocks = BlockListHelper.GetBlocks(allBlocks, sIceFilter, sAlreadyHiddenFilter);
        iceBlocks = BlockListHelper.GetBlocks(iceBlocks, sNoHiddenFilter);
        // Per size index: blocks already tried as a top-left corner for that size, and the
        // rectangle finally kept.
        List<PuzzleBlockInstance>[] hadTryblocksPerExtraPopsicle = new List<PuzzleBlockInstance>[popsicleSizeList.Count];

        List<PuzzleBlockInstance>[] stayBlocksPerExtraPopsicle = new List<PuzzleBlockInstance>[popsicleSizeList.Count];
        Stack<Vector2> popsicleStack = new Stack<Vector2>();
        int index = 0;
        popsicleStack.Push(popsicleSizeList[index]);
        // Depth-first search over the size list: index is the size being placed, and the stack
        // holds the sizes pushed so far.
        while (popsicleStack.Count > 0 && index < popsicleSizeList.Count)
        {
            Vector2 popsicleSize = popsicleStack.Peek();
            List<PuzzleBlockInstance> blockList = GetAcceptBlockList(iceBlocks, hadTryblocksPerExtraPopsicle, index, popsicleSize, currentBoard, stayBlocksPerExtraPopsicle);
            // Placed: keep the rectangle and push the next size, if one remains.
            if (blockList != null)
            {
                stayBlocksPerExtraPopsicle[index] = blockList;
                ++index;
                if (index < popsicleSizeList.Count)
                    popsicleStack.Push(popsicleSizeList[index]);
            }
            else
            {
                // No corner is left for this size. Its tried corners are forgotten so a later
                // attempt starts fresh, the previous size's rectangle is released, and that size
                // is retried with its remaining corners. Example with sizes (2,1) then (1,1): if
                // every corner fails for (1,1), the (2,1) rectangle is released and moved. At
                // index 0 nothing can back up, so the search fails.
                if (index > 0)
                {
                    if (hadTryblocksPerExtraPopsicle[index] != null)
                        hadTryblocksPerExtraPopsicle[index].Clear();
                    stayBlocksPerExtraPopsicle[index - 1].Clear();
                    --index;
                }
                else
                {
                    ret = false;
                }
                popsicleStack.Pop();
            }
        }

        // Statuses are added only when every size found a place.
        if (ret)
        {
            GenerateExtraSubPopsicleInternal(stayBlocksPerExtraPopsicle);
        }
        return ret;
    }

    /// <summary>
    /// Picks at random among ice blocks not used by any kept rectangle and not yet tried as a
    /// corner for this size, then records the pick as tried; returns false when none remain.
    /// </summary>
    private static bool GetRandomIceBlock(List<PuzzleBlockInstance> iceBlocks, List<PuzzleBlockInstance>[] hadTryblocksPerExtraPopsicle, List<PuzzleBlockInstance>[] stayBlocksPerExtraPopsicle, int index, out PuzzleBlockInstance current)
    {
        bool ret = true;
        List<PuzzleBlockInstance> randomIceBlockList = new List<PuzzleBlockInstance>();
        for (int i = 0; i < iceBlocks.Count; i++)
        {
            if (!CheckContainInListArray(iceBlocks[i], stayBlocksPerExtraPopsicle) &&
                (hadTryblocksPerExtraPopsicle[index] == null || !hadTryblocksPerExtraPopsicle[index].Contains(iceBlocks[i])))
            {
                randomIceBlockList.Add(iceBlocks[i]);
            }
        }
        if (randomIceBlockList.Count > 0)
        {
            int randomIndex = GarvoraRandom.Range(0, randomIceBlockList.Count);
            current = randomIceBlockList[randomIndex];
            if (hadTryblocksPerExtraPopsicle[index] == null)
            {
                hadTryblocksPerExtraPopsicle[index] = new List<PuzzleBlockInstance>();
            }
            hadTryblocksPerExtraPopsicle[index].Add(current);
        }
        else
        {
            ret = false;
            current = null;
        }
        return ret;
    }

    /// <summary>
    /// Tries random corners until a rectangle of popsicle.x columns by popsicle.y rows, growing
    /// toward higher x and y, lies wholly on unused candidates; a (2,3) size at corner (4,1) needs
    /// x 4..5 and y 1..3. Returns null when the corners run out.
    /// </summary>
    private static List<PuzzleBlockInstance> GetAcceptBlockList(List<PuzzleBlockInstance> iceBlocks, List<PuzzleBlockInstance>[] hadTryblocksPerExtraPopsicle, int index, Vector2 popsicle, PuzzleBoard currentBoard, List<PuzzleBlockInstance>[] stayBlocksPerExtraPopsicle)
    {
        PuzzleBlockInstance current;
        List<PuzzleBlockInstance> topBlocks = null;
        while (GetRandomIceBlock(iceBlocks, hadTryblocksPerExtraPopsicle, stayBlocksPerExtraPopsicle, index, out current))
        {
            bool validBlocks = true;
            topBlocks = new List<PuzzleBlockInstance>();
            FastVector2Int topCoord = current.Coord;
            // Sizes are rounded to whole blocks, so (1.6, 2.2) means 2 by 2.
            for (int xOffset = 0; xOffset < Mathf.RoundToInt(popsicle.x); xOffset++)
            {
                for (int yOffset = 0; yOffset < Mathf.RoundToInt(popsicle.y); yOffset++)
                {
                    PuzzleBlockInstance block = currentBoard.GetBlock(new FastVector2Int(topCoord.x + xOffset, topCoord.y + yOffset));
                    // A block outside the candidates, or already used by another rectangle,
                    // rejects this corner.
                    if (!iceBlocks.Contains(block) || CheckContainInListArray(block, stayBlocksPerExtraPopsicle))
                    {
                        validBlocks = false;
                        topBlocks.Clear();
                        topBlocks = null;
                        break;
                    }
                    topBlocks.Add(block);
                }
                if (!validBlocks)
                {
                    break;
                }
            }
            if (validBlocks) break;
        }
        return topBlocks;
    }

    private static bool CheckContainInListArray(PuzzleBlockInstance block, List<PuzzleBlockInstance>[] stayBlocksPerExtraPopsicle)
    {
        bool ret = false;
        for (int i = 0; i < stayBlocksPerExtraPopsicle.Length; i++)
        {
            if (stayBlocksPerExtraPopsicle[i] != null && stayBlocksPerExtraPopsicle[i].Contains(block))
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    private static void GenerateExtraSubPopsicleInternal(List<PuzzleBlockInstance>[] stayBlocksPerExtraPopsicle)
    {
        // Each kept rectangle gets its own group id counting down from -10: the first gets -10,
        // the second -11. A block whose status creation returns null keeps its old id.
        int blockID = -10;
        for (int index = 0; index < stayBlocksPerExtraPopsicle.Length; index++)
        {
            if (stayBlocksPerExtraPopsicle[index] != null)
            {
                for (int index2 = 0; index2 < stayBlocksPerExtraPopsicle[index].Count; ++index2)
                {
                    PopableElementConfig popableElementConfig = new PopableElementConfig();
                    popableElementConfig.Type = PopableElementType.Hidden;
                    PuzzleState puzzleState = PopableStatusFactory.CreatePopable(popableElementConfig, stayBlocksPerExtraPopsicle[index][index2]);
                    if (puzzleState != null)
                    {
                        stayBlocksPerExtraPopsicle[index][index2].PuzzleStatuses.Add(puzzleState);
                        stayBlocksPerExtraPopsicle[index][index2].BlockGroupID = blockID;
                    }
                }
                // Decremented only for filled slots, so the ids stay consecutive.
                --blockID;
            }
        }
    }

    public static void AddPopingPopSicle(Popsicle popsicle)
    {
        sPopingPopsicles.Add(popsicle);
    }

    public static void RemovePopingPopSicle(Popsicle popsicle)
    {
        sPopingPopsicles.Remove(popsicle);
    }

    public static bool HasPopingPopSicle()
    {
        return sPopingPopsicles.Count > 0;
    }

    public static void AddPopingIce(Ice ice)
    {
        sPopingIce.Add(ice);
    }

    public static void RemovePopingIce(Ice ice)
    {
        sPopingIce.Remove(ice);
    }

    public static bool HasPopingIce()
    {
        return sPopingIce.Count > 0;
    }
}
