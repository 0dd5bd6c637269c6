/// <summary>
/// Three enums: the game's lifecycle states, counting up from None = 0; the game event types; and
/// the tutorial event names.
/// </summary>
public enum GameState
{
    None = 0,
    Starting,
    Prepare,
    Running,
    Ending,
    LastBonus,
    GameOver,
    ReStarting,
}

public enum GameEventType
{
    GAME_START_OVER,
    GAME_END_OVER,
    GAME_COMPLETE_VIEW_SHOW_OVER,
}

public enum TutorialEventEnum
{
    TutorialStart,
    TutorialFinished,
    ActionFinished,
    PopHappend,
    PuzzleIdle,
    ScreenPlayFinished,
    ComicFinished,
    OnSwitchToBoard,
    WinPuzzleGame,
    EnterPuzzleGame,
    EnterConstructGame,
    GameStart,
}
