/*
 * Checks the tutorial engine against a small recording Lua side. LuaSide stands in for the Lua
 * condition and action classes. Actions log their creation to the Lua table made, and their starts
 * and events to seen. Begin drops any TutorialManager, clears finished tutorials and loads LuaSide
 * before a new manager is made, and End undoes that state. The tests cover config-string parsing,
 * saving a finished tutorial, puzzle events reaching the running action, and limited blocks
 * refusing swaps.
 */
using System;
using Garvora.Construct;
using Garvora.Lua;
using Host;
using PelviRio;
using UnityEngine;
using XLua;
using Xunit;

// The tutorial engine over config/tutorial (main tutorial 1 on entering level 2, sub tutorial 2 while the
// board is idle). Its conditions and actions are Lua classes in the hidden scripts; the tests put a small
// recording stand-in for them into the LuaEnv.
[Collection("Engine")]
public class TutorialTests
{
    /// <summary>
    /// Conditions not named GameEvent always pass. A GameEvent condition passes only when the
    /// event's type is the enum named by its first argument. Each action adds "tutorialID:name" to
    /// made, and its starts and events go to seen; OnGameEvent returns false for every event.
    /// </summary>
    const string LuaSide = @"
        made, seen = {}, {}
        TutorialCondition = { CreateInstance = function(name, param)
            return { CheckCondition = function(self, e)
                return name ~= 'GameEvent' or e.TutorialEventType == CS.TutorialEventEnum[param[0]] end } end }
        TutorialAction = { CreateInstance = function(name, tutorialID, actionID, param)
            made[#made + 1] = tutorialID .. ':' .. name
            return { StartAction = function(self) seen[#seen + 1] = 'start ' .. name end,
                     OnGameEvent = function(self, e) seen[#seen + 1] = name .. ' ' .. e.TutorialEventType:ToString() return false end } end }";

    /// <summary>
    /// Subclasses the singleton only to reach its protected _instance; it is never instantiated.
    /// </summary>
    sealed class TutorialPeek : SimpleSingleton<TutorialManager>
    {
        /// <summary>
        /// Destroys the current manager if there is one, so the next Instance is new.
        /// </summary>
        public static void Drop() => _instance?.Destroy();
    }

    static LuaEnv Begin(bool fresh = true)
    {
        // Tests that have already started a puzzle pass false, so the engine and their level stay
        // as they are.
        if (fresh) HostEngine.Reset();
        TutorialPeek.Drop();
        UserInfoManager.Instance.Info.FinishedTutorial = null;
        // Loaded before Touch, so the manager is made with the recording classes already in place.
        LuaManager.EnvInstance.DoString(LuaSide);
        TutorialManager.Instance.Touch();
        return LuaManager.EnvInstance;
    }

    static void End()
    {
        TutorialPeek.Drop();
        UserInfoManager.Instance.Info.ClearFinishedTutorial();
        UserInfoManager.Instance.Info.FinishedTutorial = null;
        // Also clears any limited blocks, which the limited-blocks test relies on in its finally.
        TutorialBlackBoard.ClearLimitedBlocks();
    }

    static void Raise(TutorialEventEnum type) =>
        CitrusEventManager.instance.Raise(new GameTutorialEvent { TutorialEventType = type });

    /// <summary>
    /// Reads a global Lua array such as made or seen back as a C# string array.
    /// </summary>
    static string[] Lua(LuaEnv env, string list) => env.Global.Get<string[]>(list);

    [Fact]
    public void AConfigStringSplitsIntoItsNameAndTopLevelArguments()
    {
        // Splits at top-level commas only; brackets inside an argument keep theirs, and the space
        // after each comma is dropped.
        var parsed = TutorialConfigString.Parse("SwapHint(Block(2, 1), Limit(a, b(c,d)), e)");
        Assert.Equal("SwapHint", parsed.className);
        Assert.Equal(new[] { "Block(2, 1)", "Limit(a, b(c,d))", "e" }, parsed.param);

        var unclosed = TutorialConfigString.Parse("Wait(a, b(c)");
        // With its last bracket unclosed, the arguments are still split, and b(c keeps its open
        // bracket.
        Assert.Equal(new[] { "a", "b(c" }, unclosed.param);
        var bare = TutorialConfigString.Parse("Wait");
        // With no brackets at all, both the name and the single argument come back empty.
        Assert.Equal("", bare.className);
        Assert.Equal(new[] { "" }, bare.param);
    }

    [Fact]
    public void AFinishedTutorialIsSavedAndSkippedOnTheNextStart()
    {
        var env = Begin();
        try
        {
            Raise(TutorialEventEnum.EnterPuzzleGame);
            Assert.True(TutorialManager.IsTutorialRunning());
            // Actions 0 and 1 of tutorial 1 report done, and that finishes it.
            TutorialAction.BroadCastActionDone(1, 0, 0f);
            TutorialAction.BroadCastActionDone(1, 1, 0f);
            Assert.False(TutorialManager.IsTutorialRunning());

            var saved = new UserInfo();
            // A new UserInfo read from the saved data shows tutorial 1 recorded as finished.
            saved.InitFromUserData();
            Assert.Equal(new[] { 1 }, saved.FinishedTutorial);

            UserInfoManager.Instance.Info = saved;
            env.DoString("made = {}");
            // Clears made first, so this list shows only what the second start creates.
            TutorialManager.Reset();
            Raise(TutorialEventEnum.EnterPuzzleGame);
            Assert.False(TutorialManager.IsTutorialRunning());
            // Only tutorial 2's actions are made; tutorial 1 is skipped, and nothing is left
            // running.
            Assert.Equal(new[] { "2:ShowTip", "2:HideTip" }, Lua(env, "made"));
        }
        finally { End(); }
    }

    [Fact]
    public void ThePuzzlesEventsReachTheRunningItemAndASubTutorialRunsAlongside()
    {
        var play = PuzzlePlay.Start(2, 1);
        var env = Begin(false);
        try
        {
            // as the level's start and its idle board raised them before the tutorial was touched
            Raise(TutorialEventEnum.EnterPuzzleGame);
            // Raised through the generic form with the shared idle event instance.
            CitrusEventManager.instance.Raise<GameTutorialEvent>(GameTutorialIdleEvent.Instance);
            play.Swap(2, 1, 2, 2);
            play.Settle();

            var seen = Lua(env, "seen");
            // The first three entries keep this order; the later ones are only checked to be
            // present.
            Assert.Equal(new[] { "start SwapHint", "SwapHint PuzzleIdle", "start ShowTip" }, seen[..3]);
            Assert.Contains("SwapHint PopHappend", seen);
            Assert.Contains("start HideTip", seen);
            Assert.True(TutorialManager.Instance.IsTutorialFinished(2));
            // Tutorial 2 is recorded as finished while another tutorial is still running.
            Assert.True(TutorialManager.IsTutorialRunning());
        }
        finally { End(); }
    }

    [Fact]
    public void LimitedBlocksRefuseASwapOutsideThemUntilCleared()
    {
        var play = PuzzlePlay.Start(2, 1);
        try
        {
            var rows = play.Rows();
            // Limits swaps to the cells given here. The swap at (2,1)–(2,2) falls outside them, so
            // it is refused.
            LuaManager.EnvInstance.DoString("CS.TutorialAction.SetLimitedBlocks({0, 1}, 2)");
            play.Swap(2, 1, 2, 2);
            play.Settle();
            Assert.Equal(rows, play.Rows());
            // The board is unchanged and no move is spent: still 5.
            Assert.Equal(5, play.MovesLeft);

            LuaManager.EnvInstance.DoString("CS.TutorialAction.ClearLimitedBlocks()");
            play.Swap(2, 1, 2, 2);
            play.Settle();
            // After the clear, the same swap is played and costs one move: 4.
            Assert.Equal(4, play.MovesLeft);
        }
        finally { End(); }
    }
}
