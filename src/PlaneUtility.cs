/*
 * Ranks the blocks of the board's active enumerator by a score and returns the best ones as
 * targets. GetTargetBlock and GetScorePanel both start from InitScore, which gives 0 to active
 * scene blocks and INVALID_BLOCK_SCORE to the rest, then add scores read from
 * RuntimeSingleton<PlaneTargetConfiguration>. They use CalculateScore while the game is Running,
 * or the fixed values of CalculateScoreInFinalStage otherwise. Blocks registered through
 * AddTargetingBlock stay in the static sTargetingBlock set until RemoveTargetingBlock.
 * GetTargetBlock pins them at TARGETING_BLOCK_SCORE before GetTopScoreBlocks draws the highest
 * scores, while GetScorePanel always uses CalculateScore and ignores that set.
 */
using System.Collections.Generic;
using PelviRio;
using System.Linq;

/// <summary>
/// 直升機工具類
/// </summary>
public static class PlaneUtility
{
    /// <summary>
    /// 判斷直升機是否原地飛行
    /// </summary>
    public static bool IsPlaneFlying()
    {
        // True while at least one block is registered in sTargetingBlock, that is, between
        // AddTargetingBlock and the matching RemoveTargetingBlock.
        return sTargetingBlock.Count != 0;
    }

    /// <summary>
    /// 取得板面分數
    /// </summary>
    public static Dictionary<PuzzleBlockInstance, int> GetScorePanel(PuzzleBoard board, 
                                                              PuzzleBlockInstance trigger)
    {
        var itor = board.GetActiveBlockEnumerator();
        var scorePanel = new Dictionary<PuzzleBlockInstance, int>();
        var blockList = itor.GetAllBlocks();

        // InitScore must run first, because the scoring steps use += on dictionary entries, and
        // that throws for a block that has no entry yet.
        InitScore(blockList, ref scorePanel);

        CalculateScore(trigger, blockList, ref scorePanel);

        return scorePanel;
    }

    /// <summary>
    /// 取得選許目標
    /// </summary>
    public static List<PuzzleBlockInstance> GetTargetBlock(PuzzleBoard board, 
                                                    PuzzleBlockInstance trigger, int count)
    {
        var itor = board.GetActiveBlockEnumerator();
        var scorePanel = new Dictionary<PuzzleBlockInstance, int>();
        var blockList = itor.GetAllBlocks();

        InitScore(blockList, ref scorePanel);

        if (PuzzleGameMain.Instance.State == GameState.Running)
        {
            CalculateScore(trigger, blockList, ref scorePanel);
        }
        else
        {
            CalculateScoreInFinalStage(blockList, ref scorePanel);
        }

        // This overwrites rather than adds. A registered block ranks at -10 whatever its computed
        // score: below any block scoring above -10, and above blocks left at INVALID_BLOCK_SCORE.
        foreach (PuzzleBlockInstance targetingBlock in sTargetingBlock)
        {
            scorePanel[targetingBlock] = TARGETING_BLOCK_SCORE;
        }

        var targets = GetTopScoreBlocks(scorePanel, count);

        return targets;
    }

    public static void RemoveTargetingBlock(PuzzleBlockInstance block)
    {
        sTargetingBlock.Remove(block);
    }

    public static void AddTargetingBlock(PuzzleBlockInstance block)
    {
        sTargetingBlock.Add(block);
    }

    /// <summary>
    /// 取得排出裡區塊的分數
    /// </summary>
    private static int GetPopableScores(PopableElementType popableElementType, 
                            List<PlaneTargetConfiguration.Pair> pairList)
    {
        // Popable elements are described only by pairs whose nodeType is None, and the first such
        // pair with the matching type supplies the score.
        PlaneTargetConfiguration.Pair result = pairList.Find(pair => 
        {
            return pair.poppable == popableElementType && pair.nodeType == NodeType.None;
        });

        return result.Score;
    }

    private static int GetAllPopableScore(SortedSet<IPoppable>.Enumerator itor, 
                                          List<PlaneTargetConfiguration.Pair> scoreLists)
    {
        int score = 0;

        while (itor.MoveNext())
        {
            score += GetPopableScores(itor.Current.PopableType, scoreLists);
        }

        return score;
    }

    private static int GetAllBlockScore(PuzzleBlockInstance block, 
                                        List<PlaneTargetConfiguration.Pair> scoreLists)
    {
        // Sums three parts from the same score table: the block's own statuses, then, when a node
        // stays on it, that node's statuses plus its node-type score. Example: own statuses worth
        // 2, node statuses worth 3 and node type worth 5 give 10. With no staying node only the 2
        // counts.
        int score = 0;

        score += GetAllPopableScore(block.PuzzleStatuses.GetEnumerator(), 
                                    scoreLists);

        if (block.StayingNode != null)
        {
            score += GetAllPopableScore(block.StayingNode.PuzzleStatuses.GetEnumerator(),
                                        scoreLists);

            score += GetNodeTypeScore(block.StayingNode.Type, scoreLists);
        }
        
        return score;
    }

