/*
 * Shuffles a list in place, swapping each index, last first, with one GarvoraRandom.Range picks.
 */
using System.Collections.Generic;
using PelviRio;

public static class SortAlgorithm
{
    /// <summary>
    /// 原地打乱（Fisher-Yates），用游戏的随机数，回放时结果相同。
    /// </summary>
    public static void Shuffle<T>(IList<T> list)
    {
        // Lists of zero or one item skip the loop and stay unchanged.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = GarvoraRandom.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
