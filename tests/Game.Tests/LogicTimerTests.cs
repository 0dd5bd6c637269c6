using PelviRio;
using UnityEngine;
using Xunit;

// UnityLogicTimer and TimerUtility carry XLua attributes and take LuaFunction and Animator: this
// file builds once those stand-ins are in (see Game.Tests.csproj).
[Collection("Engine")]
public class LogicTimerTests
{
    [Fact]
    public void TimerUtilityDelayCallsBackAfterItsDelay()
    {
        EngineLoop.Reset();
        float delay = 10 * EngineLoop.StepSeconds;
        bool fired = false;
        TimerUtility.Instance.AddDelay("delay", delay, () => fired = true, null);

        int frames = 0;
        while (!fired && frames < 1000)
        {
            EngineLoop.Step();
            frames++;
        }

        Assert.True(fired);
        Assert.InRange(frames * EngineLoop.StepSeconds, delay - 1e-4f, delay + EngineLoop.StepSeconds + 1e-4f);
    }

    [Fact]
    public void UnityLogicTimerFollowsThePuzzleClock()
    {
        EngineLoop.Reset();
        PuzzleClockDriver.ResetPuzzleClock();
        SimpleSingleton<UnityLogicTimer>.Instance.Destroy();
        var driver = new GameObject("PuzzleClock").AddComponent<LogicClockDriver>();
        driver.Scale = 0.5f;
        float firedAt = -1f;
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(1f, () => firedAt = PuzzleTimer.time);

        // At half speed one engine second is half a puzzle second: not yet.
        EngineLoop.Run(1f);
        Assert.Equal(-1f, firedAt);

        EngineLoop.Run(2f);
        Assert.InRange(firedAt, 1f - 1e-4f, 1f + EngineLoop.StepSeconds + 1e-4f);
    }
}

// Also ticks the logic timer with the puzzle clock, as PuzzleGameMain.Update does.
public class LogicClockDriver : PuzzleClockDriver
{
    protected override void Update()
    {
        base.Update();
        SimpleSingleton<UnityLogicTimer>.Instance.Update(PuzzleTimer.deltaTime, PuzzleTimer.time);
    }
}
