/*
 * Drives the whole host program through HostConsole with scripted console lines, then checks the
 * SDK calls it recorded, the scene it ended in and the text it wrote. Each instance points
 * GAME_DATA_DIR at a new temporary folder and sets the SDK user id, so each test starts with no
 * saved data. Dispose clears the user id, the init-failure switch and the server URL, so a later
 * test in the shared Engine collection sees none of them. The server fixture is shared by the
 * class, and only the pay test points the program at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AthenaSDKV4;
using Garvora.Athena;
using Garvora.Construct;
using Garvora.Lua;
using Host;
using UnityEngine;
using Xunit;

// The app's own start (splash, the Athena SDK stand-in's init and sign-in, the login scene), its pay check against
// the game-server stand-in, the ad and analytics events of a won level, and the restart from construct mode.
[Collection("Engine")]
public class AthenaFlowTests : IClassFixture<GameServerFixture>, IDisposable
{
    /// <summary>
    /// The user id passed to the SDK through its environment setting; the sign-in tests expect it
    /// back as the role id and as the stored user id.
    /// </summary>
    const string User = "athena-tester";
    readonly GameServerFixture _server;

    public AthenaFlowTests(GameServerFixture server)
    {
        _server = server;
        // A new folder per test instance, named with a dash-free GUID, so saves from one test
        // never reach another. Dispose leaves it set, and the next constructor overwrites it.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "athena-tests-" + Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable(AthenaSDK.UserIdSetting, User);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(AthenaSDK.UserIdSetting, null);
        Environment.SetEnvironmentVariable(AthenaSDK.InitFailSetting, null);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
    }

    /// <summary>
    /// Joins the given lines with newlines and feeds them to the console as its input, then returns
    /// everything it wrote. With no lines the program runs its default start and its input ends at
    /// once.
    /// </summary>
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        new HostConsole(output).Main(new string[0], new StringReader(string.Join("\n", lines)));
        return output.ToString();
    }

    /// <summary>
    /// Gives each recorded call of one module as "func key=value ...", in the order its arguments
    /// are stored; an advert track call, for example, becomes "track event_id=ad_levelup
    /// event_value=2".
    /// </summary>
    static IEnumerable<string> Tracked(string module) =>
        AthenaSDK.Calls.Where(c => c.Module == module).Select(c => c.Func + " " + string.Join(" ", c.Args.Select(a => a.Key + "=" + a.Value)));

    [Fact]
    public void TheDefaultStartSignsInAndLoadsTheLoginScene()
    {
        Run();

        Assert.True(SplashSceneBuilder.InScene(SplashSceneBuilder.LoginScene));
        Assert.Equal(User, AthenaVariable.osdk_user_id);
        Assert.Contains(AthenaSDK.Calls, c => c.Func == "enterGame" && (string)c.Args["role_id"] == User);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<LuaManager>());
    }

    [Fact]
    public void ASignInAfterTheSaveIsLoadedReportsThePlayersLevel()
    {
        Run();
        try
        {
            // The level is set on the save that is already loaded, before a second sign-in, so the
            // level-up and enter-game reports must carry 7 and not a new player's level.
            UserInfoManager.Instance.Info.Level = 7;
            LoginHelper.Login();
            // A tenth of a second of engine frames lets the sign-in result reach the game.
            EngineLoop.Run(0.1f);

            Assert.Contains(AthenaSDK.Calls, c => c.Func == "levelUp" && (int)c.Args["level"] == 7);
            Assert.Contains(AthenaSDK.Calls, c => c.Func == "enterGame" && (int)c.Args["level"] == 7);
        }
        finally
        {
            // The loaded user data is a singleton; destroying it keeps level 7 out of the next
            // test.
            UserInfoManager.Instance.Destroy();
        }
    }

    [Fact]
    public void AFailedInitShowsTheDialogAndItsButtonQuits()
    {
        // With init set to fail, the scripted lines press the dialog's button and then ask for
        // help. The help text must not appear, which shows that input stopped after the quit.
        Environment.SetEnvironmentVariable(AthenaSDK.InitFailSetting, "1");

        string output = Run("press", "help");

        Assert.True(SplashSceneBuilder.Dialog.activeSelf);
        // The dialog must be active and at full scale, not merely switched on.
        Assert.Equal(Vector3.one, SplashSceneBuilder.Dialog.transform.localScale);
        Assert.True(SplashSceneBuilder.InScene(SplashSceneBuilder.SceneName));
        Assert.DoesNotContain(AthenaSDK.Calls, c => c.Func == "login");
        Assert.Contains("Application.Quit", output);
        Assert.DoesNotContain("help:", output);
    }

    [Fact]
    public void AWonLevelReportsTheLevelUpAdAndTheMissionEnd()
    {
        // The win comes from one swap and then the last bonus; settling after each step lets the
        // board finish before the result is read.
        var play = PuzzlePlay.Start(2, 1);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        GameMain.Instance.StartLastBonus();
        play.Settle();

        Assert.True(play.Won);
        // The level-up ad event carries the level number, 2 here, as its value.
        Assert.Contains("track event_id=ad_levelup event_value=2", Tracked("advert"));
        Assert.Contains(Tracked("ba"), e => e.StartsWith("missionEnd") && e.Contains("level=2") && e.Contains("b_value=2"));
    }

    // The store's answers come as the native SDK sends them: a message to the SDK's object. Only here does one say paid.
    [Fact]
    public void PayIsCheckedWithTheServerAndUnpaidEndsAsFailed()
    {
        // Only this test points the program at the fixture's server; Dispose removes the URL
        // again.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", _server.Url);
        Run();
        var results = new List<string>();
        // Replaces the Lua event hook so that each event fired into Lua is kept as "name Success
        // Message"; exactly one such event must arrive.
        LuaManager.fireLuaEvent = (name, data) => results.Add(name + " " + data.Get<string, bool>("Success") + " " + data.Get<string, string>("Message"));

        // The outer message names the platform module and the pay function. Its result is itself a
        // JSON string, escaped once more, holding code 1 and order order-9.
        GameObject.Find("AthenaSDKGObject").SendMessage("CallBack",
            "{\"module\":\"platform\",\"func\":\"pay\",\"result\":\"{\\\"code\\\":1,\\\"msg\\\":\\\"\\\",\\\"data\\\":{\\\"orderId\\\":\\\"order-9\\\",\\\"productId\\\":\\\"gold_pack_1\\\",\\\"amount\\\":\\\"99\\\"}}\"}");
        // Ten seconds of engine time give the pay check room to ask the server repeatedly until it
        // gives up.
        EngineLoop.Run(10f);

        // The server gave no result to all 11 asks for order-9. After that the game reports a
        // timeout, keeps the order as unhandled and sends no analytics pay event.
        Assert.Equal(11, _server.Count("getPayStatus order-9 -> PayNoResult", 11));
        Assert.Equal(new[] { "OnPayResult False The payment check timed out. Please try again later." }, results);
        Assert.Equal("order-9", UserInfoManager.Instance.Info.UnhandledOrderId);
        Assert.DoesNotContain(AthenaSDK.Calls, c => c.Module == "ba" && c.Func == "pay");
    }

    [Fact]
    public void ARestartFromConstructModeComesBackToTheLoginSceneWithFreshManagers()
    {
        Run();
        // Switches to the construct scene first, so that the restart starts from construct mode.
        var play = ConstructStart.Play;
        Assert.True(play.SwitchScene(ConstructSceneBuilder.SceneName));
        // These are held so the test can check afterwards that the restart destroyed them rather
        // than keeping them across scenes.
        var kept = new UnityEngine.Object[] { ConstructManager.Instance, SingleUICanvas.Instance, LuaManager.Instance };
        // The Lua environment is kept as well, because a restart must build a new one.
        var env = LuaManager.EnvInstance;

        // The restart is requested from Lua, the way game scripts call it.
        ConstructPlay.Lua("CS.Garvora.Construct.ConstructManager.Instance:RestartApplication()");
        EngineLoop.Run(1f);

        // A restart goes to its own login scene, not to the one used on a first start.
        Assert.True(SplashSceneBuilder.InScene(SplashSceneBuilder.LoginSceneRestart));
        // Unity's == reports a destroyed object as null, so this shows that each kept manager was
        // torn down.
        Assert.All(kept, o => Assert.True(o == null));
        Assert.NotNull(LuaManager.Instance);
        Assert.NotSame(env, LuaManager.EnvInstance);
        Assert.NotNull(SingleUICanvas.Instance);
    }
}