    /// <summary>
    /// 取得Node所代表的分數
    /// </summary>
    private static int GetNodeTypeScore(NodeType nodeType, 
                            List<PlaneTargetConfiguration.Pair> pairList)
    {
        // Takes the first pair whose nodeType matches, whatever its poppable field holds.
        PlaneTargetConfiguration.Pair result = pairList.Find(pair => 
        {
            return pair.nodeType == nodeType;
        });

        return result.Score;
    }

    /// <summary>
    /// 初始化各塊面的分數 (非活動塊的分數為INVALID_BLOCK_SCORE)
    /// </summary>
    private static void InitScore(List<PuzzleBlockInstance> blockList, 
                            ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        for (int i = 0; i < blockList.Count; i++)
        {
            PuzzleBlockInstance block = blockList[i];

            // Inactive blocks start at -1000000, so every addition that follows starts far below
            // the 0 given to active blocks.
            if (block.IsActiveSceneBlock())
            {
                scorePanel[blockList[i]] = 0;
            }
            else
            {
                scorePanel[blockList[i]] = INVALID_BLOCK_SCORE;
            }
        }
    }

    /// <summary>
    /// 計算最終階段的板面分數
    /// </summary>
    private static void CalculateScoreInFinalStage(List<PuzzleBlockInstance> blockList, 
                                            ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        var itor = blockList.GetEnumerator();

        while (itor.MoveNext())
        {
            PuzzleBlockInstance block = itor.Current;

            // Blocks with no staying node, or that are not active, are marked invalid again.
            // Normal nodes keep the 0 from InitScore, so the order here is non-normal nodes (100),
            // normal nodes (0), item nodes (-100), then invalid blocks.
            if (block.StayingNode == null || !block.IsActiveSceneBlock())
            {
                scorePanel[block] = INVALID_BLOCK_SCORE;
                continue;
            }

            // 捨棄道具塊
            if (block.StayingNode.IsItemNode())
            {
                // This is tested before IsNormalNode, so an item node gets -100 whatever
                // IsNormalNode would return.
                scorePanel[block] = -100;
            }
            // 非一般塊
            else if(!block.StayingNode.IsNormalNode())
            {
                scorePanel[block] = 100;
            }
        }
    }

