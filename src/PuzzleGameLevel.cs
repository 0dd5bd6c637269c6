//!!ATTENTION, DO NOT CHANGE THE NAME SPACE, Newly added
using XLua;
using UnityEngine;

/// <summary>
/// Holds the state of one level: the arrangement entry and level asset, the moves left, the score
/// and the win flag. PuzzleGameMain.InitLevel creates a new instance for each level.
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class PuzzleGameLevel
{

    public int PlayerRoundCounter = 0;
    int gameScore;
    private int endScore;
    private GameData _Data;

    protected bool mTrueForWin;

    protected int mCurrentSubLevel;
    public int GameScore { get { return gameScore; } }
    public bool PreWin = false;


    public GameData Data { get { return _Data; } }
    public int LeftStep
    {
        get;
        private set;
    }
    public LevelArrangeData.LevelArrangeItem LevelRawData
    {
        get;
        private set;

    }

    public bool TrueForWin { get { return mTrueForWin; } }

    /// <summary>
    /// A positive MoveStep in the arrangement entry wins over the asset's own value. For example,
    /// arrangement 0 and asset 25 give 25 moves, while arrangement 30 gives 30. Force99Move
    /// overrides both with 99.
    /// </summary>
    public void InitCurrentLevel()
    {
        LevelRawData = SimpleSingleton<GameLevelManager>.Instance.LoadCurrentLevel();
        _Data = LevelRawData.LevelAsset;

        LeftStep = LevelRawData.MoveStep <= 0 ? _Data.MoveStep : LevelRawData.MoveStep;

        if (GameMain.Instance.Force99Move)
        {
            LeftStep = 99;
        }
    }

    /// <summary>
    /// Works like InitCurrentLevel but loads GameLevelManager.FixedCurrentLevel instead of the
    /// current level.
    /// </summary>
    public void InitFixedCurrentLevel()
    {
        LevelRawData = SimpleSingleton<GameLevelManager>.Instance.LoadLevel(GameLevelManager.FixedCurrentLevel);
        _Data = LevelRawData.LevelAsset;

        LeftStep = LevelRawData.MoveStep <= 0 ? _Data.MoveStep : LevelRawData.MoveStep;

        if (GameMain.Instance.Force99Move)
        {
            LeftStep = 99;
        }
    }

    #region Score Puzzle.Level.AddScore
    public void AddScore(int addScore)
    {
        gameScore += addScore;
    }
    /// <summary>
    /// Pays out the remaining end score in portions, using integer division. With endScore 100 and
    /// move 3, this returns 33 and leaves 67. Any move value below 1 counts as 1, which pays out
    /// everything that is left.
    /// </summary>
    public int GetStepEndScore(int move = 1)
    {
        if (move < 1) { move = 1; }
        int stepScore = endScore / move;
        endScore -= stepScore;
        AddScore(stepScore);
        return stepScore;
    }
    #endregion

    /// <summary>
    /// The win flag must be set before PuzzleGameMain.EndGame runs, because it reads TrueForWin to
    /// choose between the win and fail events. The failure counter is reset only on a win.
    /// </summary>
    public void EndGame(bool b)
    {
        mTrueForWin = b;
        SimpleSingleton<PuzzleGameMain>.Instance.EndGame();

        SetFailedTime(b);
    }

    private void SetFailedTime(bool win)
    {
        if (win)
        {
            Garvora.Construct.UserInfoManager.Instance.Info.FailedTime = 0;
        }
    }

    #region Limit Amount
    public int GetLimitCounter()
    {
        return LeftStep;
    }

    /// <summary>
    /// A negative value adds moves. The first positive spend in a game costs one life, and
    /// HasCostMove stops any further life cost in that game. Lua always gets the new remaining
    /// count through evtLuaStepChanged.
    /// </summary>
    public void AddLimitCounter(GameMain.LimitType type, int value)
    {
        LeftStep -= value;
        //用掉了移动次数
        if (value > 0)
        {

            if (!SimpleSingleton<PuzzleGameMain>.Instance.HasCostMove)
            {
                Garvora.Construct.UserInfoManager.Instance.CostLife(1);
            }
            SimpleSingleton<PuzzleGameMain>.Instance.HasCostMove = true;
        }

        LuaTable table = Garvora.Lua.LuaManager.Instance.NewTable(false);
        table.Set<string, int>("Count", this.LeftStep);
        Garvora.Lua.LuaManager.FireLuaEvent("evtLuaStepChanged", table);
        Garvora.Lua.LuaManager.SafeDisposeLuaTable(ref table);
    }

    /// <summary>
    /// True once the moves left drop to zero or below.
    /// </summary>
    public bool ReachLimit()
    {
        return LeftStep <= 0;
    }
    #endregion
}

[System.Serializable]
public class SubLevelData
{
    public Rect Rect;
    public System.Collections.Generic.List<LevelData.LevelTarget> Targets = new System.Collections.Generic.List<LevelData.LevelTarget>();
}
