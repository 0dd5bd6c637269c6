using System.Reflection;
using Garvora.Construct;
using Google.Protobuf.Collections;
using Host;
using Protocol;
using Xunit;
using static ConstructSceneTests;
using static Host.ConstructSceneBuilder;

// Repair choices, the auto-plot and the puzzle result's reaction in the host-built construct scene (as far as the
// C# goes: the repair panel and the quest scripts are hidden Lua).
[Collection("Engine")]
public class ConstructPlayTests
{
    [Fact]
    public void ARepairChoiceIsSavedAndLoadedBackAtTheNextStart()
    {
        Start();
        // the choice as the player's data brings it (the panel that confirms one is hidden script)
        RepairManager.Instance.OverwriteRepairData(new RepeatedField<ProtoRepairData> { new ProtoRepairData { RepairID = "R_Sofa", LastIndex = 1 } });

        // a new start of the program: the saved preferences written and read again
        TalbeDex.RoninPlayerPref.Flush();
        UnityEngine.PlayerPrefs.Reload();
        ConstructPlay.Start();
        Assert.Equal(1, RepairManager.Instance.RepairDataDict["R_Sofa"].LastIndex);
    }

    [Fact]
    public void TheAutoPlotPlaysAnAddedPlotAndPlaysNoMoreAfterItsEnd()
    {
        var play = Start();
        var ai = AutoPlotAIManager.Instance;
        ai.AddPlotInfo(new AutoPlotAIManager.PlotInfo { name = OpeningAct });
        ai.DoStart();
        // after its line's 10-20 s wait the plot plays: its point is in view and its actor free
        Assert.True(HostEngine.RunUntil(() => ai.LastPlots.ContainsKey(0), 30f));
        Assert.Contains("tutorial ScreenPlayFinished", play.Events);

        ai.DOEndAutoPlot();
        play.Events.Clear();
        HostEngine.Run(45f);
        Assert.DoesNotContain("tutorial ScreenPlayFinished", play.Events);
    }

    [Fact]
    public void AWonLevelMakesTheSceneChooseAReactionScreenplay()
    {
        var play = Start();
        var result = play.Manager.PuzzleResult;
        var start = typeof(ConstructManager).GetField("_startScreenplayName", BindingFlags.NonPublic | BindingFlags.Instance);
        // as GameMain's win records it: won on the last move; the reaction is drawn with the sheet's probability
        result.IsSuccess = true;
        result.MovesLeft = 0;
        for (int i = 0; i < 20 && start.GetValue(play.Manager) == null; i++) result.CheckCondition();
        Assert.Equal("reaction_success_last_0", start.GetValue(play.Manager));
    }
}
