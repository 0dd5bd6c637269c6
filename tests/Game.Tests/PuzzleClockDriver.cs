using UnityEngine;

// Plays the part of PuzzleGameMain.Update in these tests: each frame it advances the puzzle clock
// by the frame's time times Scale, then ticks the logic timer and the Garvora coroutines with it.
public class PuzzleClockDriver : MonoBehaviour
{
    public float Scale = 1f;

    public static void ResetPuzzleClock()
    {
        SimpleSingleton<PuzzleTimer>.Instance.Destroy();
        SimpleSingleton<GarvoraCoroutine>.Instance.Destroy();
    }

    protected virtual void Update()
    {
        SimpleSingleton<PuzzleTimer>.Instance.Update(Time.deltaTime * Scale);
        SimpleSingleton<GarvoraCoroutine>.Instance.Update(PuzzleTimer.time);
    }
}
