/*
 * Integer and weighted rolls. RollInt draws from a given generator (max exclusive), so puzzle code
 * stays on its replayable sequence; RangeRandom picks an index with chance proportional to its
 * weight.
 */
using System.Collections.Generic;
using PelviRio;

public static class RandomUtility
{
    public static int RollInt(IRandomGenerator generator, int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        int value = (int)System.Math.Floor(generator.NextFloat(min, max));
        // A float draw can round up to max itself.
        return value >= max ? max - 1 : value;
    }

    public static int RangeRandom(List<int> weights)
    {
        int sum = 0;
        for (int i = 0; i < weights.Count; ++i)
        {
            sum += weights[i];
        }
        if (sum <= 0)
        {
            return -1;
        }
        int roll = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < weights.Count; ++i)
        {
            if (roll < weights[i])
            {
                return i;
            }
            roll -= weights[i];
        }
        return -1;
    }
}
