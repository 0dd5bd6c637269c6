/*
 * Runs a piece of work on a worker thread and hands its completion back to the main thread: the
 * done callback of each work started before a frame runs in that frame's Update, after the work
 * has finished (Update waits for it), in the order the works were started. A work that throws is
 * logged and its done callback still runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelviRio;
using UnityEngine;

public class MultiThreadAsyncLoader : Singleton<MultiThreadAsyncLoader>
{
    private readonly List<KeyValuePair<Task, Action>> _works = new List<KeyValuePair<Task, Action>>();

    public void Touch()
    {
    }

    public void StartWork(Action work, Action onMainThreadDone)
    {
        _works.Add(new KeyValuePair<Task, Action>(Task.Run(work), onMainThreadDone));
    }

    void Update()
    {
        // Works started by a done callback wait for the next frame.
        int count = _works.Count;
        for (int i = 0; i < count; ++i)
        {
            var work = _works[0];
            _works.RemoveAt(0);
            try
            {
                work.Key.Wait();
            }
            catch (AggregateException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            if (work.Value != null)
            {
                work.Value();
            }
        }
    }
}
