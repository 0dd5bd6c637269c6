/*
 * Builds a starting board of nodes. Level-specified nodes are placed first and survive every
 * retry. The generator then tries to guarantee a possible match, either through an existing
 * potential switch or by filling one candidate pattern place with a single value. After that it
 * fills the remaining scene blocks with a depth-first search that backtracks whenever a node would
 * form a group at once. Pattern lists are tried from GetShapeListIn(itemType) downward through
 * GetShapeListBelow, and each list gets up to sItemPlaceMaxTime attempts. If every list fails, the
 * board is made legal with the NodeType.None list and filled without group checks, and false is
 * returned.
 */
using UnityEngine;
using System.Collections.Generic;
using PelviRio;
using System;

//算法说明: DFS
//生成的节点如果会触发消除，回溯
public static class InitNodes
{
    /// <summary>
    /// Cap on loop iterations, not on placed nodes, for one GeneraterNodes run; reaching it counts
    /// as failure.
    /// </summary>
    private const int sDfsMaxTime = 2500;
    private const int sItemPlaceMaxTime = 5;

    public static bool GenerateNodes(PuzzleBoard board,NodeType itemType=NodeType.None)
    {
        PlaceSpecifiedNodes(board);

        var patternList = Singleton<MatchPatternManager>.Instance.GetShapeListIn(itemType);

        while (patternList != null)
        {
            for (var i = 0; i < sItemPlaceMaxTime; i++)
            {
                // A board that already holds a switchable item block may proceed even when no
                // pattern could be made legal.
                if (MakeTheBoardLegal(board, patternList) || HasPopableItemOnBoard(board))
                {
                    if (GeneraterNodes(false, board))
                    {
                        return true;
                    }

                    // Only non-specified nodes are removed, so the nodes placed by
                    // PlaceSpecifiedNodes stay for the next attempt.
                    CancelAllNodes(board);
                }
                else
                {
                    break;
                }
            }

            CancelAllNodes(board);

            // Moves to the patterns ranked below the last pattern's item type; the list must not
            // be empty, because its last element is indexed.
            patternList = Singleton<MatchPatternManager>.Instance.GetShapeListBelow(patternList[patternList.Count - 1].ItemType);
        }

        MakeTheBoardLegal(board, Singleton<MatchPatternManager>.Instance.GetShapeListIn(NodeType.None));

        GeneraterNodes(true, board);

        return false;
    }

    private static void CancelAllNodes(PuzzleBoard board)
    {
        var enumerator = board.GetAllBlockEnumerator();

        while (enumerator.MoveNext())
        {
            var block = enumerator.Current;

            if (!block.IsInitSpecified())
            {
                CancelNode(block);
            }
        }
    }

    /// <summary>
    /// Copies the Prop of the first InitProp entry whose value matches; the value is expected to
    /// appear in board.InitProp.List.
    /// </summary>
    private static NodeKey GetKeyWithNodeValue(PuzzleBoard board, NodeValue nodeValue)
    {
        var key = new NodeKey();

        var initSet = board.InitProp;

        var prop = initSet.List.Find(s => { return s.Prop.Value == nodeValue; });

        key.Prop.Copy(prop.Prop);

        return key;
    }

    private static void AddValue(NodeValue nodeValue, Dictionary<NodeValue, int> nodeTypeDic, int count)
    {
        if (nodeTypeDic.ContainsKey(nodeValue))
        {
            nodeTypeDic[nodeValue] = nodeTypeDic[nodeValue] + count;
        }
        else
        {
            nodeTypeDic.Add(nodeValue, count);
        }
    }

