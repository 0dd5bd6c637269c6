/*
 * Drives one puzzle level as a Unity scene. Awake sets up the object pools and instantiates five
 * configuration prefabs. Start creates the PuzzleGameMain singleton, loads the level, binds the
 * scene view and starts the game. After that, Update and LateUpdate forward frame time to that
 * singleton. As it changes state, it calls back into OnGameStart, OnGameEnd and the Open*Panel
 * methods, which chain timers, Lua panels and events. The static success and failure routines
 * apply the player-data changes, and LeaveScene tears down timers, tweens, coroutines, pools and
 * the singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using PelviRio;
using SameGame;
using DG.Tweening;
//!!ATTENTION, DO NOT CHANGE THE NAME SPACE, Newly added
using XLua;
using Garvora;
using Garvora.Timer;
using Garvora.Lua;

[LuaCallCSharp(GenFlag.No)]
public class GameMain : UnityScene
{
    /// <summary>
    /// Move is 0, so Timer and Count take 1 and 2; None sits outside that range at -1.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public enum LimitType
    {
        None = -1,
        Move = 0,
        Timer,
        Count,
    }

    static GameMain mSelf;
    /// <summary>
    /// Finds the first loaded GameMain on first use and caches it. If none is loaded it stays null
    /// and the search repeats on the next access. Unity's null check also treats a destroyed
    /// instance as null, so the search runs again after the scene is unloaded.
    /// </summary>
    public static GameMain Instance
    {
        get
        {
            if (mSelf == null)
            {
                mSelf = GameObject.FindObjectOfType<GameMain>();
            }
            return mSelf;
        }
    }

    [SerializeField]
    GamePuzzleScene _gamePuzzleScene;

    /// <summary>
    /// Goes through Instance, so reading it with no GameMain loaded throws a
    /// NullReferenceException.
    /// </summary>
    public static GamePuzzleScene GamePuzzleScene { get { return Instance._gamePuzzleScene; } }
    public Transform TopLayer;
    public Transform ShadowLayer;

    public AnimationCurve MergingItem;
    public float MergingItemDuration = 0.4f;

    public PuzzleSwitchNodeManager SwitchNodeManager { get; private set; }

    /// <summary>
    /// The failure count is raised only when a move was spent this game (HasCostMove). The hidden
    /// parameters are reset last, and the retry flag is passed through to them.
    /// </summary>
    public static void DoWhileLevelFailed(bool retry = false)
    {
        if (SimpleSingleton<PuzzleGameMain>.Instance.HasCostMove)
        {
            Garvora.Construct.UserInfoManager.Instance.FailedAGame(0);
        }
        //更改数据Modify必须放在失败次数之后，否则会出现判定错误
        UserDataInMatchManager.ModifyDataWhileFail();


        GameLevelManager.ResetHiddenParam(false, retry);
    }

    /// <summary>
    /// The level events are sent before IncreaseLevel, so CurrentLevel still names the level just
    /// won. The loop sends one "ad_onlevel" + level event for each matching entry in
    /// AdHelper.LevelIds; winning level 5 with 5 in the list sends "ad_onlevel5". After that the
    /// player gains one life, one star and the coin reward from PuzzleResult.
    /// </summary>
    public static void DoWhileLevelSuccess()
    {
        UserDataInMatchManager.ModifyDataWhileSuccess();
        // 打点
        Debug.LogWarning("打点:关卡胜利");
        Garvora.GarvoraBAHelper.SendEventLevelSuccess();
        AdHelper.ReportEvent("ad_levelup", new KeyValuePair<string, string>("event_value", GameLevelManager.CurrentLevel.ToString()));
        for (int i = 0; i < AdHelper.LevelIds.Length; ++i)
        {
            if (GameLevelManager.CurrentLevel == AdHelper.LevelIds[i])
            {
                AdHelper.ReportEvent("ad_onlevel" + GameLevelManager.CurrentLevel);
            }
        }

        Garvora.Construct.UserInfoManager.Instance.AddLife(1);
        GameLevelManager.IncreaseLevel(false);
        Garvora.Construct.UserInfoManager.Instance.AddStar(1);
        //Token不再是hp，是gold，依据配表
        Garvora.Construct.UserInfoManager.Instance.AddGold(Singleton<Garvora.Construct.ConstructManager>.Instance.PuzzleResult.RewardCoin);
    }

    [SerializeField]
    int ForceLevel = 0;

    [SerializeField]
    bool LoadLevelFromString = false;

    [SerializeField]
    string LevelName = string.Empty;


    private const string DROPPING_CONFIGURATION = "Puzzle/PuzzleConfiguration/DroppingConfiguration";
    private const string ELIMINATE_CONFIGURATION = "Puzzle/PuzzleConfiguration/EliminateConfiguration";
    private const string PLANETARGET_CONFIGURATION = "Puzzle/PuzzleConfiguration/PlaneTargetConfiguration";
    private const string POWER_CONFIGURATION = "Puzzle/PuzzleConfiguration/PowerConfiguration";
    private const string SWITCH_CONFIGURATION = "Puzzle/PuzzleConfiguration/SwitchConfiguration";

    public float ShuffleDitherDelay = 1f;
    public bool Force99Move = false;


    public UnityEngine.GameObject LoadObject(string name)
    {
        return LoadObject(name, Vector3.zero);
    }

    /// <summary>
    /// Returns null when the pool gives back no transform. Spawned objects always use the identity
    /// rotation.
    /// </summary>
    public UnityEngine.GameObject LoadObject(string name, Vector3 pos)
    {
        Transform pt = PoolManager.Spawn(name, pos, Quaternion.identity);
        if (pt != null) { return pt.gameObject; }
        return null;
    }

    /// <summary>
    /// The node must not be null, because its transform is handed back to the pool.
    /// </summary>
    public static void UnloadObject(GameObject node)
    {
        PoolManager.Despawn(node.transform);
    }

    /// <summary>
    /// base.Awake registers this object as the current UnityScene. Every PoolBossEx in Pools is
    /// initialised before the configuration prefabs are created. The less important pools are then
    /// loaded by a coroutine that uses startLoadCD.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        foreach (PoolBossEx pb in Pools)
            PoolManager.Init(pb);

        GameObject.Instantiate(GameAssetManager.LoadAssetSync<GameObject>(DROPPING_CONFIGURATION));
        GameObject.Instantiate(GameAssetManager.LoadAssetSync<GameObject>(ELIMINATE_CONFIGURATION));
        GameObject.Instantiate(GameAssetManager.LoadAssetSync<GameObject>(PLANETARGET_CONFIGURATION));
        GameObject.Instantiate(GameAssetManager.LoadAssetSync<GameObject>(POWER_CONFIGURATION));
        GameObject.Instantiate(GameAssetManager.LoadAssetSync<GameObject>(SWITCH_CONFIGURATION));

        // Read from the serialized scene view, so that object must carry a PuzzleSwitchNodeManager
        // component or this stays null.
        SwitchNodeManager = _gamePuzzleScene.GetComponent<PuzzleSwitchNodeManager>();
        StartCoroutine(PoolManager.LoadUnImportantPoolInternal(unimportantPools, startLoadCD));
    }

    public float coinChangeTime = 1.5f;
    public float startLoadCD = 1f;
    /// <summary>
    /// Clears the pools, asks Unity to unload unreferenced assets, and unloads the asset manager
    /// only if its singleton still exists.
    /// </summary>
    void OnDestroy()
    {
        PoolManager.Clear();
        Resources.UnloadUnusedAssets();
        if (Singleton<GameAssetManager>.Instance != null)
        {
            Singleton<GameAssetManager>.Instance.Unload();
        }
    }

    /// <summary>
    /// Touch creates the singleton, and its Init caches GameMain.Instance as its view. InitLevel
    /// must come before StartGame because StartGame builds the boards from Level.Data. Bind must
    /// also come first so the view is attached when the boards are created.
    /// </summary>
    void Start()
    {
        //临时处理，方便在Scene内存执行该脚本
        SimpleSingleton<PuzzleGameMain>.Instance.Touch();
        SimpleSingleton<PuzzleGameMain>.Instance.InitLevel();

        _gamePuzzleScene.Bind(PuzzleGameMain.PuzzleScene);
        SimpleSingleton<PuzzleGameMain>.Instance.StartGame(_gamePuzzleScene);

        Canvas.ForceUpdateCanvases();

        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// The order matters: timers, tweens and coroutines stop first, then pooled objects are
    /// despawned. TransitionTo(None) matches no case, so it only resets the state before Destroy
    /// raises GameStopEvent and removes the event listener.
    /// </summary>
    public void LeaveScene()
    {
        GameDebug.Log("Leaving Scene...");

        Singleton<UnityTimer>.Instance.ClearALL();

        DOTween.KillAll();
        DOTween.Clear();

        StopAllCoroutines();
        PoolManager.DespawnAll();
        SimpleSingleton<PuzzleGameMain>.Instance.TransitionTo(GameState.None);
        SimpleSingleton<PuzzleGameMain>.Instance.Destroy();
    }

    /// <summary>
    /// PuzzleGameMain calls this on entering Starting. It waits one stored puzzle-frame delta, then
    /// 1.2 on the UnityTimer, then opens the LevelTarget panel. After a further 2 on the logic
    /// timer, which advances on puzzle time, it raises GAME_START_OVER. That event is what lets
    /// PuzzleGameMain leave Starting.
    /// </summary>
    public void OnGameStart()
    {
        PuzzleGameMain.PuzzleScene.LuaInitLevelInspector();
        float targetsTime = PuzzleTimer.deltaTime;

        UnityTimer.Start(this, targetsTime, () =>
        {
            Singleton<UnityTimer>.Instance.StartTimer(1.2f, () =>
            {
                Garvora.Lua.LuaManager.OpenLuaPanel("LevelTarget");
                SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(2, () =>
                {
                    CitrusEventManager.instance.Raise(PuzzleGameMainEvent.CreateEvent(GameEventType.GAME_START_OVER));
                });
            });
        });
    }

    /// <summary>
    /// GAME_END_OVER is handled by PuzzleGameMain: a win opens the level-complete view, anything
    /// else goes to GameOver.
    /// </summary>
    public void OnGameEnd()
    {
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(1, () =>
        {
            CitrusEventManager.instance.Raise(PuzzleGameMainEvent.CreateEvent(GameEventType.GAME_END_OVER));
        });
    }

    /// <summary>
    /// The scene view's LeaveScene is called, not the LeaveScene on this class.
    /// </summary>
    public void OpenSuccessPanel()
    {
        CitrusEventManager.instance.Raise(new GameTutorialEvent()
        {
            TutorialEventType = TutorialEventEnum.WinPuzzleGame,
        });

        // 打开lua success界面
        Garvora.Lua.LuaManager.OpenLuaPanel("SuccessPanel");

        // 关卡胜利统一处理
        DoWhileLevelSuccess();

        // 离开
        GamePuzzleScene.LeaveScene();
    }

    /// <summary>
    /// The bonus coin display is first set to 0 with no duration. It is then given the level's Coin
    /// value with coinChangeTime, which is 1.5 by default.
    /// </summary>
    public void OpenLevelCompleteView()
    {
        GamePuzzleScene.UpdateBonusCoin(0, 0);

        Garvora.Lua.LuaManager.OpenLuaPanel("LevelComplete");

        int levelCoinCount = PuzzleGameMain.Instance.Level.LevelRawData.Coin;
        GamePuzzleScene.UpdateBonusCoin(levelCoinCount, coinChangeTime);
    }

    public void OpenMoreMovePanel()
    {
        Garvora.Lua.LuaManager.OpenLuaPanel("PanelMoreMoves");
    }

    /// <summary>
    /// The failure is recorded first, so LifeCount is read after any life change. With lives left,
    /// the StartLevel panel opens with IsRetry and IsCostLife, and the Lua table is disposed
    /// straight after. With none left, the puzzle is left through a Lua event.
    /// </summary>
    public void OpenRetryPanel()
    {

        DoWhileLevelFailed(true);

        if (Garvora.Construct.UserInfoManager.Instance.LifeCount > 0)
        {
            LuaTable table = Garvora.Lua.LuaManager.Instance.NewTable(false);
            table.Set<string, bool>("IsRetry", true);
            table.Set<string, bool>("IsCostLife", SimpleSingleton<PuzzleGameMain>.Instance.HasCostMove);
            Garvora.Lua.LuaManager.OpenLuaPanel("StartLevel", table);
            Garvora.Lua.LuaManager.SafeDisposeLuaTable(ref table);
        }
        else
        {
            Garvora.Lua.LuaManager.FireLuaEvent("evtLeavePuzzle");
        }
    }

    /// <summary>
    /// Time.timeScale is set from the configuration every frame, so any other code that changes it
    /// is overwritten on the next frame.
    /// </summary>
    void Update()
    {
        Time.timeScale = SwitchConfiguration.Instance.TimeScale;
        SimpleSingleton<PuzzleGameMain>.Instance.Update(Time.deltaTime);
    }

    /// <summary>
    /// Uses the delta that PuzzleTimer stored during this frame's Update, not Unity's delta.
    /// </summary>
    protected virtual void LateUpdate()
    {
        SimpleSingleton<PuzzleGameMain>.Instance.LateUpdate(PuzzleTimer.deltaTime);
    }


    /// <summary>
    /// PuzzleGameMain reacts to this event by entering the LastBonus state.
    /// </summary>
    public void StartLastBonus()
    {
        CitrusEventManager.instance.Raise(PuzzleGameMainEvent.CreateEvent(GameEventType.GAME_COMPLETE_VIEW_SHOW_OVER));
    }

    public bool GetTargetPosition(PuzzleNodeInstance node, out Vector3 pos)
    {
        GameTargetType type = TargetToNodeTypeConfiguration.GetTargetType(node);
        var res = GetTargetPosition(type, out pos);
        return res;
    }

    /// <summary>
    /// Returns false and a zero position when the target type has no index or its remaining count
    /// is 0 or less. Otherwise the index selects an entry in LevelInspectorManager.LevelTargetsPos.
    /// </summary>
    public bool GetTargetPosition(GameTargetType type, out Vector3 pos)
    {
        PuzzleSceneInstance scene = PuzzleGameMain.PuzzleScene;
        int index = scene.GetTargetIndex(type);
        if (index < 0 || scene.GetTargetCount(type) <= 0)
        {
            pos = Vector3.zero;
            return false;
        }
        pos = RuntimeSingleton<LevelInspectorManager>.Instance.LevelTargetsPos[index].position;
        return true;
    }

    public Vector2 GetBlockSize(int scene = 0)
    {
        return _gamePuzzleScene.BlockGrids.cellSize;
    }

    /// <summary>
    /// One effect root is kept per key. Each is created on first request as a child of TopLayer's
    /// second child (index 1), so TopLayer needs at least two children. SetParent with false keeps
    /// the new object's local transform values.
    /// </summary>
    System.Collections.Generic.Dictionary<string, Transform> mEffRoots = new System.Collections.Generic.Dictionary<string, Transform>();

    public Transform GetPopEffLayer(string key = "default")
    {
        if (mEffRoots.ContainsKey(key)) { return mEffRoots[key]; }
        GameObject gObj = new GameObject(key);
        gObj.transform.SetParent(TopLayer.GetChild(1), false);
        mEffRoots.Add(key, gObj.transform);
        return gObj.transform;
    }
}
