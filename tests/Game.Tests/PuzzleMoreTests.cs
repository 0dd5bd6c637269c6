using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// More of the puzzle's jobs in the host-built scene: boosts set by Lua before the level, the idle hint,
// the game lost when no reshuffle can make a move (levels in Assets/Resources/PuzzleLevels: 6 a preset board
// with one move, 10 three by three cells with no colour three times, 12 blockers: a drop-collect piece, foam,
// 15 a wall row, 16 one board in two sub-levels, reds on top then blues below, 17 the same on two boards).
[Collection("Engine")]
public class PuzzleMoreTests
{
    static PuzzlePlay Start(int level, Action beforeLoad = null)
    {
        return PuzzlePlay.Start(level, 1, beforeLoad);
    }

    [Fact]
    public void BoostsSetByLuaBeforeTheLevelArePlacedWhenItStarts()
    {
        var play = Start(5, () => Garvora.Lua.LuaManager.Instance.DoString("CS.PuzzleBoostManager.sBoost = 7"));

        var types = play.Nodes().Keys.Select(n => n.Type).Where(t => t != NodeType.Normal).OrderBy(t => t).ToList();
        Assert.Equal(3, types.Count);
        Assert.Contains(types[0], new[] { NodeType.H1, NodeType.V1 });
        Assert.Equal(new[] { NodeType.Area3, NodeType.All }, types.Skip(1));
        Assert.True(PuzzleGameMain.PuzzleScene.PuzzleBoostMag.IsDoublePlane);
        Assert.Equal(0, PuzzleBoostManager.sBoost);
        Assert.True(play.WaitsForPlayer());
    }

    [Fact]
    public void AfterIdleTimeTheHintShowsTheMove()
    {
        var play = Start(6);
        Assert.Empty(play.Hinted());

        HostEngine.Run(RuntimeSingleton<SwitchConfiguration>.Instance.IndicatedTime);

        Assert.Equal(new[] { (0, 1), (1, 1), (2, 2), (3, 1) }, play.Hinted().Select(c => (c.x, c.y)).OrderBy(c => c));
    }

    [Fact]
    public void ABoardNoReshuffleCanHelpEndsTheGame()
    {
        var play = Start(10);

        Assert.Equal(GameState.GameOver, play.State);
        Assert.False(play.Won);
        Assert.Equal(10, play.MovesLeft);
    }

    [Fact]
    public void ADropCollectPieceFallsStraightAndLeavesAtTheBottomAndCounts()
    {
        var play = Start(12);
        var piece = play.Node(3, 1);
        var above = play.Node(2, 1);

        play.Swap(3, 0, 4, 0);
        play.Settle();

        Assert.Equal(NodeType.DropCollect, piece.Type);
        Assert.DoesNotContain(piece, play.Nodes().Keys);
        Assert.Same(above, play.Node(2, 0));
        Assert.Equal(0, play.TargetsLeft.Single(t => t.Type == GameTargetType.DropCollect).Count);
    }

    [Fact]
    public void FoamSpreadsAtTheEndOfATurnThatPopsNone()
    {
        var play = Start(12);

        play.Swap(2, 3, 3, 3);
        play.Settle();

        Assert.Equal(3, play.Nodes().Keys.Count(n => n.Type == NodeType.Foam));
    }

    [Fact]
    public void ASubLevelDoneMovesPlayToTheNextPartOfTheBoard()
    {
        var play = Start(16);
        Assert.Equal(7, play.Board.ActiveRect.yMin);

        play.Swap(2, 8, 2, 9);
        play.Settle();

        Assert.Equal(0, play.Board.ActiveRect.yMin);
        Assert.Equal(3, play.TargetsLeft.Single(t => t.Type == GameTargetType.Blue).Count);
        Assert.Equal(-(Vector3)play.Board.GetPosition(), GameMain.GamePuzzleScene.BoardGroupRoot.localPosition);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        Assert.True(play.Won);
    }

    [Fact]
    public void ABoardDoneMovesPlayToTheNextBoard()
    {
        var play = Start(17);

        play.Swap(2, 1, 2, 2);
        play.Settle();

        Assert.Same(PuzzleGameMain.PuzzleScene.Boards[1], play.Board);
        Assert.Equal(GameState.Running, play.State);
        Assert.Equal(-(Vector3)play.Board.GetPosition(), GameMain.GamePuzzleScene.BoardGroupRoot.localPosition);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        Assert.True(play.Won);
    }

    [Fact]
    public void PanTilesTakeTheirEdgeFromTheCellsBesideAndBelow()
    {
        var play = Start(15);
        string Edge(int x, int y) => play.Block(x, y).SceneBlock.PanBlock.Edge.sprite.name;

        Assert.Equal("PanSplice15", Edge(2, 1));
        Assert.Equal("PanSplice3", Edge(2, 4)); // above the wall row
        Assert.Equal("PanSplice5", Edge(6, 1)); // the board's right side
    }
}