    /// <summary>
    /// Counts how many blocks in a candidate place each normal value could cover. An occupied block
    /// with a normal node adds 1 to its own value. Each empty block adds 1 to every normal init
    /// prop with positive ForceWeight. Example: three blocks, one holding red and two empty, with
    /// red and blue allowed, give red 3 and blue 2, so only red covers all three. An occupied
    /// non-normal node adds to nothing.
    /// </summary>
    private static Dictionary<NodeValue, int> GetNodeType(PuzzleBoard board,
                                                          List<PuzzleBlockInstance> blockList,
                                                          Dictionary<NodeValue, int> nodeTypeDic)
    {
        nodeTypeDic.Clear();

        int blockCountByForce = 0;

        for (int i = 0; i < blockList.Count; i++)
        {
            if (blockList[i].StayingNode != null)
            {
                if (blockList[i].StayingNode.IsNormalNode())
                {
                    AddValue(blockList[i].StayingNode.Value, nodeTypeDic, 1);
                }
            }
            else
            {
                if (blockList[i].IsInitSpecified())
                {
                    // An empty block that is init-specified ends the count early, before the
                    // empty-block pass, so no value can reach the place's length.
                    return nodeTypeDic;
                }

                ++blockCountByForce;
            }
        }

        var initSet = board.InitProp;

        if (initSet != null)
        {
            for (int i = 0; i < initSet.List.Count; i++)
            {
                if (initSet.List[i].ForceWeight > 0
                    && initSet.List[i].Prop.Type == NodeType.Normal)
                {
                    AddValue(initSet.List[i].Prop.Value, nodeTypeDic, blockCountByForce);
                }
            }
        }

        return nodeTypeDic;
    }

