/*
 * Linear congruential generator over 32 bits (state = state * 1664525 + 1013904223). The same seed
 * always gives the same sequence, so a puzzle can be replayed from its seed. InitState restarts
 * from a seed and then skips lastValue numbers, which is how a recorded (seed, count) pair brings
 * the generator back to where it was.
 */
namespace PelviRio
{
    public class LCG : IRandomGenerator
    {
        private const uint Multiplier = 1664525u;
        private const uint Increment = 1013904223u;

        private uint _seed;
        private uint _count;
        private uint _state;

        public LCG(uint? seed = null)
        {
            InitState(seed ?? 0u, 0u);
        }

        public void InitState(uint seed, uint lastValue)
        {
            _seed = seed;
            _state = seed;
            _count = 0;
            for (uint i = 0; i < lastValue; ++i)
            {
                Next();
            }
        }

        public float NextFloat(float min, float max)
        {
            double unit = Next() / 4294967296.0;
            return (float)(min + (max - min) * unit);
        }

        public void Dump()
        {
            UnityEngine.Debug.Log("LCG seed " + _seed + " count " + _count + " state " + _state);
        }

        private uint Next()
        {
            unchecked
            {
                _state = _state * Multiplier + Increment;
            }
            ++_count;
            return _state;
        }
    }
}
