/*
 * Drives the game's server-facing managers against a server process started by GameServerFixture,
 * whose address reaches the client through GAME_SERVER_URL. Each test calls FreshStart to reset
 * the engine and give the device its own empty data folder, logs in, and then steps EngineLoop
 * until the asynchronous reply has been handled. Mail is injected through the server's /addMail
 * endpoint, and server-side effects are read back from its printed lines with Count. Dispose drops
 * the managers, resets the environment variables and deletes every data folder made under
 * DataRoot.
 */
using System;
using System.IO;
using System.Net.Http;
using Garvora.Athena;
using Garvora.Construct;
using Host;
using PelviRio;
using UnityEngine;
using Xunit;

// The game's server client (LoginManager, GameDataManager, MailManager, UserQuestionManager,
// FacebookAccount, AthenaCallback) against the server stand-in, pointed at by GAME_SERVER_URL.
[Collection("Engine")]
public class GameServerTests : IClassFixture<GameServerFixture>, IDisposable
{
    /// <summary>
    /// Parent of the per-test data folders; Dispose deletes it recursively, together with
    /// everything under it.
    /// </summary>
    private static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "game-server-tests");
    private readonly GameServerFixture _server;

    public GameServerTests(GameServerFixture server)
    {
        _server = server;
        // Set before any manager is built; the offline test replaces it with a port nothing
        // listens on.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
    }

    public void Dispose()
    {
        // The managers are dropped while GAME_DATA_DIR still names this test's folder, and only
        // then is the variable set back to TestData.Dir.
        Forget();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", TestData.Dir);
        Environment.SetEnvironmentVariable("GAME_FB_USER_ID", null);
        Directory.Delete(DataRoot, true);
    }

    // A new install on the device: empty saves and no game manager built yet.
    private static void FreshStart(string device)
    {
        // The engine is reset and the prefabs registered before the device id and data folder
        // change, and Forget runs last, so the managers used next start from the new, empty
        // folder.
        HostEngine.Reset();
        CommonPrefabs.Register();
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", device);
        // A new GUID folder on every call means that a second FreshStart with the same device id
        // still sees empty saves, so any data that comes back after it can only come from the
        // server.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(DataRoot, Guid.NewGuid().ToString("N")));
        Forget();
    }

    private static void Forget()
    {
        // Saved data is wiped through the user manager first, and then each manager singleton is
        // destroyed.
        UserInfoManager.Instance.Info.DeleteAllData();
        UserInfoManager.Instance.Destroy();
        LoginManager.Instance.Destroy();
        GameDataManager.Instance.Destroy();
        MailManager.Instance.Destroy();
        SocialAccountManager.Instance.Destroy();
        FacebookManager.Instance.Destroy();
    }

    private static void StepUntil(Func<bool> done)
    {
        // Steps at most 200 frames and stops as soon as done() holds; the final assert fails the
        // test if the condition never came true.
        for (int i = 0; i < 200 && !done(); i++)
            EngineLoop.Step();
        Assert.True(done());
    }

    private static void Login()
    {
        LoginManager.Instance.Login();
        // IsDownloading clears once the login reply has been handled, and the offline test shows
        // that it also clears when the call fails.
        StepUntil(() => !LoginManager.Instance.IsDownloading);
    }

    [Fact]
    public void LoginOnANewDeviceGetsAPlayerIdAndEndsTheDownload()
    {
        FreshStart("new-device");
        // The UDID reads "1" before any login; the offline test expects it to stay so when login
        // fails.
        Assert.Equal("1", UserInfoManager.Instance.Info.UDID);

        Login();

        Assert.Matches("^1000[0-9]+$", UserInfoManager.Instance.Info.UDID);
        Assert.Equal("new-device", UserInfoManager.Instance.Info.LoginId);
    }

    [Fact]
    public void DataSavedThenFetchedFromAFreshStartComesBack()
    {
        FreshStart("saving-device");
        Login();
        UserInfoManager.Instance.Info.Level = 7;
        // Marks the data as changed so that the SendData call below has something to upload.
        UserInfoManager.Instance.hasDataChanged = true;

        GameDataManager.Instance.SendData();
        StepUntil(() => !GameDataManager.Instance.HasUnsentData());
        // The second FreshStart uses a new empty folder, so Level 7 after this login can only have
        // come from the server.
        FreshStart("saving-device");
        Login();

        Assert.Equal(7, UserInfoManager.Instance.Info.Level);
    }

    [Fact]
    public void AChangeMadeWhileASaveIsOnItsWayStaysToBeSent()
    {
        FreshStart("saving-twice-device");
        Login();
        UserInfoManager.Instance.hasDataChanged = true;

        GameDataManager.Instance.SendData();
        // This change lands after SendData has started but before its reply is handled, so after
        // one engine second the data must still count as unsent.
        UserInfoManager.Instance.Info.Level = 8;
        UserInfoManager.Instance.hasDataChanged = true;
        EngineLoop.Run(1f);

        Assert.True(GameDataManager.Instance.HasUnsentData());
    }

    [Fact]
    public void MailSentToThePlayerArrivesIsReadAndItsItemsGoToTheWallet()
    {
        FreshStart("mail-device");
        Login();
        string udid = UserInfoManager.Instance.Info.UDID;
        // Posts a mail holding item 20001 with quantity 50 straight to the server for this
        // player's UDID; the assert below expects exactly 50 more gold once it is read.
        using (var http = new HttpClient())
            http.PostAsync(_server.Url + "/addMail?udid=" + udid + "&title=Gift&item=20001:50", new ByteArrayContent(new byte[0])).Result.EnsureSuccessStatusCode();
        int gold = UserInfoManager.Instance.Gold;

        MailManager.Instance.FetchMail();
        StepUntil(() => MailManager.Instance.MailDataKeys.Count == 1);
        int mailId = MailManager.Instance.MailDataKeys[0];
        Assert.Equal("Gift", MailManager.Instance.GetMailById(mailId).Title);
        MailManager.Instance.ReadMail(mailId);
        // Reading credits the attached items at once, before any save goes to the server.
        Assert.Equal(gold + 50, UserInfoManager.Instance.Gold);

        // The read mark goes up with the next save and the server keeps it: the mail does not come back.
        UserInfoManager.Instance.hasDataChanged = true;
        GameDataManager.Instance.SendData();
        StepUntil(() => !GameDataManager.Instance.HasUnsentData());
        Assert.Empty(UserInfoManager.Instance.Info.MailReadList);
        MailManager.Instance.FetchMail();
        // A fixed second is used rather than StepUntil, because the expected outcome is that no
        // mail arrives, and there is no condition to wait for.
        EngineLoop.Run(1f);
        Assert.Empty(MailManager.Instance.MailDataKeys);
    }

    [Fact]
    public void ItemsClaimedFromAllMailsComeOnce()
    {
        FreshStart("claim-device");
        Login();
        using (var http = new HttpClient())
            http.PostAsync(_server.Url + "/addMail?udid=" + UserInfoManager.Instance.Info.UDID + "&title=Gift&item=20001:50", new ByteArrayContent(new byte[0])).Result.EnsureSuccessStatusCode();
        int gold = UserInfoManager.Instance.Gold;
        MailManager.Instance.FetchMail();
        StepUntil(() => MailManager.Instance.MailDataKeys.Count == 1);

        MailManager.Instance.ReceiveAllItems();
        // The second call must find no mail left and must add no more gold.
        MailManager.Instance.ReceiveAllItems();

        Assert.Equal(gold + 50, UserInfoManager.Instance.Gold);
        Assert.Empty(MailManager.Instance.MailDataKeys);
    }

    [Fact]
    public void FeedbackIsAccepted()
    {
        FreshStart("feedback-device");
        Login();
        bool? sent = null;

        UserQuestionManager.Instance.SendUserQuestion("Stuck", "Level 3 will not end", ok => sent = ok);
        // The callback receives true or false, so null means no answer has come yet.
        StepUntil(() => sent != null);

        Assert.True(sent);
        // Count waits up to two seconds for the line, because the server's output is collected on
        // another thread.
        Assert.Equal(1, _server.Count("question from " + UserInfoManager.Instance.Info.UDID + ": Stuck", 1));
    }

    [Fact]
    public void BindingAndUnbindingFacebookSetHasLoginFb()
    {
        FreshStart("fb-device");
        // Set before Login, so the social login answers with this user id; LoginId then becomes
        // "fb_tester".
        Environment.SetEnvironmentVariable("GAME_FB_USER_ID", "tester");
        Login();
        ISocialAccount facebook = SocialAccountManager.Instance.GetFacebookSocialAccount();
        bool? bound = null, unbound = null;

        facebook.Login(ok => bound = ok);
        StepUntil(() => bound != null);
        Assert.True(bound);
        Assert.True(UserInfoManager.Instance.Info.HasLoginFb);
        Assert.Equal("fb_tester", UserInfoManager.Instance.Info.LoginId);

        facebook.Logout(ok => unbound = ok);
        StepUntil(() => unbound != null);
        Assert.True(unbound);
        Assert.False(UserInfoManager.Instance.Info.HasLoginFb);
    }

    [Fact]
    public void PayStatusAnswersUnpaidAndTheClientGivesUpAfterItsTries()
    {
        FreshStart("pay-device");
        UserInfoManager.Instance.Info.UnhandledOrderId = "order-1";
        // Built so that something handles the ReQueryPayStatusEvent raised next; the reference
        // itself is not kept.
        new AthenaCallback();

        CitrusEventManager.instance.Raise(new ReQueryPayStatusEvent());
        // Ten engine seconds cover all of the client's retries: the server must print 11
        // PayNoResult answers for order-1, and the order stays stored as unhandled.
        EngineLoop.Run(10f);

        Assert.Equal(11, _server.Count("getPayStatus order-1 -> PayNoResult", 11));
        Assert.Equal("order-1", UserInfoManager.Instance.Info.UnhandledOrderId);
    }

    [Fact]
    public void WithTheServerDownEveryCallEndsInItsErrorPath()
    {
        // Set before FreshStart so that every manager built afterwards uses the unreachable
        // address.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServerFixture.DownUrl());
        FreshStart("offline-device");
        Environment.SetEnvironmentVariable("GAME_FB_USER_ID", "tester");
        bool? question = null, bound = null;

        Login();
        UserInfoManager.Instance.hasDataChanged = true;
        GameDataManager.Instance.SendData();
        MailManager.Instance.FetchMail();
        UserQuestionManager.Instance.SendUserQuestion("Stuck", "help", ok => question = ok);
        SocialAccountManager.Instance.GetFacebookSocialAccount().Login(ok => bound = ok);
        // Waits only on the two callbacks, then runs one more second so that the login, save and
        // mail failures are handled as well.
        StepUntil(() => question != null && bound != null);
        EngineLoop.Run(1f);

        Assert.Equal("1", UserInfoManager.Instance.Info.UDID);
        Assert.True(GameDataManager.Instance.HasUnsentData());
        Assert.Empty(MailManager.Instance.MailDataKeys);
        Assert.False(question);
        Assert.False(bound);
        Assert.False(UserInfoManager.Instance.Info.HasLoginFb);
    }
}
