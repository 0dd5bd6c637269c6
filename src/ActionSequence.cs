/*
 * Runs queued steps one at a time: each step gets ExecuteNext as its callback, and the next step
 * starts only when that callback is invoked. A step that never calls back halts the sequence, and
 * Start begins it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ActionSequence
{
    private Queue<PendingActionFunc> mQueue = new Queue<PendingActionFunc>();

    public ActionSequence()
    {

    }

    public ActionSequence AddAction(PendingActionFunc action)
    {
        mQueue.Enqueue(action);
        return this;
    }

    public ActionSequence AddDoTweenAction(PendingDoTweenActionFuc action)
    {
        mQueue.Enqueue(_ => action(ExecuteNext));
        return this;
    }

    public void Start()
    {
        ExecuteNext();
    }

    private void ExecuteNext()
    {
        if (mQueue.Count == 0)
        {
            return;
        }

        var nextAction = mQueue.Dequeue();
        nextAction(ExecuteNext);
    }
}
