/*
 * Checks that CitrusEventManager delivers a raised event only while its listener is registered,
 * and that reseeding GarvoraRandom with InitState replays the same draws for one seed and gives
 * different draws for another. The Engine collection keeps it from running in parallel with the
 * other classes that share these process-wide singletons.
 */
using System.Collections.Generic;
using PelviRio;
using Xunit;

[Collection("Engine")]
public class EventAndRandomTests
{
    [Fact]
    public void CitrusEventManagerDeliversUntilTheListenerIsRemoved()
    {
        var received = new List<GameEndEvent>();
        CitrusEventManager.EventDelegate<GameEndEvent> listener = e => received.Add(e);
        CitrusEventManager.instance.AddListener(listener);

        CitrusEventManager.instance.Raise(GameEndEvent.WinEvent);
        CitrusEventManager.instance.RemoveListener(listener);
        CitrusEventManager.instance.Raise(GameEndEvent.FailEvent);

        Assert.Equal(new[] { GameEndEvent.WinEvent }, received);
    }

    [Fact]
    public void GarvoraRandomRepeatsItsSequenceForTheSameSeed()
    {
        GarvoraRandom.InitState(1234u, 0u);
        var first = Draw();
        GarvoraRandom.InitState(1234u, 0u);
        var second = Draw();
        GarvoraRandom.InitState(4321u, 0u);
        var other = Draw();

        Assert.Equal(first, second);
        Assert.NotEqual(first, other);
    }

    private static List<float> Draw()
    {
        var values = new List<float>();
        for (int i = 0; i < 20; ++i)
        {
            // Each pass draws once from the integer range and once from the float range, 40 values
            // in all, so a seed change shows in either overload.
            values.Add(GarvoraRandom.Range(0, 6));
            values.Add(GarvoraRandom.Range(-1f, 1f));
        }
        return values;
    }
}
