/*
 * Writes the outcome of a puzzle into the shared PuzzleResult on ConstructManager when a puzzle
 * ends, then calls Lua to reset the more-moves panel index. The fail and success paths update the
 * same fields in opposite ways, so a streak of one kind resets the other. Lua functions are looked
 * up by path on each call and skipped silently when absent.
 */
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;

public class UserDataInMatchManager
{
    /// <summary>
    /// 这个是游戏的时候的账号数据。游戏失败和成功的时候写入。
    /// </summary>
    public static void ModifyDataWhileFail()
    {
        // The result is recorded before the Lua reset runs.
        RecordFailDataToConstruct();
        ResetMoreMovePanelIndex();
    }

    public static void ModifyDataWhileSuccess()
    {
        RecordSuccessDataToConstruct();
        ResetMoreMovePanelIndex();
    }

    /// <summary>
    /// 每次增加步数都会被调用
    /// </summary>
    public static void RecordDataWhileAddMove()
    {
        // Looked up on every call; if the Lua path is not defined, nothing happens.
        var method = LuaManager.Global.GetInPath<System.Action>("ClassPanelMoreMoves.AddIndex");
        if(method == null)
        {
            return;
        }
        method();
    }

    /// <summary>
    /// 记录数据在 PuzzleConstruct 内
    /// </summary>
    private static void RecordFailDataToConstruct()
    {
        var reulst = ConstructManager.Instance.PuzzleResult;
        reulst.IsSuccess = false;
        // A failure ends any success streak and extends the failure streak by one.
        reulst.ContinuousSuccessCount = 0;

        reulst.IsFail = true;
        reulst.ContinuousFailCount++;

        reulst.MovesLeft = 0;
        reulst.GetManyCoin = false;
        // The remaining target count is read from the current scene at the moment of failure.
        reulst.TargetCountLeft = PuzzleGameMain.PuzzleScene.GetLeftTargetsCount();

    }

    private static void RecordSuccessDataToConstruct()
    {
        var result = ConstructManager.Instance.PuzzleResult;
        result.IsSuccess = true;
        result.ContinuousSuccessCount++;

        result.IsFail = false;
        result.ContinuousFailCount = 0;

        // Moves left come from the level's limit counter, while TargetCountLeft is fixed at 0 on
        // success.
        result.MovesLeft = SimpleSingleton<PuzzleGameMain>.Instance.Level.GetLimitCounter();
        result.GetManyCoin = false;
        result.TargetCountLeft = 0;
    }

    private static void ResetMoreMovePanelIndex()
    {
        var method = LuaManager.Global.GetInPath<System.Action>("ClassPanelMoreMoves.ResetIndex");
        if(method == null)
        {
            return;
        }
        method();
    }
}
