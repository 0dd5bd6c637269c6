/*
 * Plays music through a PlayBGM component on a new object, pops nodes in a puzzle, changes the
 * saved music volume and spawns pooled sounds. It then compares the recorded event names, banks
 * and switches, in order. Tests that need empty records begin with EngineLoop.Reset. The first
 * test clears the posted events after the puzzle start, so only the swap's sounds remain.
 */
using System.Linq;
using Garvora.Construct;
using Host;
using PelviRio;
using UnityEngine;
using Xunit;

// Sounds go to the Wwise stand-in, which records the events, banks and switches the game sets.
[Collection("Engine")]
public class AudioTests
{
    static string[] Posted() => AkSoundEngine.PostedEvents.Select(e => e.eventName).ToArray();

    /// <summary>
    /// The component gets its path as it is added, and one engine step runs it, so its events are
    /// posted before the method returns.
    /// </summary>
    static void PlayBgm(string path)
    {
        new GameObject("PlayBGM").AddComponent<PlayBGM>().bgm = path;
        EngineLoop.Step();
    }

    [Fact]
    public void PoppingNodesInThePuzzleScenePostsTheMatchSounds()
    {
        var play = PuzzlePlay.Start(3, 1);
        Assert.Contains("Play_Match_BGM_Container", Posted());
        AkSoundEngine.PostedEvents.Clear();

        play.Swap(2, 1, 2, 2);
        play.Settle();

        Assert.Contains("Play_SFX_elementMatch", Posted());
        Assert.Contains("Play_SFX_elementFall", Posted());
    }

    [Fact]
    public void MatchMusicLoadsTheMatchBankAndSetsItsSwitchesAndConstructMusicTheMainOne()
    {
        EngineLoop.Reset();
        PlayBgm("BGM_Match");
        Assert.Equal(new[] { "Match" }, AkBankManager.LoadedBanks);
        // The switches are compared exactly as the game sets them and in the order it sets them.
        Assert.Equal(new[] { "Common_Match Normal", "Difficult_Match Normal", "Level Commnon" },
            AkSoundEngine.Switches.Select(s => s.switchGroup + " " + s.switchState));
        Assert.Equal(new[] { "Play_Match_BGM_Container" }, Posted());

        // Changing to the main music stops the match container and leaves Main as the only loaded
        // bank.
        PlayBgm("BGM_Main");
        Assert.Equal(new[] { "Main" }, AkBankManager.LoadedBanks);
        Assert.Equal(new[] { "Play_Match_BGM_Container", "Stop_Match_BGM_Container", "Play_Main_BGM" }, Posted());
    }

    [Fact]
    public void MusicVolumeZeroInTheSettingsPausesTheMusicAndMutesTheSounds()
    {
        EngineLoop.Reset();
        // The instance is destroyed before and after saving, so a fresh instance must read the
        // volume back from storage rather than keep it in memory.
        UserInfoManager.Instance.Destroy();
        UserInfoManager.Instance.Setting.MusicVolume = 0f;
        UserInfoManager.Instance.Setting.SaveMusicVolume();
        UserInfoManager.Instance.Destroy();
        try
        {
            // Reading the config and then the data brings the saved volume back into the audio
            // manager.
            UserInfoManager.Instance.InitConfig();
            UserInfoManager.Instance.LoadData();
            Assert.Equal(0f, AudioManager.Instance.GetVolume(AudioType.Bgm));

            PlayBgm("BGM_Match");
            // At volume 0 the music still starts, but it is paused and sound is muted straight
            // after.
            Assert.Equal(new[] { "Play_Match_BGM_Container", "Pause_Music", "Mute_Sound" }, Posted());
        }
        finally
        {
            // Clears the saved volume so that later tests start with the default.
            UserInfoManager.Instance.Setting.ClearMusicVolume();
            UserInfoManager.Instance.Destroy();
        }
    }

    // A fresh engine with a pool that takes in prefabs it was not given.
    static void NewPool()
    {
        EngineLoop.Reset();
        var pool = new GameObject("PoolBoss");
        // Adding the component while the object is inactive sets the flag before the pool wakes;
        // activating the object afterwards starts the pool with missing prefabs allowed.
        pool.SetActive(false);
        pool.AddComponent<PoolBoss>().autoAddMissingPoolItems = true;
        pool.SetActive(true);
    }

    [Fact]
    public void APositionalSoundFollowsItsTargetAndDespawnsAfterItsTime()
    {
        NewPool();
        CommonPrefabs.Register();
        // The sound is expected at the target's x and y and at the camera's z of -10, so a camera
        // named GameCamera is set up under UIRoot.
        var camera = new GameObject("GameCamera");
        camera.transform.SetParent(new GameObject("UIRoot").transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var target = new GameObject("Person");

        var sound = Singleton<ConstructManager>.Instance.GetAudioGameObject(target, 1f);
        target.transform.position = new Vector3(3f, 4f, 0f);
        EngineLoop.Step();
        Assert.Equal(new Vector3(3f, 4f, -10f), sound.transform.position);
        Assert.True(sound.gameObject.activeSelf);

        // After one second of frames, matching the 1f given above, the pooled sound has been
        // despawned and is inactive.
        EngineLoop.Run(1f);
        Assert.False(sound.gameObject.activeSelf);
    }

    // Clones are named "<prefab> (Clone N)"; a prefab's own name may hold " (" too.
    [Fact]
    public void ACloneOfAPrefabWithABracketInItsNameGoesBackToItsOwnPool()
    {
        NewPool();
        var prefab = new GameObject("Sound (3D)");

        // Despawning must match the clone to the prefab "Sound (3D)" rather than to a name cut at
        // its first " (", so the pool counts only one prefab.
        var clone = PoolBoss.SpawnInPool(prefab.transform, Vector3.zero, Quaternion.identity);
        PoolBoss.Despawn(clone);

        Assert.Equal(1, PoolBoss.PrefabCount);
        Assert.False(clone.gameObject.activeSelf);
    }
}
