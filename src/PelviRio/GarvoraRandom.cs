/*
 * Wraps one static LCG generator, created once for the process, in static calls, so every caller
 * advances the same sequence. InitState resets it from a seed and a last value, and Dump forwards
 * to it.
 */
using System;

namespace PelviRio
{
    public class GarvoraRandom
    {
        private static IRandomGenerator _randomGenerator = new LCG(null);

        public GarvoraRandom()
        {
        }

        public static void InitState(UInt32 seed, UInt32 lastValue)
        {
            _randomGenerator.InitState(seed, lastValue);
        }

        public static Int32 Range(Int32 min, Int32 max)
        {
            return RandomUtility.RollInt(_randomGenerator, min, max);
        }

        public static Single Range(Single min, Single max)
        {
            return _randomGenerator.NextFloat(min, max);
        }

        public static void Dump()
        {
            _randomGenerator.Dump();
        }
    }
}
