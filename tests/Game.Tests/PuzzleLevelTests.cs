using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// Levels played in the puzzle scene that the host builds (Assets/Resources/PuzzleLevels): 1 is random,
// 2 and 3 share a preset board where swapping (2,1) with (2,2) lines up three reds in row 1.
[Collection("Engine")]
public class PuzzleLevelTests
{
    // The game seeds its random generators from the clock; a fixed seed makes the refills repeatable.
    const uint Seed = 1;

    static PuzzlePlay Start(int level)
    {
        var play = PuzzlePlay.Start(level, Seed);
        Assert.True(play.WaitsForPlayer());
        return play;
    }

    [Fact]
    public void ALevelStartsWithAFullBoardThatHasAMove()
    {
        var play = Start(1);
        Assert.Equal(GameState.Running, play.State);
        Assert.True(play.IsFull());
        Assert.True(play.HasMove());
        Assert.Equal(20, play.MovesLeft);
    }

    [Fact]
    public void ALineOfThreePopsTheNodesAboveFallAndAMoveIsSpent()
    {
        var play = Start(3);
        var reds = new[] { play.Node(0, 1), play.Node(1, 1), play.Node(2, 2) };
        var above = play.Node(2, 3);
        var before = play.Nodes();

        play.Swap(2, 1, 2, 2);
        play.Settle();

        var after = play.Nodes();
        Assert.All(reds, n => Assert.False(after.ContainsKey(n)));
        Assert.True(after[above].y < before[above].y);
        // it lands at the speed it fell at, which sizes its landing bounce
        Assert.True(above.SceneNode.DroppingVelocity > RuntimeSingleton<DroppingConfiguration>.Instance.NodeStartVel);
        Assert.Contains(after.Keys, n => !before.ContainsKey(n));
        Assert.True(play.IsFull());
        Assert.Equal(0, play.MovesLeft);
    }

    [Fact]
    public void ASwapWithoutAMatchGoesBackAndSpendsNothing()
    {
        var play = Start(2);
        var rows = play.Rows();

        play.Swap(3, 1, 3, 2);
        play.Settle();

        Assert.Equal(rows, play.Rows());
        Assert.Equal(5, play.MovesLeft);
        Assert.True(play.WaitsForPlayer());
    }

    [Fact]
    public void CollectingTheTargetsWinsTheLevel()
    {
        var play = Start(2);

        play.Swap(2, 1, 2, 2);
        play.Settle();
        Assert.Equal(GameState.Ending, play.State);
        Assert.Equal(0, play.TargetsLeft.Sum(t => t.Count));

        // The LevelComplete panel is Lua (absent); its button goes on to the last bonus as the panel would.
        GameMain.Instance.StartLastBonus();
        play.Settle();
        Assert.Equal(GameState.GameOver, play.State);
        Assert.True(play.Won);
    }

    [Fact]
    public void RunningOutOfMovesLosesTheLevel()
    {
        var play = Start(3);

        play.Swap(2, 1, 2, 2);
        play.Settle();

        Assert.Equal(GameState.GameOver, play.State);
        Assert.False(play.Won);
        Assert.True(play.TargetsLeft.Sum(t => t.Count) > 0);
    }
}
