/*
 * Supplies pseudo-random numbers from a Park–Miller minimal-standard generator (multiplier 48271,
 * modulus 2^31 − 1) whose single state advances with each draw. RandomValue is the core step;
 * RandomFloat, RandomInt and SelectOne scale its output, so every call from any caller moves the
 * shared sequence forward. Init seeds the state from Unity's Random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Garvora
{
    namespace Construct
    {
        public class RandomManager : SimpleSingleton<RandomManager>
        {
            private int state;
            /// <summary>
            /// Q and R are M / A and M % A, which lets Schrage's method compute A × state mod M
            /// without overflowing a 32-bit int.
            /// </summary>
            private const int A = 48271;
            private const int M = 2147483647;
            private const int Q = 44488;
            private const int R = 3399;

            public static RandomManager Instance
            {
                get
                {
                    return SimpleSingleton<RandomManager>.Instance;
                }
            }

            /// <summary>
            /// Maps a draw in 1..M − 1 to a fraction strictly between 0 and 1, then onto min..max;
            /// with min 0 and max 100, a draw of M / 2 gives about 50.
            /// </summary>
            public float RandomFloat(float min, float max)
            {
                float rand = RandomValue() / (float)int.MaxValue;
                float len = max - min;
                rand *= len;
                return min + rand;
            }

            /// <summary>
            /// Returns min when the range is empty; otherwise returns a value from min up to max −
            /// 1, so RandomInt(0, 4) yields 0 to 3.
            /// </summary>
            public int RandomInt(int min, int max)
            {
                int len = max - min;
                if (len == 0) return min;
                int rand = RandomValue() % len;
                return min + rand;
            }

            /// <summary>
            /// Picks an index with probability proportional to its weight by subtracting weights
            /// from a roll in 0..sum. For weights 1 and 3, a roll of 2.5 skips index 0, leaves 1.5
            /// and returns 1. A negative weight logs an error and returns 0, and an empty list
            /// returns −1.
            /// </summary>
            public int SelectOne(IList<float> list)
            {
                float sum = 0;
                for (int i = 0; i < list.Count; ++i)
                {
                    sum += list[i];
                    if (list[i] < 0)
                    {
                        Debug.LogError("selectOne:Element[" + i + "] in list is LESS than 0!");
                        return 0;
                    }
                }
                float rand = RandomFloat(0, sum);
                for (int i = 0; i < list.Count; ++i)
                {
                    float weight = list[i];
                    if (rand < weight)
                    {
                        return i;
                    }
                    rand -= weight;
                }
                return list.Count - 1;
            }

            protected override void Init()
            {
                state = Random.Range(0, 65535 + 1);
            }

            /// <summary>
            /// A zero state is reseeded first, because from zero the step below yields M and then
            /// stays at M. Each step computes A × (state mod Q) − R × (state div Q) and adds M when
            /// the result is not positive.
            /// </summary>
            private int RandomValue()
            {
                if (state == 0)
                {
                    state = Random.Range(0, 65535 + 1);
                }
                int hi = A * (state % Q);
                int lo = R * (state / Q);
                int test = hi - lo;
                if (test > 0)
                {
                    state = test;
                }
                else
                {
                    state = test + M;
                }
                return state;
            }
        }
    }
}
