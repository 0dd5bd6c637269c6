/*
 * Runs iterator-based coroutines that are stepped by hand: the caller passes the current time into
 * Update, and a GarvoraWaitForSeconds yield postpones a coroutine's next step. StartCoroutine runs
 * the first step at once against PuzzleTimer.time and, if the coroutine is not finished, parks it
 * in a pending map. Each Update first merges pending starts, then applies pending stops, then
 * advances every coroutine whose executeTime has been reached. Starts and stops are deferred this
 * way so a step can start or stop other coroutines without changing the dictionary being
 * enumerated. The GarvoraCoroutineIndex is both the handle returned to callers and the coroutine's
 * wake time.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 模拟协程索引
/// </summary>
public class GarvoraCoroutineIndex
{
	/// <summary>
	/// 当前协程下次执行时间
	/// </summary>
	public float executeTime = 0.0f;
}

/// <summary>
/// 等待指定时间
/// </summary>
public class GarvoraWaitForSeconds 
{
	/// <summary> 等待间隔（可以有误差）</summary>
	public readonly float seconds;

	public GarvoraWaitForSeconds(float interval)
	{
		seconds = interval;
	}
}

/// <summary>
/// 用bingocoroutine替代unity自带的协程
/// </summary>
public class GarvoraCoroutine : SimpleSingleton<GarvoraCoroutine>
{
    private Dictionary<GarvoraCoroutineIndex, IEnumerator> _pendingAddList = new Dictionary<GarvoraCoroutineIndex, IEnumerator>();

    private List<GarvoraCoroutineIndex> _pendingStopList = new List<GarvoraCoroutineIndex>(); 

    private Dictionary<GarvoraCoroutineIndex, IEnumerator> _list = new Dictionary<GarvoraCoroutineIndex, IEnumerator>();

    private List<GarvoraCoroutineIndex> _finishedList = new List<GarvoraCoroutineIndex>();

    /// <summary>
    /// 启动协程
    /// </summary>
    /// <param name="itor"></param>
    /// <returns></returns>
    public GarvoraCoroutineIndex StartCoroutine(IEnumerator itor)
    {
        var index = new GarvoraCoroutineIndex();

        var corutine = new KeyValuePair<GarvoraCoroutineIndex, IEnumerator>(index, itor);
        // The first step runs synchronously, so code up to the first yield executes before
        // StartCoroutine returns; an iterator that yields nothing finishes here and is never
        // queued.
        var finished = ExecuteForOneStep(corutine, PuzzleTimer.time);

        if (!finished)
        {
            _pendingAddList.Add(index, itor);
        }

        return index;
    }

    /// <summary>
    /// 停止协程
    /// </summary>
    /// <param name="index"></param>
    public void StopCoroutine(GarvoraCoroutineIndex index)
    {
        // A coroutine not yet merged is dropped at once, while one already in _list is only
        // removed at the start of the next Update, before any stepping.
        _pendingAddList.Remove(index);
        if (_list.ContainsKey(index))
        {
            _pendingStopList.Add(index);
        }
    }

    /// <summary>
    /// 每帧调用
    /// </summary>
    /// <remarks>
    /// 用bingo coroutine替换unity coroutine时，
    /// 代码块一般在帧尾执行(LateUpdate())，
    /// 并以unity的Time.time为真实时间参照
    /// </remarks>
    public void Update(float currentTime)
    {
        // Every start creates a fresh index, so merging into _list never meets a duplicate key.
        PushPendingToList();
        RemovePendingStop();

        var it = _list.GetEnumerator();
        while (it.MoveNext())
        {
            //clear所有已完成或者终止的协程
            if (ExecuteForOneStep(it.Current, currentTime))
                _finishedList.Add(it.Current.Key);
        }

        // Finished entries are removed after the loop because removing from a Dictionary while
        // enumerating it throws.
        for (int i = 0; i < _finishedList.Count; ++i)
        {
            _list.Remove(_finishedList[i]);
        }

        _finishedList.Clear();
    }


    /// <summary>
    /// 将addlist中的协程加入list
    /// </summary>
    private void PushPendingToList()
    {
        var it = _pendingAddList.GetEnumerator();
        while (it.MoveNext())
        {
            _list.Add(it.Current.Key, it.Current.Value);
        }

        _pendingAddList.Clear();
    }

    private void RemovePendingStop()
    {
        for (int i = 0; i < _pendingStopList.Count; ++i)
        {
            _list.Remove(_pendingStopList[i]);
        }

        _pendingStopList.Clear();
    }

    /// <summary>
    /// 执行单个协程的一步
    /// </summary>
    /// <param name="corutine"></param>
    /// <param name="currentTime"></param>
    /// <returns>是否完成</returns>
    private bool ExecuteForOneStep(KeyValuePair<GarvoraCoroutineIndex, IEnumerator> corutine, float currentTime)
    {
        // Not yet due: with executeTime 10.5, a step at 10.4 is skipped and a step at exactly 10.5
        // runs. A fresh index has executeTime 0, so it is due at any non-negative time.
        if (corutine.Key.executeTime > currentTime)
            return false;

        if (!corutine.Value.MoveNext())
        {
            //若均一边，表明试试完成
            return true;
        }

        var wait = corutine.Value.Current as GarvoraWaitForSeconds;
        if (wait != null)
        {
            // The wake time is measured from this step, e.g. a 0.5 s wait yielded at 10.0 resumes
            // at the first Update with time 10.5 or later.
            corutine.Key.executeTime = currentTime + wait.seconds;
        }
        else
        {
            // Any other yielded value, null included, makes the coroutine due again on the next
            // Update.
            corutine.Key.executeTime = 0.0f;
        }

        return false;
    }
}
