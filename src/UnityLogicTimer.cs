/*
 * Game-clock timer singleton: callbacks are scheduled against PuzzleTimer.time instead of engine
 * time, and storing, cancelling and firing them is left to a private UnityTimerWorker. That worker
 * only advances when Update is called with the current game time.
 */
using PelviRio;
using XLua;

/// <summary>
/// 配合游戏逻辑的计时器
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class UnityLogicTimer : SimpleSingleton<UnityLogicTimer>
{
    private UnityTimerWorker _worker = new UnityTimerWorker();

    /// <summary>
    /// 开启一个计时器。数秒后执行回调。
    /// </summary>
    /// <param name="seconds"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public int StartTimer(float seconds, Callback action)
    {
        // The returned ID is what StopTimer expects.
        return _worker.StartTimer(PuzzleTimer.time, seconds, action);
    }

    /// <summary>
    /// 开启计时器。数秒后执行回调。
    /// </summary>
    /// <param name="seconds"></param>
    /// <param name="executeNowWithZeroDelay">如果seconds==0，是否立即执行</param>
    /// <param name="action"></param>
    public void StartTimer(float seconds, bool executeNowWithZeroDelay, Callback action)
    {
        // Only a delay of zero or less counts as zero here, and then the callback runs
        // synchronously. Otherwise the ID is discarded, so such a timer can only be removed by
        // ClearALL.
        if (executeNowWithZeroDelay && seconds < float.Epsilon)
        {
            action();
        }
        else
        {
            _worker.StartTimer(PuzzleTimer.time, seconds, action);
        }
    }

    /// <summary>
    /// 停止计时器
    /// </summary>
    /// <param name="timerID"></param>
    public void StopTimer(int timerID)
    {
        _worker.StopTimer(timerID);
    }

    /// <summary>
    /// 清空所有计时器
    /// </summary>
    public void ClearALL()
    {
        _worker.ClearAll();
    }

    /// <summary>
    /// update 调用
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <param name="current"></param>
    /// <remarks>
    /// 为了便于录像重演，计时器使用puzzle上的计时器实现。
    /// </remarks>    
    public void Update(float deltaTime, float current)
    {
        _worker.Update(deltaTime, current);
    }

    public override void Destroy()
    {
        base.Destroy();
        // Pending and scheduled callbacks are dropped so none fire after destruction.
        ClearALL();
    }
}
