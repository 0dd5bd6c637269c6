/*
 * Defines the tutorial events raised through the event manager. Every subclass sets
 * TutorialEventType in its constructor, so listeners, including Lua conditions, can tell events
 * apart by that field. Some constructors also report tutorial progress to analytics.
 */
using PelviRio;
using Puzzle;
using UnityEngine;
using Garvora;
using XLua;

[LuaCallCSharp]
public class GameTutorialEvent : CitrusGameEvent
{
    public TutorialEventEnum TutorialEventType;
}


[LuaCallCSharp]
public class GameTutorialStartEvent : GameTutorialEvent
{
    public readonly int TutorialID;
    public GameTutorialStartEvent(int tutorialID, bool isMainTutorial)
    {
        // Begin is reported only for a main tutorial, and it happens at construction, so creating
        // the event reports it even if the event is never raised.
        TutorialEventType = TutorialEventEnum.TutorialStart;
        TutorialID = tutorialID;
        if (isMainTutorial)
        {
            GarvoraBAHelper.SendEventTutorialBegin(TutorialID);
        }
    }
}

[LuaCallCSharp]
public class GameTutorialFinishEvent : GameTutorialEvent
{
    public readonly int TutorialID;

    public GameTutorialFinishEvent(int tutorialID)
    {
        TutorialEventType = TutorialEventEnum.TutorialFinished;
        TutorialID = tutorialID;
        // Unlike the start event, end is reported for every tutorial.
        GarvoraBAHelper.SendEventTutorialEnd(TutorialID);
    }
}

public class GameTutorialActionFinishEvent : GameTutorialEvent
{
    public readonly int TutorialID;
    public readonly int ActionID;

    /// <summary>
    /// TutorialAction.OnGameEvent matches both ids, so exactly one action is finished.
    /// </summary>
    public GameTutorialActionFinishEvent(int tutorialID, int actionID)
    {
        TutorialEventType = TutorialEventEnum.ActionFinished;
        TutorialID = tutorialID;
        ActionID = actionID;
    }
}

public class GameTutorialPopEvent : GameTutorialEvent
{
    /// <summary>
    /// A shared instance lets this data-free event be raised repeatedly without allocating a new
    /// one.
    /// </summary>
    public static readonly GameTutorialPopEvent Instance = new GameTutorialPopEvent();

    public GameTutorialPopEvent()
    {
        TutorialEventType = TutorialEventEnum.PopHappend;
    }
}

public class GameTutorialIdleEvent : GameTutorialEvent
{
    /// <summary>
    /// Shared like the pop event, since it carries no data beyond its type.
    /// </summary>
    public static readonly GameTutorialIdleEvent Instance = new GameTutorialIdleEvent();

    public GameTutorialIdleEvent()
    {
        TutorialEventType = TutorialEventEnum.PuzzleIdle;
    }
}

[LuaCallCSharp]
public class GameScreenPlayFinishedEvent : GameTutorialEvent
{
    /// <summary>
    /// Carries the finished screen play's name for listeners to compare.
    /// </summary>
    public string screenPlayName;
    public GameScreenPlayFinishedEvent(string screenPlayName)
    {
        TutorialEventType = TutorialEventEnum.ScreenPlayFinished;
        this.screenPlayName = screenPlayName;
    }
}

public class GameComicFinishedEvent : GameTutorialEvent
{
    public string comicName;
    public GameComicFinishedEvent(string comicName)
    {
        TutorialEventType = TutorialEventEnum.ComicFinished;
        this.comicName = comicName;
    }
}

[LuaCallCSharp]
public class GameTutorialSwitchBoardEvent : GameTutorialEvent
{
    public int LevelID;
    public int BoardID;

    public GameTutorialSwitchBoardEvent(int levelID, int boardID)
    {
        TutorialEventType = TutorialEventEnum.OnSwitchToBoard;
        LevelID = levelID;
        BoardID = boardID;
    }
}
