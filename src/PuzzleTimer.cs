/*
 * Accumulates puzzle time from the delta passed in each frame and exposes it through static time
 * and deltaTime. UpdateDeltaTime only rescales the delta and does not advance time.
 */
using UnityEngine;

public class PuzzleTimer : SimpleSingleton<PuzzleTimer>
{
    private float _currentTime = 0;
    private float _deltaTime = 0;
    public static float time { get { return Instance._currentTime; } }
    public static float deltaTime { get { return Instance._deltaTime; } }

    public void Update(float deltaTime)
    {
        _deltaTime = deltaTime;
        _currentTime += _deltaTime;
    }

    public void UpdateDeltaTime(float scale)
    {
        _deltaTime = Time.deltaTime * scale;
    }
}
