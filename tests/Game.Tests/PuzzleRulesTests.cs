/*
 * Checks the puzzle rules through the game's own classes on host-built boards. Start loads a level
 * with seed 1, and SceneBlocks walks its playable cells. Put and HasReadyMatch let a test lay out
 * colours and ask the pop-group changer whether anything would pop without a swap. The tests cover
 * the initial fill, the matcher, the no-move replace and drop-set weights on a board. The target
 * handlers and AnimList are built bare, with no level behind them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using PelviRio;
using Xunit;

// The rules the puzzle's jobs rest on, through the game's own classes on boards the host builds
// (Assets/Resources/PuzzleLevels: 5 is a random fill from three colours, 6 and 9 a preset board of
// diagonal Green/Blue/Yellow stripes that has no move).
[Collection("Engine")]
public class PuzzleRulesTests
{
    internal static PuzzlePlay Start(int level)
    {
        // Loads the level with seed 1, so every run gets the same board.
        var play = PuzzlePlay.Start(level, 1);
        // Fails the test at once unless the level ends up waiting for a swap, so each test starts
        // from a board that accepts one.
        Assert.True(play.WaitsForPlayer());
        return play;
    }

    /// <summary>
    /// Lazy, so each enumeration reads the board anew. Cells come row by row, y outer and x inner,
    /// and any cell whose IsSceneBlock is false is skipped.
    /// </summary>
    internal static IEnumerable<PuzzleBlockInstance> SceneBlocks(PuzzleBoard board)
    {
        for (int y = 0; y < board.Height; y++)
            for (int x = 0; x < board.Width; x++)
                if (board.GetBlock(x, y).IsSceneBlock()) yield return board.GetBlock(x, y);
    }

    static void Put(PuzzlePlay play, int x, int y, NodeValue value)
    {
        // Replaces whatever node the cell holds with a Normal node of the given colour, so a test
        // can set a pattern cell by cell.
        play.Block(x, y).ExecuteKey(new NodeKey(NodeType.Normal, value), true);
    }

    static bool HasReadyMatch(PuzzleBoard board)
    {
        // True as soon as any scene block gives a non-null group; the group type it reports is not
        // needed here.
        return SceneBlocks(board).Any(b => PuzzlePopGroupChanger.Instance.MakeGroup(b, out _) != null);
    }

    [Fact]
    public void TheInitialFillLeavesNoReadyMatchAndAMove()
    {
        var play = Start(5);
        var board = play.Board;
        // Ten seeds, each emptying the same board and filling it again, so the checks hold for
        // more than one random layout.
        for (uint seed = 1; seed <= 10; seed++)
        {
            foreach (var block in SceneBlocks(board))
            {
                // Takes the node out of its cell before it dies, so GenerateNodes below finds
                // every scene block empty.
                var node = block.StayingNode;
                block.Leave(node);
                node.Die();
            }
            // Both random sources get the same seed, so each pass of the loop is a repeatable
            // fill.
            GarvoraRandom.InitState(seed, 0);
            NodeFactory.InitState(seed, 0);

            Assert.True(InitNodes.GenerateNodes(board));
            Assert.All(SceneBlocks(board), b => Assert.NotNull(b.StayingNode));
            Assert.False(HasReadyMatch(board));
            // A non-null switch means at least one swap on the new board makes a match.
            Assert.NotNull(PotentialPopGroup.GetPotentialSwitch(board));
        }
    }

    [Fact]
    public void TheMatcherFindsLinesOfThreeAndFourAndCorners()
    {
        var play = Start(6);
        // Level 6's stripes have no match of their own, so these purples are the only ones. There
        // is a row of three at y 6 and a row of four at y 4. An L shares its corner (6, 0) between
        // three across the bottom and three up the side, five cells in all.
        foreach (var (x, y) in new[] { (0, 6), (1, 6), (2, 6), (0, 4), (1, 4), (2, 4), (3, 4), (4, 0), (5, 0), (6, 0), (6, 1), (6, 2) })
            Put(play, x, y, NodeValue.Purple);

        // Each group is asked for from a different cell: the middle of the three, an end of the
        // four, and a cell of the L's upright.
        var three = PuzzlePopGroupChanger.Instance.MakeGroup(play.Block(1, 6), out var threeType);
        var four = PuzzlePopGroupChanger.Instance.MakeGroup(play.Block(0, 4), out var fourType);
        var corner = PuzzlePopGroupChanger.Instance.MakeGroup(play.Block(6, 1), out var cornerType);

        // A plain three makes no special piece (None), a four makes HV1, and the L makes Area3
        // with all five cells.
        Assert.Equal(NodeType.None, threeType);
        Assert.Equal(3, three.Count);
        Assert.Equal(NodeType.HV1, fourType);
        Assert.Equal(4, four.Count);
        Assert.Equal(NodeType.Area3, cornerType);
        Assert.Equal(new[] { (4, 0), (5, 0), (6, 0), (6, 1), (6, 2) }, corner.Select(b => (b.Coord.x, b.Coord.y)).OrderBy(c => c));
        // (3, 6) sits beside the three but is not purple, so no group starts there.
        Assert.Null(PuzzlePopGroupChanger.Instance.MakeGroup(play.Block(3, 6), out _));
    }

    [Fact]
    public void AReplaceTurnsABoardWithNoMoveIntoOneWithAMove()
    {
        var play = Start(9);
        var board = play.Board;
        var colours = new[] { NodeValue.Green, NodeValue.Blue, NodeValue.Yellow };
        // The colour is (x + y) % 3: (0,0) Green, (1,0) Blue, (2,0) Yellow, (0,1) Blue. These are
        // diagonal stripes, and the next line checks that they leave no move.
        foreach (var b in SceneBlocks(board)) Put(play, b.Coord.x, b.Coord.y, colours[(b.Coord.x + b.Coord.y) % 3]);
        // Keeps the node objects themselves, to check after the replace that only their cells
        // changed.
        var nodes = SceneBlocks(board).Select(b => b.StayingNode).ToHashSet();
        Assert.Null(PotentialPopGroup.GetPotentialSwitch(board));

        Assert.True(RePlaceNode.GetLegalReplace(board));

        Assert.NotNull(PotentialPopGroup.GetPotentialSwitch(board));
        Assert.False(HasReadyMatch(board));
        // The same set of nodes before and after, so the replace moved nodes without making or
        // destroying any.
        Assert.True(nodes.SetEquals(SceneBlocks(board).Select(b => b.StayingNode)));
    }

    [Fact]
    public void TheGeneratorsGiveTheWeightsOfTheirDropSet()
    {
        Start(5);
        // Local helper: one drop entry of a Normal node of colour v with weight w.
        LevelData.DropSetTypeData Node(NodeValue v, float w) => new LevelData.DropSetTypeData
            { Type = LevelData.DropSetSubType.Node, ProbilityData = new LevelData.DropProp(new NodeInitProp(NodeType.Normal, v), w) };
        var sequence = new LevelData.DropSetConfig { Id = 1, DropType = LevelData.DropSetBaseType.Sequence };
        sequence.SetDropList(new[] { Node(NodeValue.Green, 5), Node(NodeValue.Yellow, 5) });
        var root = new LevelData.DropSetConfig { Id = 0, DropType = LevelData.DropSetBaseType.Probability };
        root.SetDropList(new[] { Node(NodeValue.Red, 30), Node(NodeValue.Blue, 10),
            new LevelData.DropSetTypeData { Type = LevelData.DropSetSubType.DropSetConfig, GroupID = 1 } });
        var dropSet = new LevelData.DropSet { DefaultDropSet = root };
        // The nested set is registered under Id 1, so the root's entry with GroupID 1 can reach
        // it.
        dropSet.Drops.Add(sequence);

        var generator = GeneratorCreater.Create(root, null, dropSet);
        GarvoraRandom.InitState(7, 0);
        var drawn = Enumerable.Range(0, 5000).Select(_ => generator.GenerateNodeKey().Prop.Value).ToList();

        // 50 is Red 30 plus Blue 10 plus 10 for the nested set, the sum of its Green 5 and Yellow
        // 5. The expected shares are 30/50 = 0.6 and 10/50 = 0.2 for Blue and for the set, each
        // checked to within 0.03.
        Assert.Equal(50f, generator.Probability);
        Assert.InRange(drawn.Count(v => v == NodeValue.Red) / 5000f, 0.57f, 0.63f);
        Assert.InRange(drawn.Count(v => v == NodeValue.Blue) / 5000f, 0.17f, 0.23f);
        var fromSequence = drawn.Where(v => v == NodeValue.Green || v == NodeValue.Yellow).ToList();
        Assert.InRange(fromSequence.Count / 5000f, 0.17f, 0.23f);
        // No two draws in a row from the set are the same, so it hands out Green and Yellow in
        // turn instead of drawing them by weight.
        Assert.All(Enumerable.Range(1, fromSequence.Count - 1), i => Assert.NotEqual(fromSequence[i - 1], fromSequence[i]));
    }

    [Fact]
    public void APieceDroppedOutCountsOnceForTheSceneAndOnceForItsSubLevel()
    {
        var scene = new PuzzleTargetHandler();
        var subLevel = new PuzzleTargetHandler();
        scene.Init(new List<LevelData.LevelTarget> { new LevelData.LevelTarget { Type = GameTargetType.DropCollect, Count = 5 } }, null);
        subLevel.Init(new List<LevelData.LevelTarget> { new LevelData.LevelTarget { Type = GameTargetType.DropCollect, Count = 3 } }, null);
        // The sub-level handler hangs under the scene's, so one count given to the scene reaches
        // both.
        scene.AddSubTargetHandler(subLevel);
        object piece = new object();

        // The same object is the key for the pending entry and for the push, so the push matches
        // it.
        scene.AddPendingTargetCount(GameTargetType.DropCollect, piece);
        scene.PushPendingTargetCount(GameTargetType.DropCollect, piece);

        // 6 fits one count taken from each handler: 4 left of 5 and 2 left of 3.
        Assert.Equal(6, scene.GetTargetCounter(GameTargetType.DropCollect));
    }

    // The merge twist waits on an AnimList; an action may end before StartAction returns.
    [Fact]
    public void AnAnimationListFinishesOnlyAfterItsLastAction()
    {
        var list = new AnimList();
        int finished = 0;
        list.SetAllFinishCallBack(() => finished++);
        Action pending = null;

        // This action ends inside its own StartAction before any other has started.
        list.StartAction(list.FinishOneAction);
        list.StartAction(() => pending = list.FinishOneAction);
        // The all-finish callback has already run once, for the first action ending while no other
        // was started.
        Assert.Equal(1, finished);
        pending();

        // Ending the stored second action brings the count back to zero and runs the callback a
        // second time.
        Assert.Equal(2, finished);
    }
}
