/*
 * Checks that the player's wallet, items, lives, settings and level survive a restart of the
 * program. Each test points GAME_DATA_DIR at a fresh temp folder; Dispose puts back the old value,
 * reloads PlayerPrefs from it and deletes the folder. Start stands in for a fresh launch by
 * resetting the engine loop, rereading PlayerPrefs, clearing RoninPlayerPref's static dictionaries
 * and building a new UserInfoManager. Most tests change values, call Application.Quit, then call
 * Start again and read the values back.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Garvora.Construct;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveTests : IDisposable
{
    /// <summary>
    /// A new GUID each time; xUnit makes a new class instance per test, so no two tests share a
    /// save folder.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "saves-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Read before the constructor overwrites it, so Dispose can restore it.
    /// </summary>
    readonly string _oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

    public SaveTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dir);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", _oldDir);
        // After the variable is restored, this makes PlayerPrefs read the earlier folder again
        // before this one is deleted.
        PlayerPrefs.Reload();
        Directory.Delete(_dir, true);
    }

    // What a new start of the program holds: the PlayerPrefs file read again, RoninPlayerPref's
    // process-long caches empty, a new UserInfoManager loaded as the game's loading does.
    public static UserInfoManager Start()
    {
        EngineLoop.Reset();
        PlayerPrefs.Reload();
        // Every non-public static field that holds an IDictionary is cleared; the `as` skips
        // fields of any other type.
        foreach (var f in typeof(TalbeDex.RoninPlayerPref).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            (f.GetValue(null) as IDictionary)?.Clear();
        // The old instance is destroyed first, so the Instance on the next line is a new one that
        // loads from the saved data.
        UserInfoManager.Instance.Destroy();
        var user = UserInfoManager.Instance;
        user.InitConfig();
        user.Info.InitFromUserData();
        return user;
    }

    [Fact]
    public void WalletAndItemsAreKeptAcrossAStart()
    {
        var user = Start();
        Assert.True(user.AddGold(120));
        Assert.True(user.AddStar(3));
        user.AddItem(UserInfoManager.ItemHammer, 2);
        Assert.True(user.CostGold(20));
        Assert.True(user.CostStar(1));
        user.CostHammer(1);
        user.Setting.MusicVolume = 0.25f;
        user.SaveData();
        Application.Quit();

        user = Start();
        // 120 − 20 gold = 100, 3 − 1 stars = 2, 2 − 1 hammers = 1.
        Assert.Equal(100, user.Gold);
        Assert.Equal(2, user.Star);
        Assert.Equal(1, user.HammerCount);
        Assert.Equal(0.25f, user.Setting.MusicVolume);
    }

    [Fact]
    public void SpendingMoreThanIsHeldIsRefused()
    {
        var user = Start();
        user.AddGold(10);
        user.AddStar(1);
        user.AddItem(UserInfoManager.ItemHammer, 1);

        // 11 gold is more than the 10 held, and 2 stars more than the 1 held. A negative AddGold
        // is refused too.
        Assert.False(user.CostGold(11));
        Assert.False(user.CostStar(2));
        Assert.False(user.AddGold(-5));
        // Two hammers asked for with one held; the count read back after the restart is still 1.
        user.CostHammer(2);
        Assert.False(user.UseUserItem(UserInfoManager.ItemHammer, 2));
        Application.Quit();

        user = Start();
        Assert.Equal(10, user.Gold);
        Assert.Equal(1, user.Star);
        Assert.Equal(1, user.HammerCount);
    }

    [Fact]
    public void ASpentLifeComesBackAfterTheRecoveryTime()
    {
        var user = Start();
        // Loads the life data before the count is read, so max is the full count a fresh player
        // has.
        user.LoadData();
        int max = user.GetLifeCount();
        Assert.True(max > 0 && user.IsLifeFull());

        user.CostLife(1);
        Assert.Equal(max - 1, user.GetLifeCount());
        // A Tick with no time passed gives nothing back.
        user.Tick();
        Assert.Equal(max - 1, user.GetLifeCount());
        Application.Quit();

        // The recovery clock is the wall clock (ConstructUtility.GetTimeStamp): the saved start goes back instead.
        user = Start();
        int recover = ConfManager.Instance.LoadKeyValueInfoSheet().GetInt("LifeRecoverTime").Value;
        // Moving the saved start back by one whole recovery period makes it look as if that much
        // time has passed.
        user.Info.LifeRecoverStartTime -= recover;
        user.Tick();
        Assert.Equal(max, user.GetLifeCount());
        Assert.Equal(max, user.LifeCount);
    }

    [Fact]
    public void ALifeFromAMailIsNotLostAtTheNextCost()
    {
        var user = Start();
        user.LoadData();
        int max = user.GetLifeCount();
        user.CostLife(1);
        // The item brings the count back to max.
        user.AddItem(UserInfoManager.ItemLife, 1);
        user.Tick();
        Assert.Equal(max, user.GetLifeCount());

        user.CostLife(1);
        // The next cost then lands at max − 1, so the mail's life is still counted.
        Assert.Equal(max - 1, user.LifeCount);
    }

    [Fact]
    public void WinningALevelRaisesTheSavedLevelAndGold()
    {
        var user = Start();
        // Saved as level 2, so that loading level 0, which means the saved level, opens level 2.
        user.Info.Level = 2;
        user.SaveData();

        // Level 0: the saved level. Level 2's preset board is won by one swap; seed 1 as in PuzzleLevelTests.
        var play = Host.PuzzlePlay.Start(0, 1);
        Assert.Equal(2, GameLevelManager.CurrentLevel);
        play.Swap(2, 1, 2, 2);
        play.Settle();
        // Without this call the level does not reach GameOver.
        GameMain.Instance.StartLastBonus(); // the LevelComplete panel's button (Lua)
        play.Settle();
        Assert.True(play.Won && play.State == GameState.GameOver);
        Application.Quit();

        user = Start();
        // Level 2 won raises the saved level to 3. The single star comes from the win, since this
        // test adds none.
        Assert.Equal(3, user.Info.Level);
        Assert.True(user.Gold > 0);
        Assert.Equal(1, user.Star);
    }
}
