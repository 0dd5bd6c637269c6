/*
 * Bridges one tutorial action between C# and Lua. Create parses the config string and asks the Lua
 * factory for an action table; Start and OnGameEvent look up and call that table's functions. The
 * static helpers give Lua scripts access to events, block highlighting, click limits and block
 * positions. An action ends when its own finish event, raised by BroadCastActionDone, reaches
 * OnGameEvent.
 */
#region using

using PelviRio;
using Garvora.Lua;
using XLua;
using UnityEngine;

#endregion

#region TutorialAction

[LuaCallCSharp]
public class TutorialAction
{
    #region delegates

    [CSharpCallLua]
    public delegate void StartAction(LuaTable self);

    [CSharpCallLua]
    public delegate bool LuaOnGameEvent(LuaTable self, GameTutorialEvent e);

    [CSharpCallLua]
    public delegate LuaTable LuaActionFactory(string name, int tutorialID, int actionID, string[] param);

    #endregion
    

    #region private fields

    /// <summary>
    /// The Lua table made by the factory; it is passed back as self on every call.
    /// </summary>
    private LuaTable _luaAction;

    #endregion


    #region public properties

    public int TutorialID { get; private set; }
    public int ActionID { get; private set; }

    #endregion
    

    #region public methods

    public static TutorialAction Create(string configStr, int tutorialID, int actionID)
    {
        TutorialConfigString config = TutorialConfigString.Parse(configStr);

        TutorialAction result = new TutorialAction();
        result.TutorialID = tutorialID;
        result.ActionID = actionID;

        // The factory is looked up by path in the Lua global table on each Create, so the Lua
        // TutorialAction module must be loaded before any action is created.
        var factory = LuaManager.EnvInstance.Global.GetInPath<LuaActionFactory>("TutorialAction.CreateInstance");
        result._luaAction = factory(config.className, tutorialID, actionID, config.param.ToArray());
        return result;
    }

    public void Start()
    {
        StartAction startAction = _luaAction.GetInPath<StartAction>("StartAction");
        startAction(_luaAction);
    }

    public bool OnGameEvent(GameTutorialEvent e)
    {
        // A finish event for this exact tutorial and action ends the action without consulting
        // Lua. Any other event, including finish events for other actions, goes to the Lua
        // OnGameEvent.
        if (e is GameTutorialActionFinishEvent)
        {
            var gaef = e as GameTutorialActionFinishEvent;
            if (gaef.TutorialID == TutorialID && gaef.ActionID == ActionID)
                return true;
        }
        var onGameEvent = _luaAction.GetInPath<LuaOnGameEvent>("OnGameEvent");
        return onGameEvent(_luaAction, e);
    }

    public static void BroadCastActionDone(int tutorialID, int actionID, float waitTime)
    {
        // A positive waitTime delays the finish event on the Unity timer; zero or less raises it
        // at once.
        if (waitTime > 0)
        {
            Singleton<UnityTimer>.Instance.StartTimer(waitTime, delegate()
            {
                CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialActionFinishEvent(tutorialID, actionID));
            });
        }
        else
        {
            CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialActionFinishEvent(tutorialID, actionID));
        }
    }

    public static void ShowNodeHighLight(LuaTable highlightBlocks, int length)
    {
        int[] highLightBLock = new int[length];
        for (int i = 0; i < length; i++)
        {
            // Lua arrays are 1-based, so element i comes from key i + 1; the caller must supply
            // the length.
            highLightBLock[i] = highlightBlocks.Get<int, int>(i + 1);
        }

        for (int i = 0; i < highLightBLock.Length; i++)
        {
            var block = PuzzleGameMain.PuzzleScene.CurrentBoard.GetBlock(highLightBLock[i]);
            // The predicate returns true for any block whose index is in the copied array.
            SpliceUtility.Refresh(block, "PuzzleHighLightPan", (blockInstance) =>
            {
                return highLightBLock.Contains(blockInstance.Index);
            });
        }
    }

    public static void HideNodeHighLight()
    {
        SpliceUtility.Clear("PuzzleHighLightPan");
    }

    public static void SetLimitedBlocks(LuaTable highlightBlocks, int length)
    {
        var result = new System.Collections.Generic.List<int>();
        for (int i = 0; i < length; i++)
        {
            result.Add(highlightBlocks.Get<int, int>(i + 1));
        }

        // Replaces the blackboard's click-limited set rather than extending it.
        TutorialBlackBoard.AddLimitedBlocks(result);
    }

    public static void ClearLimitedBlocks()
    {
        TutorialBlackBoard.ClearLimitedBlocks();
    }

    public static void SendTutorialEvent(TutorialEventEnum type)
    {
        var e = new GameTutorialEvent();
        e.TutorialEventType = type;
        CitrusEventManager.instance.Raise(e);
    }
    
    public static Vector3 GetBlockPosition(int index)
    {
        var block = PuzzleGameMain.PuzzleScene.CurrentBoard.GetBlock(index);
        // Returns the world position of the block's scene object.
        return block.SceneBlock.transform.position;
    }

    #endregion
}

#endregion
