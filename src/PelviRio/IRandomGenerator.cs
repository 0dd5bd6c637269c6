/*
 * A seedable float source; LCG restores a position by replaying lastValue draws from the seed.
 */
namespace PelviRio
{
    public interface IRandomGenerator
    {
        void InitState(uint seed, uint lastValue);

        float NextFloat(float min, float max);

        void Dump();
    }
}