    /// <summary>
    /// Groups blocks by PresetGroupID so that every block in a preset group can be given the same
    /// value.
    /// </summary>
    private static Dictionary<int, List<PuzzleBlockInstance>> GetGroupDictionary(PuzzleBoard board)
    {
        var dictionary = new Dictionary<int, List<PuzzleBlockInstance>>();
        var enumerator = board.GetAllBlockEnumerator();
        enumerator.Clear();

        while (enumerator.MoveNext())
        {
            PuzzleBlockInstance block = enumerator.Current;

            if (block.IsPresetGroup())
            {
                if (!dictionary.ContainsKey(block.PresetGroupID))
                {
                    dictionary.Add(block.PresetGroupID, new List<PuzzleBlockInstance>());
                }

                dictionary[block.PresetGroupID].Add(block);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Copies the block's value onto every other block in its preset group and fails as soon as one
    /// copy forms a group. Copies already placed stay on the board; callers remove them through
    /// CancelSameGroupNode. A block outside any group always passes.
    /// </summary>
    private static bool PlaceSameGroupNode(PuzzleBoard board,
                                           Dictionary<int, List<PuzzleBlockInstance>> groupDic,
                                           PuzzleBlockInstance block)
    {
        if (block.IsPresetGroup())
        {
            NodeType nodeType;

            var list = groupDic[block.PresetGroupID];

            for (int i = 0; i < list.Count; i++)
            {
                if((object)list[i] != block)
                {
                    var node = list[i].GenerateSpecificNode(GetKeyWithNodeValue(board,block.StayingNode.Value));

                    list[i].Stay(node);

                    if (Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(list[i], out nodeType) != null)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    private static void CancelNode(PuzzleBlockInstance block)
    {
        if (block.StayingNode != null)
        {
            var node = block.StayingNode;
            block.Leave(node);
            node.Die();
        }
    }

    /// <summary>
    /// For a grouped block, the whole group is cleared, since PlaceSameGroupNode filled it as a
    /// unit.
    /// </summary>
    private static void CancelSameGroupNode(Dictionary<int, List<PuzzleBlockInstance>> groupDic, PuzzleBlockInstance block)
    {
        if (block.IsPresetGroup())
        {
            var list = groupDic[block.PresetGroupID];

            for (int i = 0; i < list.Count; i++)
            {
                CancelNode(list[i]);
            }
        }
        else
        {
            CancelNode(block);
        }
    }

    private static void PlaceSpecifiedNodes(PuzzleBoard board)
    {
        List<NodeInitProp> initList = new List<NodeInitProp>();

        var sameGroupValueDic = new Dictionary<int, NodeValue>();

        for (int i = 0; i < (board.Width * board.Height); i++)
        {
            var block = board.GetBlock(i);

            if (!block.InvalidBlock && block.IsInitSpecified())
            {
                // An empty list is passed each time, so nothing limits which startup node a
                // specified block produces.
                var node = block.GenerateStartUpNode(initList);

                if(node != null)
                {
                    block.Stay(node);
                }
            }
        }
    }

    private static bool MakeTheBoardLegal(PuzzleBoard board, List<MatchPattern> matchPattern)
    {
        var needMatchType = matchPattern[matchPattern.Count - 1].ItemType;

        // If the board already has a potential switch whose item type ranks at least as high as
        // the pattern's last item type, nothing is placed.
        var potentialSwitch = PotentialPopGroup.GetPotentialSwitch(board);

        if(potentialSwitch != null && Singleton<MatchPatternManager>.Instance.IsNoLessPriority(potentialSwitch.ItemType, needMatchType))
        {
            return true;
        }
        else
        {
            var groupDic = GetGroupDictionary(board);
            var nodeTypeDic = new Dictionary<NodeValue, int>();

            // The callback tries each candidate place. On success it leaves its nodes on the
            // board, so a true result means the pattern stays filled for GeneraterNodes.
            var blockList = PlaceNodes.GetPotentialPlace(matchPattern,
                (list) => IsPotentialPlaceLegal(board, list, nodeTypeDic, groupDic),
                board);

            return blockList != null;
        }
    }

    private static bool HasPopableItemOnBoard(PuzzleBoard board)
    {
        var blocks = BlockListHelper.GetBlocks(board.GetAllBlockEnumerator().GetAllBlocks(),
                                               BlockListHelper.FilterItemBlock);

        foreach (var block in blocks)
        {
            if (block.CanAllStatuesSwitch())
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsPotentialPlaceLegal(PuzzleBoard board,
                                              List<PuzzleBlockInstance> blockList,
                                              Dictionary<NodeValue, int> nodeTypeDic,
                                              Dictionary<int, List<PuzzleBlockInstance>> groupDic)
    {
        nodeTypeDic = GetNodeType(board, blockList, nodeTypeDic);

        var legalList = GetLegalMatchValues(nodeTypeDic, blockList.Count);

        return PlaceLegalMatch(board, blockList, legalList, groupDic);
    }

    /// <summary>
    /// Keeps the values whose count reaches the place length. Because an occupied block adds only
    /// to its own value, a value passes only if it agrees with every occupied block in the place.
    /// </summary>
    private static List<NodeValue> GetLegalMatchValues(Dictionary<NodeValue, int> nodeTypeDic, int lenth)
    {
        var retNodeValueList = new List<NodeValue>();

        foreach (var item in nodeTypeDic)
        {
            if (item.Value >= lenth)
            {
                retNodeValueList.Add(item.Key);
            }
        }

        return retNodeValueList;
    }

    private static bool PlaceLegalMatch(PuzzleBoard board,
                                        List<PuzzleBlockInstance> blockList,
                                        List<NodeValue> valueList,
                                        Dictionary<int, List<PuzzleBlockInstance>> groupDic)
    {
        // Starts at a random index and tries each value once in cyclic order: with three values
        // and index 2, the order is 2, 0, 1. An empty list returns false.
        var index = GarvoraRandom.Range(0, valueList.Count);

        for (int i = 0; i < valueList.Count; i++)
        {
            if (PlaceLegalMatch(board, blockList, valueList[(i + index) % valueList.Count], groupDic))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Fills the empty blocks of the place with destValue one by one, copying each into its preset
    /// group.
    /// </summary>
    private static bool PlaceLegalMatch(PuzzleBoard board,
                                        List<PuzzleBlockInstance> blockList,
                                        NodeValue nodeValue,
                                        Dictionary<int, List<PuzzleBlockInstance>> groupDic)
    {
        var destKey = GetKeyWithNodeValue(board, nodeValue);

        NodeType nodeType;

        var legal = true;

        for (int elementIndex = 0; elementIndex < blockList.Count; elementIndex++)
        {
            if (blockList[elementIndex].StayingNode == null)
            {
                var node = blockList[elementIndex].GenerateSpecificNode(destKey);

                blockList[elementIndex].Stay(node);
                legal = PlaceSameGroupNode(board, groupDic, blockList[elementIndex]);
            }

            // Rejected if a group copy failed, or if a block holding destValue already forms a
            // group. On rejection, every non-specified block up to and including the current one
            // is cleared, together with its group.
            if (!legal || (blockList[elementIndex].StayingNode.Value == destKey.Prop.Value
                && Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(blockList[elementIndex], out nodeType) != null))
            {
                for (int i = 0; i <= elementIndex; i++)
                {
                    if (!blockList[i].IsInitSpecified())
                    {
                        CancelSameGroupNode(groupDic, blockList[i]);
                    }
                }

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Pushing a position clears its tried-prop list and committed node, so a position reached anew
    /// starts with every alternative. An index equal to boardSize is pushed as the end marker.
    /// </summary>
    private static void Push(int t, List<NodeInitProp>[] stateArray, Stack<int> stack, PuzzleNodeInstance[] nodes, int boardSize)
    {
        stack.Push(t);

        if (t < boardSize)
        {
            stateArray[t].Clear();
            nodes[t] = null;
        }
    }

    /// <summary>
    /// Removes the node the search committed at t, with its group, when the search returns to t to
    /// try another alternative. Nodes the search did not commit are left alone.
    /// </summary>
    private static void UnbindAndLeave(PuzzleNodeInstance[] nodes, int t, PuzzleBoard board)
    {
        if (nodes[t] != null)
        {
            CancelSameGroupNode(GetGroupDictionary(board), board.GetBlock(t));
            nodes[t] = null;
        }
    }

    //非重复集合排列组合， 深度优先遍历算法
    private static bool GeneraterNodes(bool withoutLegal, PuzzleBoard board)
    {
        // The stack holds the positions that still have alternatives. Skipped and pre-filled
        // positions are popped before t+1 is pushed, while a committed empty position stays
        // underneath, so popping without a push backtracks to the last committed block.
        // withoutLegal accepts every node but keeps the iteration cap.
        int SIZE = board.Width * board.Height;

        var stack = new Stack<int>();

        List<NodeInitProp>[] StateArray = new List<NodeInitProp>[SIZE];

        PuzzleNodeInstance[] nodes = new PuzzleNodeInstance[SIZE];

        var groupDic = GetGroupDictionary(board);

        for (var i = 0; i < SIZE; i++)
        {
            StateArray[i] = new List<NodeInitProp>();
        }

        stack.Push(0);

        bool isSucceed = false;

        int opTimes = 0;

        PuzzleBlockInstance block = null;

        while (stack.Count != 0)
        {
            int t = stack.Peek();
            if (t >= SIZE || ++(opTimes) > sDfsMaxTime)
            {
                // Success only when the end marker is reached; hitting sDfsMaxTime breaks out with
                // false and leaves whatever nodes are placed.
                isSucceed = t >= SIZE;
                break;
            }

            UnbindAndLeave(nodes, t, board);

            block = board.GetBlock(t);

            if (block != null && block.IsSceneBlock())
            {
                if (block.StayingNode != null)
                {
                    stack.Pop();

                    NodeType nodeType;
                    // A pre-filled block that already forms a group is popped with nothing pushed,
                    // which sends the search back to the previous committed block.
                    if (withoutLegal || Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(board.GetBlock(t), out nodeType) == null)
                    {
                        Push(t + 1, StateArray, stack, nodes, SIZE);
                    }
                }
                else
                {
                    bool commited = false;

                    while (!commited)
                    {
                        // Each tried prop is recorded in StateArray[t] and passed back here on the
                        // next attempt; a null result ends the attempts at t.
                        PuzzleNodeInstance node = block.GenerateStartUpNode(StateArray[t]);

                        if (node == null)
                        {
                            stack.Pop();

                            // If nothing at all could be generated at t, the block is treated as
                            // not fillable and the search moves on. Otherwise every alternative
                            // was tried and failed, so the search backtracks.
                            if (StateArray[t].Count == 0)
                            {
                                Push(t + 1, StateArray, stack, nodes, SIZE);
                            }

                            commited = true;
                        }
                        else
                        {
                            block.Stay(node);

                            StateArray[t].Add(new NodeInitProp(node.Type, node.Value));

                            bool sameGroupLegal = PlaceSameGroupNode(board, groupDic, block);

                            NodeType nodeType;

                            if (withoutLegal || (Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(board.GetBlock(t), out nodeType) == null && sameGroupLegal != false))
                            {
                                nodes[t] = node;

                                Push(t + 1, StateArray, stack, nodes, SIZE);

                                commited = true;

                                break;
                            }
                            else
                            {
                                // A rejected node and its group copies are removed before the next
                                // prop is tried.
                                CancelSameGroupNode(groupDic, block);
                            }
                        }
                    }
                }
            }
            else
            {
                stack.Pop();

                Push(t + 1, StateArray, stack, nodes, SIZE);
            }
        }

        return isSucceed;
    }
}
