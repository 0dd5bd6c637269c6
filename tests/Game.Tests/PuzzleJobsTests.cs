/*
 * Plays special pieces and board jobs on hand-made levels: a rocket from a four-match, a colour
 * ball, an item combo, ice and chains, the hammer power, reshuffling a board with no move, buying
 * moves after a loss, and the last bonus. Line gathers the nodes of a row or column, and Watch
 * collects every node type seen on any frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvora.Construct;
using Host;
using PelviRio;
using Xunit;

// The puzzle's jobs played in the host-built scene (levels in Assets/Resources/PuzzleLevels: 6 a swap
// makes four reds in a row, 7 items side by side, 8 ice and chains, 9 a board with no move, 2 won and
// 3 lost with one swap).
[Collection("Engine")]
public class PuzzleJobsTests
{
    static PuzzlePlay Start(int level) => PuzzleRulesTests.Start(level);

    static List<PuzzleNodeInstance> Line(PuzzlePlay play, int x, int y, bool row)
    {
        // Reads cells 0 to 6 of the row or column and drops empty cells, which come back as null.
        return Enumerable.Range(0, 7).Select(i => row ? play.Node(i, y) : play.Node(x, i)).Where(n => n != null).ToList();
    }

    static HashSet<NodeType> Watch(PuzzlePlay play)
    {
        var seen = new HashSet<NodeType>();
        // Types that exist only mid-play, such as the combo checked later, are caught here even
        // though they are gone once play settles.
        play.OnFrame = () => { foreach (var n in play.Nodes().Keys) seen.Add(n.Type); };
        return seen;
    }

    [Fact]
    public void AMatchOfFourMakesARocketThatClearsItsLine()
    {
        var play = Start(6);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        var rocket = play.Node(2, 1);
        Assert.Contains(rocket.Type, new[] { NodeType.H1, NodeType.V1 });
        var line = Line(play, 2, 1, rocket.Type == NodeType.H1);

        play.Tap(2, 1);
        play.Tap(2, 1);
        play.Settle();

        Assert.Empty(line.Intersect(play.Nodes().Keys));
        // The hammer test still sees 10 moves after using its power, so 8 here means that the swap
        // and the rocket taps cost one move each.
        Assert.Equal(8, play.MovesLeft);
    }

    [Fact]
    public void AColourBallSwappedWithAColourClearsThatColour()
    {
        var play = Start(7);
        var reds = play.Nodes().Keys.Where(n => n.Value == NodeValue.Red).ToList();
        var ball = play.Node(3, 3);

        play.Swap(3, 3, 4, 3);
        play.Settle();

        // Confirms the level holds six reds, so the empty intersection means all of them and the
        // ball were cleared.
        Assert.Equal(6, reds.Count);
        Assert.Empty(reds.Append(ball).Intersect(play.Nodes().Keys));
    }

    [Fact]
    public void TwoItemsSwappedMakeTheirCombo()
    {
        var play = Start(7);
        var cross = Line(play, 1, 5, true).Concat(Line(play, 1, 5, false)).ToList();
        var seen = Watch(play);

        play.Swap(0, 5, 1, 5);
        play.Settle();

        Assert.Contains(NodeType.Merged_HV3, seen);
        Assert.Empty(cross.Intersect(play.Nodes().Keys));
    }

    [Fact]
    public void IceAndChainsTakeAHitFromAMatchAndIceCountsAsATarget()
    {
        var play = Start(8);
        play.Swap(2, 1, 2, 2);
        play.Settle();

        // States lists the remaining blockers with their hit points in this order; one ice target
        // remains and play goes on.
        Assert.Equal(new[] { "Ice 1 at (6,6)", "Chain 1 at (4,2)", "Chain 1 at (3,1)" }, play.States());
        Assert.Equal(1, play.TargetsLeft.Single(t => t.Type == GameTargetType.ClearIce).Count);
        Assert.Equal(GameState.Running, play.State);
    }

    [Fact]
    public void TheHammerPopsTheCellItIsUsedOnAndIsPaidFor()
    {
        var play = Start(6);
        UserInfoManager.Instance.AddHammer(1);
        int hammers = UserInfoManager.Instance.HammerCount;
        var node = play.Node(4, 4);

        RuntimeSingleton<LevelInspectorManager>.Instance.OnPowerClick((int)PuzzlePowerType.NormalHammer);
        play.Settle();
        play.Tap(4, 4);
        play.Settle();

        // The hammer takes one from the stock and leaves the moves at 10, and the board then waits
        // for the player again.
        Assert.DoesNotContain(node, play.Nodes().Keys);
        Assert.Equal(hammers - 1, UserInfoManager.Instance.HammerCount);
        Assert.Equal(10, play.MovesLeft);
        Assert.True(play.WaitsForPlayer());
    }

    [Fact]
    public void ABoardWithNoMoveIsReshuffledIntoOneWithAMove()
    {
        var play = Start(9);
        // Row r, column x holds "GBY"[(x + 6 - r) % 3], so row 0 reads GBYGBYG and each row below
        // shifts by one; the shuffled board must differ from this while keeping the same colours.
        var preset = Enumerable.Range(0, 7).Select(r => string.Concat(Enumerable.Range(0, 7).Select(x => "GBY"[(x + 6 - r) % 3]))).ToArray();

        Assert.NotEqual(preset, play.Rows());
        Assert.Equal(string.Concat(preset).OrderBy(c => c), string.Concat(play.Rows()).OrderBy(c => c));
        Assert.True(play.HasMove());
    }

    [Fact]
    public void BuyingMovesAfterALossLetsPlayGoOn()
    {
        var play = Start(3);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        Assert.Equal(GameState.GameOver, play.State);

        // The MoreMoves panel (Lua) calls this when the player buys moves.
        Garvora.Lua.LuaManager.Instance.DoString("CS.MoreMovePanelHelper.AddMoveAndPlayOn(5, 0)");
        play.Settle();

        Assert.Equal(GameState.Running, play.State);
        Assert.Equal(5, play.MovesLeft);
        Assert.True(play.WaitsForPlayer());
    }

    [Fact]
    public void TheLastBonusTurnsLeftMovesIntoPopsAndCoins()
    {
        var play = Start(2);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        // The winning swap leaves 4 moves, which the last bonus turns into pops.
        Assert.Equal(4, play.MovesLeft);
        var result = Singleton<ConstructManager>.Instance.PuzzleResult;
        int coins = result.RewardCoin;
        var seen = Watch(play);

        GameMain.Instance.StartLastBonus();
        play.Settle();

        Assert.Equal(GameState.GameOver, play.State);
        Assert.Equal(0, play.MovesLeft);
        Assert.True(seen.Contains(NodeType.H1) || seen.Contains(NodeType.V1));
        // Coins must rise by at least 10 + 4 × 10 = 50, that is 10 for each of the 4 moves left
        // plus 10 more.
        Assert.True(result.RewardCoin >= coins + 10 + 4 * 10);
    }
}
