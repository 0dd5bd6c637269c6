using System.Collections.Generic;
using Garvora.Construct;
using Host;
using UnityEngine;
using Xunit;
using static ConstructSceneTests;
using static Host.ConstructSceneBuilder;

// Screenplays (PlayMaker machines of the game's actions in the host's Screenplay/<name> prefabs) in the construct scene.
[Collection("Engine")]
public class ScreenplayTests
{
    static readonly Vector3 Sofa = new Vector3(0f, 2f, 0f), GardenStart = new Vector3(24f, 0f, 0f);

    static Person Dawson => PersonManager.Instance.GetPerson("Dawson");

    [Fact]
    public void AScreenplayRunsItsActionsInOrderAndEndsWithItsCallbackReleasingTheActor()
    {
        var play = Start();
        Assert.False(play.PlayScreenplay(FixSofa));
        Near(Sofa, Dawson.transform.position);
        Near(Vector3.zero, GameObject.Find("UIRoot/GameCamera").transform.position, 0.15f);
        var sofa = play.FindFacility("Region_Guestroom:Sofa");
        Assert.False(sofa.IsVisible);
        Assert.Equal(0f, sofa.Alpha);
        Assert.Equal(new[] { "Dawson says: Much better!", "Dawson stops talking" }, play.Shown);
        Assert.Null(Dawson.CurrentActorController);
        Assert.Empty(ScreenplayManager.Instance.ActorControllerList);
    }

    [Fact]
    public void BlockedMissingPausedAndSharedActorScreenplaysAnswerAsTheManagerSays()
    {
        Start();
        var sm = ScreenplayManager.Instance;
        var calls = new List<string>();
        System.Action<bool, string> done = (interrupted, name) => calls.Add(name + (interrupted ? " interrupted" : " ended"));

        sm.IsBlockScreenplay = true;
        sm.StartScreenplay(FixSofa, done);
        sm.IsBlockScreenplay = false;
        sm.StartScreenplay("no_such_screenplay", done);
        Assert.Equal(new[] { FixSofa + " ended", "no_such_screenplay interrupted" }, calls);

        // paused: both wait; the second shares Dawson, so the first is dropped without a call; resuming plays the second
        calls.Clear();
        sm.DoPause();
        sm.StartScreenplay(FixSofa, done);
        sm.StartScreenplay(OpeningAct, done);
        HostEngine.Run(2f);
        Assert.Empty(sm.ActorControllerList);
        sm.DoResume();
        Assert.True(HostEngine.RunUntil(() => calls.Count > 0, 30f));
        Assert.Equal(new[] { OpeningAct + " ended" }, calls);
        Near(GardenStart, Dawson.transform.position);

        // a playing screenplay whose actor another one takes ends interrupted
        calls.Clear();
        sm.StartScreenplay(FixSofa, done);
        HostEngine.Run(0.5f);
        sm.StartScreenplay(OpeningAct, done);
        Assert.True(HostEngine.RunUntil(() => calls.Count == 2, 30f));
        Assert.Equal(new[] { FixSofa + " interrupted", OpeningAct + " ended" }, calls);
    }

    [Fact]
    public void UnblockingFinishesTheCurrentQuestAsFarAsItsHiddenScript()
    {
        Start();
        var quests = QuestManager.Instance;
        UserInfoManager.Instance.ModifyStar(3);
        // a quest starting requires its Lua script (hidden): it is processing when the require fails
        Assert.Throws<XLua.LuaException>(() => quests.AddNewQuest("Q_Guestroom_1_1"));
        quests.StartQuest("Q_Guestroom_1_1");

        // its finish screenplay unblocks at the end: the stars are spent and the quest recorded, then the quest's
        // OnQuestComplete script is required and the screenplay stops there, not ended
        HostEngine.Run(20f);
        Assert.Equal(2, UserInfoManager.Instance.Star);
        Assert.True(quests.IsQuestFinished("Q_Guestroom_1_1"));
        Assert.Equal(FixSofa, Assert.Single(ScreenplayManager.Instance.ActorControllerList).name);
    }
}
