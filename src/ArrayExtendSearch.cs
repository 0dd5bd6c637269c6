/*
 * Searching an array for an equal element: its index (-1 when absent) or whether it is there.
 */
using System.Collections.Generic;

public static partial class ArrayExtend
{
    public static int Find<T>(T[] array, T item)
    {
        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < array.Length; ++i)
        {
            if (comparer.Equals(array[i], item))
            {
                return i;
            }
        }
        return -1;
    }

    public static bool Contains<T>(this T[] array, T item)
    {
        return Find(array, item) >= 0;
    }
}
