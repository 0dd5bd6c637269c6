/*
 * Starts construct mode through ConstructPlay with a fresh save folder and an empty list of posted
 * sounds. It then checks loading progress, where the camera lands, walking, clicking people,
 * facility fading, effects and the round trip to the puzzle scene. Start is internal so that other
 * test classes can use it. By default it also runs what follows the panel; only the first test
 * stops before that. Near compares positions in x and y only.
 */
using System;
using System.IO;
using System.Linq;
using Garvora;
using Garvora.Construct;
using Host;
using UnityEngine;
using Xunit;

// Construct mode in the scene the host builds: two unlocked regions (Guestroom at x 0, Garden at x 24) joined by a
// corridor of path points; each region's start point is its middle node. Entering stops at the hidden PanelConstruct
// panel; what follows it in the code is reached through the Lua line (ConstructPlay.AfterPanel).
[Collection("Engine")]
public class ConstructSceneTests
{
    /// <summary>
    /// The middle nodes of the two regions; the camera is expected one unit above the start point.
    /// </summary>
    static readonly Vector3 GuestroomStart = new Vector3(0f, 0f, 0f), GardenStart = new Vector3(24f, 0f, 0f);

    internal static ConstructPlay Start(bool afterPanel = true)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "construct-tests-" + Guid.NewGuid().ToString("N")));
        AkSoundEngine.PostedEvents.Clear();
        var play = ConstructPlay.Start();
        Assert.True(play.Entered);
        if (afterPanel) play.RunAfterPanel();
        return play;
    }

    /// <summary>
    /// The cast to Vector2 drops z, so only the x-y distance must be under the margin, which is
    /// 0.01 unless given.
    /// </summary>
    internal static void Near(Vector3 expected, Vector3 actual, float by = 0.01f) => Assert.True(((Vector2)(expected - actual)).magnitude < by, expected + " != " + actual);

    /// <summary>
    /// The camera sits one unit up from the start point and is checked with the wider margin of
    /// 0.15.
    /// </summary>
    static void CameraAtStart(Vector3 start) => Near(start + Vector3.up, GameObject.Find("UIRoot/GameCamera").transform.position, 0.15f);

    [Fact]
    public void LoadingRunsTo100AndEnteringMovesTheCameraToTheStartPointThenStopsAtThePanel()
    {
        var play = Start(afterPanel: false);
        Assert.Equal(100, play.Progress);
        Assert.Contains("tutorial GameStart", play.Events);
        // Entering lands the camera at the Garden's start, not the Guestroom's.
        CameraAtStart(GardenStart);
        // Before the panel, Dawson has not been placed and the enter-construct tutorial event has
        // not fired.
        Assert.Null(PersonManager.Instance.GetPerson("Dawson"));
        Assert.DoesNotContain("tutorial EnterConstructGame", play.Events);
    }

    [Fact]
    public void APersonWalksThePathGraphAndOffTheGraphWalksStraight()
    {
        var play = Start();
        // GoTo gives true once the person has reached the target over the path graph.
        Assert.True(play.GoTo("Dawson", GuestroomStart));
        Near(GuestroomStart, play.MainActor.transform.position);

        // no path point lies within reach of the target: the path fails and the person heads straight for it
        var far = new Vector3(0f, -150f, 0f);
        // With 5 as the third argument GoTo gives false. Dawson has still moved down from the
        // origin by more than 2 units, stays at x 0 and plays the zoulu animation.
        Assert.False(play.GoTo("Dawson", far, 5f));
        var p = play.MainActor.transform.position;
        Assert.True(p.y < -2f && Mathf.Abs(p.x) < 0.01f, p.ToString());
        Assert.Equal("zoulu", play.MainActor.CurrentAnimation);
    }

    [Fact]
    public void ClickingAPersonTalksOnceAndAnswersRepeatedTapsFromTheReactionSheets()
    {
        var play = Start();
        play.Click("Dawson");
        // Half a second lets the first line appear exactly once.
        HostEngine.Run(0.5f);
        Assert.Equal(new[] { "Dawson says: Hi there!" }, play.Shown);

        play.Shown.Clear();
        // After a two-second wait, two taps 0.1 s apart give a single answer, which must be one of
        // the two listed lines.
        HostEngine.Run(2f);
        play.Click("Dawson");
        HostEngine.Run(0.1f);
        play.Click("Dawson");
        HostEngine.Run(0.5f);
        Assert.Single(play.Shown);
        Assert.Contains(play.Shown[0], new[] { "Dawson says: Yes?", "Dawson says: What is it?" });
    }

    [Fact]
    public void AFacilityChangesItsDrawIndexAndFadesOutAndIn()
    {
        var play = Start();
        var sofa = play.FindFacility("Region_Guestroom:Sofa");
        // Before any draw index is set, the sofa counts as trash. Setting index 1 picks the sprite
        // sofa_1, and the sofa is no longer trash.
        Assert.True(sofa.IsTrash());
        sofa.SetDrawIndex(1);
        Assert.Equal("sofa_1", sofa.SpriteName);
        Assert.False(sofa.IsTrash());

        // At 0.1 s into the fade the alpha is partway. After a further second it is 0 and the
        // sprite's object is off; showing the sofa again turns the object on at once and fades it
        // back to 1.
        sofa.SetVisible(false, false);
        HostEngine.Run(0.1f);
        Assert.InRange(sofa.Alpha, 0.05f, 0.95f);
        HostEngine.Run(1f);
        Assert.Equal(0f, sofa.Alpha);
        Assert.False(sofa.FacilitySpriteRenderer.gameObject.activeSelf);

        sofa.SetVisible(true, false);
        Assert.True(sofa.FacilitySpriteRenderer.gameObject.activeSelf);
        HostEngine.Run(1f);
        Assert.Equal(1f, sofa.Alpha);
    }

    [Fact]
    public void EffectsAreShownAndDisposedEffectsLeaveTogether()
    {
        Start();
        var a = FxManager.Instance.ShowFx("FX_Construct_Smoke", GuestroomStart);
        var b = FxManager.Instance.ShowFx("FX_Click_Star", GardenStart);
        Assert.True(a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy);
        Near(GardenStart, b.transform.position);
        FxManager.Instance.DisposeFx(a);
        FxManager.Instance.DisposeFx(b);
        // DisposeFx does not hide an effect at once, so the test waits up to 5 s for the first
        // effect; by then the second has left too.
        Assert.True(HostEngine.RunUntil(() => !a.gameObject.activeInHierarchy, 5f));
        Assert.False(b.gameObject.activeInHierarchy);
    }

    [Fact]
    public void RandomIntOverAnEmptyRangeGivesItsStart()
    {
        // With equal bounds the start value, 3, comes back.
        Assert.Equal(3, RandomManager.Instance.RandomInt(3, 3));
    }

    [Fact]
    public void LeavingForThePuzzleSavesTheActorsPlaceAndComingBackLoadsAndEntersAgain()
    {
        var play = Start();
        var spot = GuestroomStart + new Vector3(2f, 0f, 0f);
        Assert.True(play.GoTo("Dawson", spot));
        Assert.True(play.SwitchScene(PuzzleSceneBuilder.SceneName));
        Assert.Equal(PuzzleSceneBuilder.SceneName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // In the puzzle scene the region manager no longer exists. The actor's saved place, read
        // from a private field, is the spot 2 units right of the Guestroom start.
        Assert.False(PelviRio.Singleton<RegionManager>.IsInstanceExist);
        Near(spot, (Vector3)typeof(ConstructManager).GetField("_mainActorPositionSave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(play.Manager));
        Assert.True(play.SwitchScene(ConstructSceneBuilder.SceneName));
        // Coming back loads to 100 again and enters at the Garden start, as on the first start.
        Assert.Equal(100, play.Progress);
        CameraAtStart(GardenStart);
    }
}
