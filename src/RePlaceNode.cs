/*
 * Reshuffles the movable nodes on a board so that no match is already formed but at least one
 * set-up exists. GetLegalReplace lifts every shuffleable node into queues keyed by value and
 * empties their blocks. PlaceLegalMatch then seeds one three-in-a-line set-up, and PlaceNode fills
 * the remaining lifted blocks by depth-first search with backtracking. A failed fill undoes the
 * seed and retries, up to MAX_PLACE_TIME times. If no seed can be placed, every node goes back to
 * its original block and false is returned.
 */
using UnityEngine;

using System.Collections.Generic;
using PelviRio;


public static class RePlaceNode
{
    /// <summary>
    /// Limit on visits to any single block in PlaceNode; past it, the search unwinds and fails.
    /// </summary>
    private const int DFS_MAX_TIME = 50;
    private const int MAX_PLACE_TIME = 10;

	public static bool GetLegalReplace(PuzzleBoard board)
	{
        FastRectInt rect = board.ActiveRect;
		// Indexed by absolute coordinates, so it is sized by xMax and yMax. True marks a block
		// whose node was lifted and must be refilled.
		bool[,] hadNodes = new bool[rect.xMax,rect.yMax];
        List<PuzzleBlockInstance> blocks = new List<PuzzleBlockInstance>();
		List<PuzzleNodeInstance> shuffleNodes = new List<PuzzleNodeInstance>();
		var nodeTypeDic = FindAllNodeForReShuffle(ref blocks, ref shuffleNodes, board, rect);

		// blocks and shuffleNodes stay index-aligned for the restore at the end.
		for(int i=0;i<blocks.Count;++i)
        {
            var block = blocks[i];
            hadNodes[block.Coord.x, block.Coord.y] = true;
            block.Leave();
        }
		var patterns = MatchPatternManager.Instance.GetShapeListIn(NodeType.None);
		int tryTime = 0;
        while (tryTime++ < MAX_PLACE_TIME)
        {
            var legalMatch = PlaceLegalMatch(patterns, nodeTypeDic, hadNodes, board);
            if (legalMatch == null || legalMatch.Count <= 0)
            {
                break;
            }

            // tryTime is 1 on the first pass, so isWeak is true only on the tenth pass. That pass
            // fills without the no-match test and always counts as done.
            bool isWeak = tryTime >= MAX_PLACE_TIME;
            var result = PlaceNode(nodeTypeDic,isWeak , hadNodes, board);
            if(result || isWeak)
            {
                return true;
            }
            else
            {
                // Returns the seed's nodes to their queues and empties those blocks.
                ResetState(legalMatch, nodeTypeDic);
            }
        }
        // Reached when no seed could be placed; puts each lifted node back on its own block.
        for(int i=0;i<blocks.Count;++i)
        {
            blocks[i].Stay(shuffleNodes[i]);
        }
        return false;
    }

