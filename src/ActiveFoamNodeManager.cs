/*
 * Tracks the foam blocks on a puzzle board and grows foam into one neighbouring block at a time.
 * Init collects the active foam blocks and resets their nodes without animation. A null list
 * afterwards means the board has no foam, which makes UpdateInfo return false. UpdateInfo
 * refreshes the list and reports whether its size stayed the same, ChooseExpandPos picks a
 * neighbour to take over, and ExpandFoam converts that block and appends it. The list must
 * therefore be non-null before ExpandFoam runs.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class ActiveFoamNodeManager
{
    private List<PuzzleBlockInstance> _currentFoamBlocks;
    /// <summary>
    /// Key that turns a block into a one-hit foam node; it is built once in the static constructor
    /// and reused by every ExpandFoam call.
    /// </summary>
    static readonly NodeKey FOAM_KEY;

    static ActiveFoamNodeManager()
    {
        FOAM_KEY = new NodeKey();
        FOAM_KEY.Prop.Type = NodeType.Foam;
        FOAM_KEY.Prop.Value = NodeValue.None;
        FOAM_KEY.Prop.HitPoint = 1;
        FOAM_KEY.Force = true;
    }

    public void Init(PuzzleBoardAllBlockEnumerator itor)
    {
        _currentFoamBlocks = BlockListHelper.GetActiveBlocks(itor.GetAllBlocks(), NodeType.Foam, NodeValue.None);

        if (_currentFoamBlocks.Count != 0)
        {
            for (int i = 0; i < _currentFoamBlocks.Count; ++i)
            {
                ((PuzzleNodeFoam) _currentFoamBlocks[i].StayingNode).InitWithoutAnim();
            }
        }
        else
        {
            // 没有被激活的巧克力，则巧克力面板不存在
            _currentFoamBlocks = null;
        }
    }

    public bool UpdateInfo(PuzzleBoardAllBlockEnumerator itor)
    {
        if (_currentFoamBlocks == null)
            return false;
        var tmp = BlockListHelper.GetBlocks(itor.GetAllBlocks(),
            BlockListHelper.FilterActiveSceneBlock,
            BlockListHelper.FilterIdleNodeBlock,
            BlockListHelper.FilterCanMatchBlock,
            BlockListHelper.GetSpecificTypeNodeTypeBlock(NodeType.Foam, NodeValue.None, false));
        // Only the counts are compared: 5 stored blocks and 5 found gives true, and a different
        // set of foam blocks of the same size still reads as unchanged.
        bool isAdd = _currentFoamBlocks.Count != tmp.Count;
        _currentFoamBlocks = tmp;
        return !isAdd;
    }

    public PuzzleBlockInstance ChooseExpandPos(PuzzleBoardAllBlockEnumerator itor)
    {
        // First choice: idle, bare, active blocks that pass the Normal-type filter and border
        // current foam; one is picked uniformly at random.
        List<PuzzleBlockInstance> positionsForChoose = BlockListHelper.GetBlocks(itor.GetAllBlocks(),
            BlockListHelper.FilterActiveSceneBlock,
            BlockListHelper.FilterIdleNodeBlock,
            BlockListHelper.FilterBareBlock,
            BlockListHelper.GetSpecificTypeNodeTypeBlock(NodeType.Normal, NodeValue.None, true),
            BlockListHelper.GetNeighbourBlockFilter(_currentFoamBlocks));

        if (positionsForChoose.Count > 0)
        {
            return ChooseExpandPosForNormalBlock(positionsForChoose);
        }

        // 若无常规块，取道具块
        positionsForChoose = BlockListHelper.GetBlocks(
            BlockListHelper.GetActiveItemBlocks(itor.GetAllBlocks(), NodeType.None),
            BlockListHelper.FilterBareBlock,
            BlockListHelper.GetNeighbourBlockFilter(_currentFoamBlocks)
        );
        // Item blocks bordering foam are used only when no normal candidate exists; null means
        // foam has nowhere to grow.
        if (positionsForChoose.Count > 0)
            return ChooseExpandPosForItemBlock(positionsForChoose);
        return null;
    }

    PuzzleBlockInstance ChooseExpandPosForNormalBlock(List<PuzzleBlockInstance> positionsForChoose)
    {
        int index = GarvoraRandom.Range(0, positionsForChoose.Count);
        return positionsForChoose[index];
    }

    PuzzleBlockInstance ChooseExpandPosForItemBlock(List<PuzzleBlockInstance> positionsForChoose)
    {
        // Earlier entries win: if any candidate is a Cross item, only Cross items are drawn from.
        // When none of the four types is present, the whole candidate list is used.
        var itemPriority = new NodeType[] { NodeType.Cross, NodeType.HV1, NodeType.Area3, NodeType.All };

        List<PuzzleBlockInstance> chooseList = null;
        for (int i = 0; i < itemPriority.Length; i++)
        {
            chooseList = BlockListHelper.GetActiveItemBlocks(positionsForChoose, itemPriority[i]);
            if (chooseList.Count > 0)
                break;
        }
        if (chooseList.Count == 0)
            chooseList = positionsForChoose;

        int index = GarvoraRandom.Range(0, chooseList.Count);
        return chooseList[index];
    }

    /// <summary>
    /// 将新位置添加到巧克力链表上
    /// </summary>
    /// <param name="block"></param>
    public void ExpandFoam(PuzzleBlockInstance block)
    {
        _currentFoamBlocks.Add(block);
        // A block that still holds a node fades that node out before the foam key replaces it.
        if (block.StayingNode != null)
        {
            GamePuzzleNode sceneNode = block.StayingNode.SceneNode;
            sceneNode.SetDeadAnim(sceneNode.DoFadeOut);
        }

        PuzzleNodeFoam node = block.ExecuteKey(FOAM_KEY, true) as PuzzleNodeFoam;

        // 确定大巧克力新发生方向
        List<PuzzleBlockInstance> blocks = block.GetNeighbourSameTypeBlocks(checkBlock => checkBlock.StayingNode != null && checkBlock.StayingNode.Type == NodeType.Foam);

        // Growth direction points from the first neighbouring foam block to the new one; with no
        // foam neighbour it stays Up.
        PuzzleScene.PuzzleDir expandDir = PuzzleScene.PuzzleDir.Up;
        if (blocks.Count > 0) expandDir = PuzzleDirUtility.GetDir(blocks[0].Coord, block.Coord);

        // 执行增长动画
        node.PlayInitAnim(expandDir);
        // Each expansion adds one foam to the level's target count.
        PuzzleGameMain.PuzzleScene.NotifyTargetAdded(GameTargetType.Foam, 1);
    }
}
