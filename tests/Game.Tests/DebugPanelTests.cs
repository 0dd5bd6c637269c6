/*
 * Starts construct mode and sets the level and gold through the debug panel's commands. It then
 * checks that a reload reports them and that the puzzle scene opens that level. A second test
 * starts the MyTest sample through the console and reads its Lua results.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The debug panel as the host joins it to the construct start, and the xLua sample.
[Collection("Engine")]
public class DebugPanelTests
{
    static void Env()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "debugpanel-tests-" + Guid.NewGuid().ToString("N")));
    }

    [Fact]
    public void LevelAndGoldSetThroughThePanelAreWhatTheGameThenShowsAndLoads()
    {
        Env();
        var play = ConstructPlay.Start();
        var panel = GoldenFingerPanel.Build();
        panel.Run(TextWriter.Null, "SetGameLevel", new[] { "2" });
        // The gold command takes two values, 5 and 100, and the reload then reports gold 500.
        panel.Run(TextWriter.Null, "SetGoldCount", new[] { "5", "100" });

        play.Events.Clear();
        play.Manager.Reload(null);
        Assert.True(HostEngine.RunUntil(() => play.Events.Any(e => e.StartsWith("OnMainInfoChanged")), 10f));
        Assert.Contains("level 2, gold 500)", play.Events.First(e => e.StartsWith("OnMainInfoChanged")));

        // Turning off the forced test level makes the puzzle load the level the panel set, Level2.
        GameLevelManager.UseForceTestLevel = false;
        Assert.True(play.SwitchScene(PuzzleSceneBuilder.SceneName));
        Assert.Equal("Level2", new PuzzlePlay().Main.Level.LevelRawData.LevelName);
    }

    [Fact]
    public void MyTestsLuaMaxThroughTheDelegateGivesTheLargerNumber()
    {
        Env();
        new HostConsole(TextWriter.Null).Main(new[] { "sample", "MyTest" }, new StringReader(""));
        // Each pair is passed through the delegate to the Lua myMax, and the larger number comes
        // back.
        var lines = SampleStart.ReadMyTestLua(UnityEngine.Object.FindObjectOfType<MyTest>(), (3, 5), (9, 2));
        Assert.Contains("myMax(3, 5) = 5", lines);
        Assert.Contains("myMax(9, 2) = 9", lines);
    }
}
