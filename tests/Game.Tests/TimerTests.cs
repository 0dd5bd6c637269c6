/*
 * Checks that UnityTimer runs on engine time and GarvoraCoroutine waits on the puzzle clock, which
 * a PuzzleClockDriver can stop.
 */
using System.Collections;
using PelviRio;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TimerTests
{
    [Fact]
    public void UnityTimerCallsBackOnceItsDelayHasPassed()
    {
        EngineLoop.Reset();
        // Ten engine steps, so the callback can only fall on a step boundary.
        float delay = 10 * EngineLoop.StepSeconds;
        float start = Time.time;
        int calls = 0;
        float firedAt = -1f;
        UnityTimer.Instance.StartTimer(delay, () => { calls++; firedAt = Time.time; });

        EngineLoop.Run(delay * 3);

        Assert.Equal(1, calls);
        // It fires no earlier than the delay and at most one step after it.
        Assert.InRange(firedAt - start, delay - 1e-4f, delay + EngineLoop.StepSeconds + 1e-4f);
    }

    [Fact]
    public void GarvoraCoroutineWaitsOnThePuzzleClock()
    {
        EngineLoop.Reset();
        PuzzleClockDriver.ResetPuzzleClock();
        var driver = new GameObject("PuzzleClock").AddComponent<PuzzleClockDriver>();
        // Scale 0 holds the puzzle clock still while engine time runs on.
        driver.Scale = 0f;
        bool resumed = false;
        float resumedAt = -1f;
        SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(WaitThenMark(0.5f, () => { resumed = true; resumedAt = PuzzleTimer.time; }));

        // Engine time passes but the puzzle clock stands still: the coroutine keeps waiting.
        EngineLoop.Run(2f);
        Assert.False(resumed);

        driver.Scale = 1f;
        EngineLoop.Run(2f);

        Assert.True(resumed);
        // Measured on the puzzle clock: about 0.5 s, though more than 2 s of engine time have
        // passed.
        Assert.InRange(resumedAt, 0.5f - 1e-4f, 0.5f + EngineLoop.StepSeconds + 1e-4f);
    }

    private static IEnumerator WaitThenMark(float seconds, System.Action mark)
    {
        yield return new GarvoraWaitForSeconds(seconds);
        mark();
    }
}
