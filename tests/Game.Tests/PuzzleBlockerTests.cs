using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

// Blockers and special nodes in the host-built scene (Assets/Resources/PuzzleLevels: 12 foam in the corners,
// 13 a match of reds on grass beside a gift, a cookie, a cracker, a nut and a colour-changing ball,
// 14 reds below a two by two snowman and on a popsicle beside a cake, 15 teleports over a wall row).
[Collection("Engine")]
public class PuzzleBlockerTests
{
    static PuzzlePlay Start(int level)
    {
        return PuzzlePlay.Start(level, 1);
    }

    [Fact]
    public void BlockersBesideAMatchTakeAHitAndGrassSpreadsOverTheMatch()
    {
        var play = Start(13);
        var blockers = new[] { (2, 4), (3, 4), (4, 4), (1, 3) }.Select(c => play.Node(c.Item1, c.Item2)).ToList();

        play.Swap(4, 2, 4, 3);
        play.Settle();

        Assert.All(blockers, n => Assert.True(n.HitPoint < (n.Type == NodeType.PropBlocker ? 1 : 2), n.Type + " " + n.HitPoint));
        Assert.Contains("Grass 0 at (3,3)", play.States());
        Assert.Contains("Grass 0 at (4,3)", play.States());
        Assert.Equal(1, play.TargetsLeft.Single(t => t.Type == GameTargetType.PropBlocker).Count);
    }

    [Fact]
    public void TheColourChangingBallTakesANewColourEachTurn()
    {
        var ball = Start(13).Node(5, 3);
        for (int i = 0; i < 10; i++)
        {
            var before = ball.Value;
            ball.OnEndTurn();
            Assert.NotEqual(before, ball.Value);
        }
    }

    [Fact]
    public void FoamSpreadingToTheEdgeAddsToItsTarget()
    {
        var play = Start(12);

        play.Swap(2, 3, 3, 3);
        play.Settle();

        Assert.Equal(3, play.TargetsLeft.Single(t => t.Type == GameTargetType.Foam).Count);
    }

    [Fact]
    public void ASnowmanAPopsicleAndACakeTakeHitsFromMatches()
    {
        var play = Start(14);
        var cake = play.Node(4, 1);

        play.Swap(3, 2, 3, 3);
        play.Settle();
        play.Swap(6, 1, 6, 0);
        play.Settle();

        Assert.Equal(8, play.MovesLeft);
        Assert.True(play.TargetsLeft.Single(t => t.Type == GameTargetType.SnowMan).Count < 4);
        Assert.Equal(0, play.TargetsLeft.Single(t => t.Type == GameTargetType.FindHidden).Count);
        Assert.Equal(1, cake.HitPoint);
    }

    [Fact]
    public void NodesFallThroughTeleportsIntoTheCellsBelowAWall()
    {
        var play = Start(15);
        var node = play.Node(1, 4);

        play.Swap(2, 1, 2, 0);
        play.Settle();

        Assert.True(play.Nodes()[node].y < 3);
        Assert.True(play.IsFull());
    }
}