    /// <summary>
    /// 計算板面分數
    /// </summary>
    private static void CalculateScore(PuzzleBlockInstance trigger, 
                                       List<PuzzleBlockInstance> blockList, 
                                       ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        // Each level target with a positive Count adds its own scoring pass, so several live
        // targets stack their scores on the same blocks. Targets with Count <= 0 are skipped.
        var targetList = PuzzleGameMain.PuzzleScene.GetTargets();

        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].Count <= 0)
            {
                continue;
            }

            LevelData.LevelTarget target = targetList[i];
            NodeType nodeType = TargetToNodeTypeConfiguration.TargetToNodeType(target.Type);
            NodeValue nodeValue = TargetToNodeTypeConfiguration.TargetToNodeValue(target.Type);

            switch (target.Type)
            {
                case GameTargetType.ClearGrass:
                {
                    // When the trigger block itself carries grass, blocks without grass receive
                    // NoGrassScores. Otherwise blocks that carry grass receive GrassScores.
                    if (trigger.PuzzleStatuses.Contains(Grass.GrassInstance))
                    {
                        AddNoTargetPopableScore(RuntimeSingleton<PlaneTargetConfiguration>.Instance.NoGrassScores,
                                                blockList, PopableElementType.Grass, ref scorePanel);
                    }
                    else
                    {
                        AddHasTargetPopableScore(blockList, 
                                RuntimeSingleton<PlaneTargetConfiguration>.Instance.GrassScores,
                                PopableElementType.Grass, ref scorePanel);
                    }
                    break;
                }
                case GameTargetType.ClearIce:
                case GameTargetType.FindHidden:
                {
                    // Both tables apply here: NoIceScores goes to blocks without ice and IceScores
                    // to blocks with ice, so every block receives one of the two.
                    AddNoTargetPopableScore(RuntimeSingleton<PlaneTargetConfiguration>.Instance.NoIceScores,
                                            blockList, PopableElementType.Ice, ref scorePanel);
                    AddHasTargetPopableScore(blockList, 
                                RuntimeSingleton<PlaneTargetConfiguration>.Instance.IceScores,
                                             PopableElementType.Ice, ref scorePanel);
                    break;
                }
                case GameTargetType.DropCollect:
                {
                    // Blocks along the drop paths of drop items that can fully fall receive
                    // DropScores. Drop items that can drop, but not with all their statuses,
                    // receive the flat CannotDropScore.
                    AddDropScore(nodeValue, RuntimeSingleton<PlaneTargetConfiguration>.Instance.DropScores,
                                 blockList, ref scorePanel);
                    AddCanNotDropScore(nodeValue, RuntimeSingleton<PlaneTargetConfiguration>.Instance.CannotDropScore,
                                       blockList, ref scorePanel);
                    break;
                }
                default:
                {
                    AddTargetScore(nodeType, nodeValue, 
                                   RuntimeSingleton<PlaneTargetConfiguration>.Instance.TargetScores, blockList, ref scorePanel);
                    break;
                }
            }
        }

        // BaseScores are added to every block in the list, inactive ones included, after all
        // target passes have run.
        for (int i = 0; i < blockList.Count; i++)
        {
            scorePanel[blockList[i]] += GetAllBlockScore(blockList[i], RuntimeSingleton<PlaneTargetConfiguration>.Instance.BaseScores);
        }
    }

    /// <summary>
    /// 取出前面count名的板塊
    /// </summary>
    private static List<PuzzleBlockInstance> GetTopScoreBlocks(
                                Dictionary<PuzzleBlockInstance, int> scorePanel, int count)
    {
        // Groups blocks into buckets keyed by score. Each round takes the highest remaining score
        // and removes one of its blocks, at the index from GarvoraRandom.Range(0, Count). A bucket
        // is dropped once empty so that Max moves on to the next score. Example: with A=5, B=5,
        // C=3 and count 2, both score-5 blocks are returned before C is considered, and count 3
        // then adds C. A count <= 0 yields an empty list.
        var scoreList = new Dictionary<int, List<PuzzleBlockInstance>>();

        foreach (var panel in scorePanel)
        {
            if (!scoreList.ContainsKey(panel.Value))
            {
                scoreList.Add(panel.Value, new List<PuzzleBlockInstance>());
            }

            scoreList[panel.Value].Add(panel.Key);
        }

        var topScoreBlocks = new List<PuzzleBlockInstance>();

        while(count-- > 0)
        {
            int maxScore = scoreList.Keys.Max();
            var maxList = scoreList[maxScore];
            int randomValue = GarvoraRandom.Range(0, maxList.Count);

            topScoreBlocks.Add(maxList[randomValue]);

            maxList.RemoveAt(randomValue);

            if (maxList.Count == 0)
            {
                scoreList.Remove(maxScore);
            }
        }


        return topScoreBlocks;
    }

    private static void AddTargetScore(NodeType type, NodeValue value, 
                                       List<PlaneTargetConfiguration.Pair> scoreList, 
                                       List<PuzzleBlockInstance> blockList, 
                                       ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        // Every matching block gets the same amount, taken from the first TargetScores pair whose
        // nodeType equals the target's type.
        var validBlocks = BlockListHelper.GetActiveBlocks(blockList, type, value);

        for (int i = 0; i < validBlocks.Count; i++)
        {
            PuzzleBlockInstance snItemTarget = validBlocks[i];

            scorePanel[snItemTarget] += GetNodeTypeScore(type, scoreList);
        }
    }

    /// <summary>
    /// target中如果不含這玩意，則增分
    /// </summary>
    private static void AddNoTargetPopableScore(
                                    List<PlaneTargetConfiguration.Pair> scoreList, 
                                    List<PuzzleBlockInstance> blockList, 
                                    PopableElementType type, 
                                    ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        // A block counts as lacking the element when none of its own statuses has that
        // PopableType. Statuses on its staying node are not checked here, yet GetAllBlockScore
        // still scores them.
        var size = blockList.Count;

        for(int i = 0; i < size; i++)
        {
            PuzzleBlockInstance block = blockList[i];

            var result = block.PuzzleStatuses.Find(item =>
            {
                return item.PopableType == type;
            });

            if (result == null)
            {
                scorePanel[block] += GetAllBlockScore(block, scoreList);
            }
        }
    }

    /// <summary>
    /// 有包含
    /// </summary>
    private static void AddHasTargetPopableScore(List<PuzzleBlockInstance> blockList, 
                                       List<PlaneTargetConfiguration.Pair> scoreList, 
                                       PopableElementType type, 
                                       ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        // This mirrors AddNoTargetPopableScore: only blocks with at least one own status of the
        // given type receive the whole-block score from the given table.
        var size = blockList.Count;

        for(int i = 0; i < size; i++)
        {
            PuzzleBlockInstance block = blockList[i];
            var result = block.PuzzleStatuses.Find(item =>
            {
                return item.PopableType == type;
            });

            if (result != null)
            {
                scorePanel[block] += GetAllBlockScore(block, scoreList);
            }
        }
    }

    /// <summary>
    /// 計算Dorp目標時的板面分數
    /// </summary>
    private static void AddDropScore(
                        NodeValue dropValue,
                        List<PlaneTargetConfiguration.Pair> scoreList, 
                        List<PuzzleBlockInstance> blockList, 
                        ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        var validBlocks = BlockListHelper.GetActiveBlocks(blockList, 
                                                       NodeType.DropCollect, dropValue);

        // The HashSet merges the paths, so a block lying on the paths of several drop items is
        // scored only once. Example: paths {X, Y} and {Y, Z} score X, Y and Z once each.
        HashSet<PuzzleBlockInstance> finalDropPath = new HashSet<PuzzleBlockInstance>();
        for (int i = 0; i < validBlocks.Count; i++)
        {
            // Only drop items whose statuses can all drop contribute a path. The others are left
            // to AddCanNotDropScore.
            if (validBlocks[i].CanAllStatuesDrop())
            {
                var path = GetDropPath(validBlocks[i], blockList);

                foreach (var block in path)
                {
                    finalDropPath.Add(block);
                }
            }
        }

        foreach(PuzzleBlockInstance block in finalDropPath)
        {
            scorePanel[block] += GetAllBlockScore(block, scoreList);
        }
    }

    /// <summary>
    /// 計算不可掉棋子
    /// </summary>
    private static void AddCanNotDropScore(NodeValue dropValue, int dropScore, 
                                           List<PuzzleBlockInstance> blockList, 
                                           ref Dictionary<PuzzleBlockInstance, int> scorePanel)
    {
        var validBlocks = BlockListHelper.GetActiveBlocks(blockList,
                                                       NodeType.DropCollect, dropValue);

        for (int i = 0; i < validBlocks.Count; i++)
        {
            // This complements AddDropScore. The drop item can drop, but not with all its
            // statuses, so it gets the flat dropScore on its own block instead of scoring a path.
            if (!validBlocks[i].CanAllStatuesDrop() && validBlocks[i].CanDrop())
            {
                scorePanel[validBlocks[i]] += dropScore;
            }
        }
    }

    private static List<PuzzleBlockInstance> GetDropPath(PuzzleBlockInstance block, 
                                                          List<PuzzleBlockInstance> blockList)
    {
        // Walks the drop route one step at a time from the given block. At each step, the next
        // block is the first DropOutPriority entry whose neighbour meets three conditions: it is
        // in blockList, it accepts a drop from the current block, and it is not a locked node.
        // Only blocks reached by a step whose node can be popped by EliminateType.Item are
        // returned, in walk order. The start block itself is never added, and the walk ends when
        // no neighbour qualifies.
        List<PuzzleBlockInstance> hangPos = new List<PuzzleBlockInstance>();
        bool isHanged = false;

        do
        {
            PuzzleBlockInstance dropResult = null;

            for (int i = 0; i < block.DropOutPriority.Count; i++)
            {
                DroppingPriority priority = block.DropOutPriority[i];

                // After any move whose priority is at or below zero, the search stops at the first
                // Low entry. Later steps can then use only the entries listed before it.
                if (isHanged && priority.Priority == DropPriorityType.Low)
                {
                    break;
                }

                var neighbor = block.GetDropLogicNeighbour(priority.Dir);

                // 方向不存在該區塊或區塊為null
                if (neighbor == null || !blockList.Contains(neighbor))
                {
                    continue;
                }

                // 區塊不可掉入
                if (!neighbor.CanDropFrom(block, priority.Priority))
                {
                    continue;
                }

                // 區塊不可掉出
                if (neighbor.StayingNode != null && 
                    !neighbor.StayingNode.CanPop(EliminateType.Item) &&
                    !neighbor.CanAllStatuesDrop())
                {
                    continue;
                }

                dropResult = neighbor;
                // This parses as isHanged | (Priority <= 0), because <= binds tighter than |. Once
                // set, the flag stays true for the rest of the walk.
                isHanged = isHanged | priority.Priority <= 0;
                break;
            }

            if (dropResult != null && dropResult.StayingNode != null && 
                dropResult.StayingNode.CanPop(EliminateType.Item))
            {
                hangPos.Add(dropResult);
            }

            block = dropResult;

        } while (block != null);

        return hangPos;
    }

    private const int INVALID_BLOCK_SCORE = -1000000;
    private const int TARGETING_BLOCK_SCORE = -10;

    /// <summary>
    /// Static, so every call shares it. Within this class only AddTargetingBlock and
    /// RemoveTargetingBlock change it, and GetTargetBlock and IsPlaneFlying read it.
    /// </summary>
    private static HashSet<PuzzleBlockInstance> sTargetingBlock = new HashSet<PuzzleBlockInstance>();
}
