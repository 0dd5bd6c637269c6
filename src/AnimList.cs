/*
 * Counts running animations and invokes the finish callbacks each time the count returns to zero.
 * The callbacks stay registered, so they fire again on every later return to zero. StartAction and
 * AppendTween each add one to the count, and FinishOneAction removes one.
 */
using System;
using DG.Tweening;


public class AnimList  {

    public AnimList ()
    {
        
    }

    private volatile int _runningActionCount = 0;

    private Action _allFinishCB;

    public void StartAction(Action action)
    {
        // The count goes up before the action runs, so an action that finishes at once cannot
        // bring the count to zero early.
        ++ _runningActionCount;

        action();
    }

    public void AppendTween(Tween t)
    {
        ++ _runningActionCount;
        
        var seq = DOTween.Sequence();
        seq.Append(t).AppendCallback(FinishOneAction);
    }

    public void FinishOneAction()
    {
        -- _runningActionCount;

        if (_runningActionCount <= 0)
        {
            _runningActionCount = 0;

            if (_allFinishCB != null)
            {
                _allFinishCB();
            }
        }
    }

    public void SetAllFinishCallBack(Action callback)
    {
        if (_allFinishCB == null)
        {
            _allFinishCB = callback;
            return;
        }

        _allFinishCB += callback;
    }
}
