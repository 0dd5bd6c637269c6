/*
 * Event types for the game flow, all deriving from CitrusGameEvent. Start, switch-fail and the two
 * end outcomes are shared static instances, so every sender hands out the same object.
 */
using PelviRio;
using UnityEngine;

public class GameStartEvent : CitrusGameEvent
{
    public static GameStartEvent Event = new GameStartEvent();
}

public class GameIdleEvent : CitrusGameEvent
{
}

public class GameClickGarvoraEvent : CitrusGameEvent
{
    public int switchFrom;
    public int switchTo;
}

public class GameSwitchFailEvent : CitrusGameEvent
{
    public static GameSwitchFailEvent Event = new GameSwitchFailEvent();
}

public class GameEndEvent : CitrusGameEvent
{
    public bool IsWin = false;

    public static GameEndEvent WinEvent;
    public static GameEndEvent FailEvent;

    /// <summary>
    /// Builds the two shared end events once; only IsWin tells them apart.
    /// </summary>
    static GameEndEvent()
    {
        WinEvent = new GameEndEvent() { IsWin = true };
        FailEvent = new GameEndEvent() { IsWin = false };
    }
}

public class GameStopEvent : CitrusGameEvent
{
}

public class GameRestartEvent : CitrusGameEvent
{
}
