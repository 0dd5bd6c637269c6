/*
 * One named timer of TimerUtility, advanced by its Update calls. It completes after its duration
 * (or, with frameDelay set, after that many Update calls; with an animator set, also as soon as the
 * animator's current state has played through), calls onComplete, and then either starts over
 * (looped, or until it has completed count times) or is done. onUpdate gets the seconds elapsed in
 * the current round. A timer whose autoDestroyOwner has been destroyed cancels itself.
 */
using System;
using UnityEngine;

public class TimerInfo
{
    public Animator animator;
    public int frameDelay;
    public bool isWithGamePause;

    private readonly float _duration;
    private readonly int _count;
    private readonly Action _onComplete;
    private readonly Action<float> _onUpdate;
    private readonly bool _isLooped;
    private readonly bool _usesRealTime;
    private readonly GameObject _autoDestroyOwner;
    private readonly bool _hasAutoDestroyOwner;
    private float _elapsed;
    private int _frames;
    private int _completed;
    private bool _isPaused;

    public string Name { get; private set; }
    public bool IsDone { get; private set; }

    public TimerInfo(string name, float duration, int count, Action onComplete, Action<float> onUpdate, bool isLooped, bool usesRealTime, GameObject autoDestroyOwner, bool isLogic = false)
    {
        Name = name;
        _duration = duration;
        _count = count;
        _onComplete = onComplete;
        _onUpdate = onUpdate;
        _isLooped = isLooped;
        _usesRealTime = usesRealTime;
        _autoDestroyOwner = autoDestroyOwner;
        _hasAutoDestroyOwner = (object)autoDestroyOwner != null;
    }

    public void Update()
    {
        if (IsDone || _isPaused)
        {
            return;
        }
        if (_hasAutoDestroyOwner && _autoDestroyOwner == null)
        {
            Cancel();
            return;
        }

        if (frameDelay > 0)
        {
            if (++_frames < frameDelay)
            {
                return;
            }
            _frames = 0;
            Complete();
            return;
        }

        // A timer that goes with the game's pause keeps to scaled time even when real time was asked.
        _elapsed += _usesRealTime && !isWithGamePause ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_onUpdate != null)
        {
            _onUpdate(_elapsed);
        }
        if (_elapsed >= _duration || (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f))
        {
            _elapsed = 0;
            Complete();
        }
    }

    public void Cancel()
    {
        IsDone = true;
    }

    public void Pause()
    {
        _isPaused = true;
    }

    public void Resume()
    {
        _isPaused = false;
    }

    private void Complete()
    {
        ++_completed;
        if (!_isLooped && _completed >= _count)
        {
            IsDone = true;
        }
        if (_onComplete != null)
        {
            _onComplete();
        }
    }
}
