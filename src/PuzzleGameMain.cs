/*
 * Runs the puzzle's logic state machine as a singleton: None, Starting, Prepare, Running, Ending,
 * then LastBonus on a win, and GameOver. GameMain drives it each frame, and it in turn updates the
 * puzzle timer, the logic timer, the coroutine runner and the scene. Some transitions happen
 * directly, while others wait for events raised from GameMain's delayed callbacks. A won level
 * goes EndGame, Ending, GAME_END_OVER, the level-complete view, GAME_COMPLETE_VIEW_SHOW_OVER and
 * then LastBonus.
 */
using UnityEngine;
using SameGame;
using PelviRio;
//!!ATTENTION, DO NOT CHANGE THE NAME SPACE, Newly added
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class PuzzleGameMain : SimpleSingleton<PuzzleGameMain>
{
    public PuzzleGameLevel Level = null;

    PuzzleGameStatistics _gameStatistics = new PuzzleGameStatistics();
    readonly PuzzleSceneInstance _SceneInstance = new PuzzleSceneInstance();

    private GameMain _view;

    public static PuzzleGameStatistics GameStatistics { get { return Instance._gameStatistics; } }
    public static PuzzleSceneInstance PuzzleScene { get { return Instance._SceneInstance; } }

    GameState _state = GameState.None;
    bool _isGameStartOver = false;
    bool _isForceEndGame = false;

    public GameState State { get { return _state; } }

    public int UsedBoost { get; set; }
    public bool HasUsedBoost { get { return UsedBoost != 0; } }
    public bool HasCostMove { get; set; }

    /// <summary>
    /// GameMain must already exist when the singleton is first created, because Init caches it as
    /// the view.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        SimpleSingleton<PuzzleTimer>.Instance.Touch();
        SimpleSingleton<UnityLogicTimer>.Instance.Touch();
        SimpleSingleton<GarvoraCoroutine>.Instance.Touch();

        // The seed comes from the millisecond part of the clock, so it is in the range 0 to 999.
        // Both random generators get the same value, which is also stored in the statistics.
        uint seedInt = (uint)System.DateTime.Now.Millisecond;
        GarvoraRandom.InitState(seedInt, seedInt);
        NodeFactory.InitState(seedInt, seedInt);
        _gameStatistics.GameMainInfo.StartSeed = seedInt;

        CitrusEventManager.instance.AddListener<PuzzleGameMainEvent>(OnGameEvent);

        _view = GameMain.Instance;
    }

    public void InitLevel()
    {
        this.Level = new PuzzleGameLevel();
        Level.InitCurrentLevel();
    }
    

    /// <summary>
    /// Resets and rebuilds the boards from Level.Data, so InitLevel must have run first. It hands
    /// the boards to the view and enters Starting, which in turn calls GameMain.OnGameStart.
    /// </summary>
    public void StartGame(GamePuzzleScene sceneView)
    {
        _SceneInstance.ResetBoards();
        PuzzleBoard[] puzzleBoards = _SceneInstance.InitLevel(sceneView, Level.Data);

        sceneView.InitScene(puzzleBoards);

        _SceneInstance.OnStartGame();

        CitrusEventManager.instance.Raise(GameStartEvent.Event);

        TransitionTo(GameState.Starting);

        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LevelStart);
    }

    public override void Destroy()
    {
        CitrusEventManager.instance.Raise(new GameStopEvent());
        //应放在销毁之前，否则由于监听被移除，OnStopEvent中的部分逻辑就无法执行

        SimpleSingleton<PuzzleTimer>.Instance.Destroy();
        SimpleSingleton<UnityLogicTimer>.Instance.Destroy();
        SimpleSingleton<GarvoraCoroutine>.Instance.Destroy();

        PopsicleGenerator.Clear();

        CitrusEventManager.instance.RemoveListener<PuzzleGameMainEvent>(OnGameEvent);

        base.Destroy();




    }
	
	/// <summary>
	/// PuzzleTimer advances first so that every later read of PuzzleTimer.time and deltaTime in
	/// this frame sees the new values. The scene is updated only in the states that CanUpdateScene
	/// allows.
	/// </summary>
	public void Update(float deltaTime)
    {
        SimpleSingleton<PuzzleTimer>.Instance.Update(deltaTime);
        if (CanUpdateScene())
        {
            _SceneInstance.Update(deltaTime);
        }

        SimpleSingleton<UnityLogicTimer>.Instance.Update(PuzzleTimer.deltaTime, PuzzleTimer.time);
        SimpleSingleton<GarvoraCoroutine>.Instance.Update(PuzzleTimer.time);

        switch (_state)
        {
            case GameState.None:
                break;
            // While all blocks are idle, the pools prepare one step of instances each frame. The
            // state moves to Prepare only once GAME_START_OVER has arrived and the scene view has
            // stopped navigating.
            case GameState.Starting:
                //hack: 啰嗦的逻辑用于触发对象池生成对象
                if (_gameStatistics.AllBlocksIdle)
                {
                    PoolManager.PrepareWantedInstanceOneStep();
                }
                if (_isGameStartOver && !_SceneInstance.SceneView.IsNavigating())
                {
                    TransitionTo(GameState.Prepare);
                }
                break;
            case GameState.Prepare:
                break;
            case GameState.Running:
                break;
            case GameState.Ending:
                break;
            case GameState.LastBonus:
                break;
            case GameState.GameOver:
                break;
            default:
                break;
        }
    }
    public void LateUpdate(float deltaTime)
    {
        if (CanUpdateScene())
        {
            _SceneInstance.LateUpdate(deltaTime);
        }
    }

    /// <summary>
    /// The state is stored before its side effects run. Prepare enters Running from the boost
    /// callback, which can happen within this same call. GameOver picks the retry panel after a
    /// forced end, the success panel after a win, and the more-moves panel otherwise.
    /// </summary>
    public void TransitionTo(GameState state)
    {
        _state = state;
        switch (state)
        {
            case GameState.Starting:
                _view.OnGameStart();
                break;
            case GameState.Prepare:
                _SceneInstance.PuzzleBoostMag.PrepareBoost(() => 
                {
                    TransitionTo(GameState.Running);
                });
                break;
            case GameState.Running:
                CitrusEventManager.instance.Raise(new GameTutorialEvent()
                {
                    TutorialEventType = TutorialEventEnum.EnterPuzzleGame,
                });
                break;
            case GameState.Ending:
                _view.OnGameEnd();
                break;
            case GameState.LastBonus:
                {
                    SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(LastBonusHelper.DoLastBonus(_SceneInstance.CurrentBoard, NodeFactory.CreateItemFromNormal));
                }
                break;
            case GameState.GameOver:
                if (_isForceEndGame)
                {
                    _view.OpenRetryPanel();
                }
                else if (Level.TrueForWin)
                {
                    _view.OpenSuccessPanel();
                }
                else
                {
                    _view.OpenMoreMovePanel();
                }
                break;
        }
    }

    /// <summary>
    /// _isGameStartOver is only ever set here and never cleared.
    /// </summary>
    private void OnGameEvent(PuzzleGameMainEvent e)
    {

        switch (e.EventType)
        {
            case GameEventType.GAME_START_OVER:
                //验证初始化问题
                _isGameStartOver = true;
                break;
            case GameEventType.GAME_END_OVER:
                if (Level.TrueForWin)
                {
                    _view.OpenLevelCompleteView();
                }
                else
                {
                    TransitionTo(GameState.GameOver);
                }
                break;
            case GameEventType.GAME_COMPLETE_VIEW_SHOW_OVER:
                TransitionTo(GameState.LastBonus);
                break;
        }
    }

    /// <summary>
    /// Clicks are allowed only while Running, with moves left, and while the scene is not busy.
    /// </summary>
    public bool CanPlayerClick()
    {
        if (State != GameState.Running) { return false; }
        if (Level.ReachLimit()) { return false; }
        if (_SceneInstance.IsBusy()) { return false; }
        return true;
    }

    /// <summary>
    /// Only the Running state moves to Ending, but the win or fail event is raised whatever the
    /// current state is.
    /// </summary>
    public void EndGame()
    {
        if(_state == GameState.Running)
        {
            TransitionTo(GameState.Ending);
        }
        if(Level.TrueForWin)
        {
            CitrusEventManager.instance.Raise(GameEndEvent.WinEvent);
        }
        else
        {
            CitrusEventManager.instance.Raise(GameEndEvent.FailEvent);
        }
    }
    public bool IsGameEnd()
    {
        return State == GameState.Ending || State == GameState.LastBonus || State == GameState.GameOver;
    }
    /// <summary>
    /// GameOver is the only state shown that is not allowed here.
    /// </summary>
    public bool CanUpdateScene()
    {
        return _state == GameState.None
            || _state == GameState.Starting
            || _state == GameState.Prepare
            || _state == GameState.Running
            || _state == GameState.Ending
            || _state == GameState.LastBonus
            || _state == GameState.ReStarting;
    }

    public void AddMoveStep(int step)
    {
        Level.AddLimitCounter(GameMain.LimitType.Move, step);
    }

    /// <summary>
    /// A quick quit records the failure but changes no state. A retry sets the forced flag and
    /// enters GameOver, which opens the retry panel, and that panel records the failure itself.
    /// </summary>
    public void ForceEndGame(bool quickQuit)
    {
        if (quickQuit)
        {
            Garvora.GarvoraBAHelper.SendEventLevelFailed("Click Settings Quit");
            GameMain.DoWhileLevelFailed();
        }
        else
        {
            Garvora.GarvoraBAHelper.SendEventLevelFailed("Click Settings Retry");
            _isForceEndGame = true;
            TransitionTo(GameState.GameOver);
        }

    }
}

public class PuzzleGameMainEvent : CitrusGameEvent
{
    public GameEventType EventType;

    public static PuzzleGameMainEvent CreateEvent(GameEventType eventType)
    {
        PuzzleGameMainEvent e = new PuzzleGameMainEvent();
        e.EventType = eventType;
        return e;
    }
}