	/// <summary>
	/// Scans the active rect row by row and queues each shuffleable node by value. It also appends
	/// the node's block and the node to the two lists at the same index.
	/// </summary>
	private static Dictionary<NodeValue, Queue<PuzzleNodeInstance>> FindAllNodeForReShuffle(ref List<PuzzleBlockInstance> ownerBlockList, ref List<PuzzleNodeInstance> reShuffleNodes, PuzzleBoard board, FastRectInt rect)
	{
		var result = new Dictionary<NodeValue, Queue<PuzzleNodeInstance>>();
		for (int y = rect.yMin; y < rect.yMax; y++)
		{
			for (int x = rect.xMin; x < rect.xMax; x++)
			{
                var block = board.GetBlock(x,y);
				PuzzleNodeInstance node = block.StayingNode;
				if (node != null && node.CanBeShuffled())
				{
                    var nodeValue = node.Value;
					if (!result.ContainsKey(nodeValue))
					{
						result.Add(nodeValue, new Queue<PuzzleNodeInstance>());
					}
					result[nodeValue].Enqueue(node);
                    ownerBlockList.Add(block);
                    reShuffleNodes.Add(node);
				}
			}
		}
		return result;
	}
    /// <summary>
    /// Picks a queue at random, weighted by count, skipping queues already tried or empty; returns
    /// -1 when none is left. For counts [3, 0, 2] with index 0 tried, the total weight is 2. A draw
    /// of 1 passes indices 0 and 1 unchanged and drops to -1 at index 2. With zero total weight
    /// nothing is subtracted, so a draw of 0 yields -1.
    /// </summary>
    private static int GetRandIndex(List<Queue<PuzzleNodeInstance>> queueList, List<int> hadTryList)
    {
        int totalWeight = 0;
        int result = -1;
        int i;
        for (i = 0; i < queueList.Count; ++i)
        {
            if (hadTryList.IndexOf(i) == -1)
            {
                if (queueList[i].Count != 0)
                {
                    totalWeight += queueList[i].Count;
                }
            }
        }

        int randomWeight = GarvoraRandom.Range(0, totalWeight);
        for (i = 0; i < queueList.Count; ++i)
        {
            if (hadTryList.IndexOf(i) == -1)
            {
                if (queueList[i].Count != 0)
                {
                    randomWeight -= queueList[i].Count;
                }
            }            
            if (randomWeight < 0)
            {
                result = i;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Every block in the list must hold a node; each node goes back to its value's queue and its
    /// block is emptied.
    /// </summary>
    private static void ResetState(List<PuzzleBlockInstance> hadTryList, Dictionary<NodeValue, Queue<PuzzleNodeInstance>> nodeTypeDic)
    {
        for (int i = 0; i < hadTryList.Count; ++i)
        {
            var node = hadTryList[i].StayingNode;
            nodeTypeDic[node.Value].Enqueue(node);
            hadTryList[i].Leave();
        }
    }

    /// <summary>
    /// Pushes the next active block with its tried values cleared, so a block reached again after
    /// backtracking starts fresh. False means every block has been handled.
    /// </summary>
    private static bool PushNextToStack(Stack<PuzzleBlockInstance> checkStack, PuzzleBoardActiveBlockEnumerator itor, Dictionary<PuzzleBlockInstance, List<int>> hadTryValueList)
    {
        if (!itor.MoveNext())
        {
            return false;
        }
        var current = itor.Current;
        checkStack.Push(current);
        if (!hadTryValueList.ContainsKey(current))
        {
            hadTryValueList.Add(current, new List<int>());
        }
        hadTryValueList[current].Clear();
        return true;
    }
    /// <summary>
    /// The block's current node came from the queue of its last tried index, so it is returned
    /// there. True tells the caller to seek the enumerator back to this block.
    /// </summary>
    private static bool RevertStayingNodeIfNeed(Dictionary<PuzzleBlockInstance, List<int>> hadTryValueList, List<Queue<PuzzleNodeInstance>> queueList, PuzzleBlockInstance block)
    {
        if (hadTryValueList[block].Count != 0)
        {
            int preTryValue = hadTryValueList[block].Count - 1;
            queueList[hadTryValueList[block][preTryValue]].Enqueue(block.StayingNode);
            block.Leave();
            return true;
        }
        return false;;
    }

    /// <summary>
    /// Depth-first fill over active blocks in enumerator order. A block found again at the top had
    /// a successor fail, so its node is taken back and another value is tried. When no value
    /// remains, the block is popped and the block beneath retries. Returns true once the enumerator
    /// runs out, and false if the stack empties or the visit limit is hit.
    /// </summary>
    private static bool PlaceNode(Dictionary<NodeValue, Queue<PuzzleNodeInstance>> nodeTypeDic, bool withOutLegal, bool[,] hasNodes, PuzzleBoard board)
    {
        var itor = board.GetActiveBlockEnumerator();
        Stack<PuzzleBlockInstance> checkStack = new Stack<PuzzleBlockInstance>();
        Dictionary<PuzzleBlockInstance, List<int>> hadTryValueList = new Dictionary<PuzzleBlockInstance, List<int>>();
        List<Queue<PuzzleNodeInstance>> queueList = new List<Queue<PuzzleNodeInstance>>(nodeTypeDic.Count);
        Dictionary<PuzzleBlockInstance, int> checkTimeDic = new Dictionary<PuzzleBlockInstance, int>();

        foreach (var pair in nodeTypeDic)
        {
            queueList.Add(pair.Value);
        }
        if (!PushNextToStack(checkStack, itor, hadTryValueList))
        {
            return true;
        }
        while (checkStack.Count > 0)
        {
            var block = checkStack.Peek();
            if (!checkTimeDic.ContainsKey(block))
            {
                checkTimeDic.Add(block, 0);
            }
            checkTimeDic[block]++;
            // Every block still on the stack gives its node back before the search fails.
            if (checkTimeDic[block] > DFS_MAX_TIME)
            {
                while (checkStack.Count > 0)
                {
                    RevertStayingNodeIfNeed(hadTryValueList, queueList, checkStack.Pop());
                }
                break;
            }
            if (RevertStayingNodeIfNeed(hadTryValueList, queueList, block))
            {
                // Rewinds the enumerator so the blocks after this one are enumerated again.
                itor.SeekTo(block);
            }
            // A node that was not lifted stays in place. If it now completes a group (MakeGroup is
            // not null), nothing is pushed, so the block beneath backtracks.
            if (block.StayingNode != null)
            {
                checkStack.Pop();
                NodeType popNodeType;
                if (withOutLegal || PuzzlePopGroupChanger.Instance.MakeGroup(block, out popNodeType,true) == null)
                {
                    if (!PushNextToStack(checkStack, itor, hadTryValueList))
                    {
                        return true;
                    }                    
                }
            }
            else if (!hasNodes[block.Coord.x, block.Coord.y])
            {
                checkStack.Pop();
                if (!PushNextToStack(checkStack, itor, hadTryValueList))
                {
                    return true;
                }
            }
            else
            {
                // The node is only peeked at. Its index is recorded for a later revert, and the
                // node leaves its queue once the next block has been pushed.
                while (true)
                {
                    int index = GetRandIndex(queueList, hadTryValueList[block]);
                    if (index == -1)
                    {
                        checkStack.Pop();
                        break;
                    }
                    block.Stay(queueList[index].Peek());

                    hadTryValueList[block].Add(index);
                    NodeType popNodeType;
                    if (withOutLegal || PuzzlePopGroupChanger.Instance.MakeGroup(block, out popNodeType, true) == null)
                    {
                        if (!PushNextToStack(checkStack, itor, hadTryValueList))
                        {
                            return true;
                        }
                        queueList[index].Dequeue();
                        break;
                    }
                    else
                    {
                        block.Leave();
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Ties keep the value enumerated first; NodeValue.None is returned when every queue is empty.
    /// </summary>
    private static NodeValue GetMaxNodeValue(Dictionary<NodeValue, Queue<PuzzleNodeInstance>> nodeTypeDic)
    {
        var result = NodeValue.None;
        int maxNodeCount = 0;
        foreach (var pair in nodeTypeDic)
        {
            if (pair.Value.Count > maxNodeCount)
            {
                maxNodeCount = pair.Value.Count;
                result = pair.Key;
            }
        }
        return result;
    }
    private static List<PuzzleBlockInstance> PlaceLegalMatch(List<MatchPattern> patternList, Dictionary<NodeValue, Queue<PuzzleNodeInstance>> nodeTypeDic, bool[,] hasNodes,PuzzleBoard board)
    {
        var mostNodeType = GetMaxNodeValue(nodeTypeDic);
        System.Func<List<PuzzleBlockInstance>, bool> checkLegal = (List<PuzzleBlockInstance> blockList) =>
        {
            // Starts as the most common value, but the last block in the list that already holds a
            // node sets the value instead.
            var nodeValue = mostNodeType;
            NodeType popNodeType = NodeType.None;
            if (blockList.Count <= 0)
            {
                return false;
            }

            for (int i = 0; i < blockList.Count; ++i)
            {
                if (blockList[i].StayingNode != null)
                {
                    nodeValue = blockList[i].StayingNode.Value;
                }
            }
            bool result = true;
            for (int i = 0; i < blockList.Count && result != false; ++i)
            {
                if (blockList[i].StayingNode != null)
                {
                    if (blockList[i].StayingNode.Value != nodeValue)
                    {
                        result = false;
                    }
                }
                else
                {
                    // An empty block is filled only if its node was lifted and its value's queue
                    // is not empty, and the placed node must not form a group.
                    if (hasNodes[blockList[i].Coord.x, blockList[i].Coord.y])
                    {
                        if (nodeTypeDic.ContainsKey(nodeValue) && nodeTypeDic[nodeValue].Count > 0)
                        {
                            var node = nodeTypeDic[nodeValue].Dequeue();
                            blockList[i].Stay(node);
                            result &= PuzzlePopGroupChanger.Instance.MakeGroup(blockList[i], out popNodeType, false) == null;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            // On rejection, each node on a lifted block in the list is taken off and requeued.
            if (!result)
            {
                for (int i = 0; i < blockList.Count; ++i)
                {
                    if (hasNodes[blockList[i].Coord.x, blockList[i].Coord.y] && blockList[i].StayingNode != null)
                    {
                        var node = blockList[i].StayingNode;
                        blockList[i].Leave(node);
                        nodeTypeDic[node.Value].Enqueue(node);
                    }
                }
            }
            return result;
        };
        var result = PlaceNodes.GetPotentialPlace(patternList, checkLegal,board);
		return result;
    }
}
