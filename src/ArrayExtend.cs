/*
 * Extension helpers for arrays: a null-or-empty test and a resize that returns a new array,
 * copying the overlapping prefix and filling added slots from a factory or with default values.
 */
using System;
using UnityEngine;

public static partial class ArrayExtend
{
    public static bool IsNullOrEmpty<T>(this T[] array)
    {
        return array == null || array.Length == 0;
    }

    public static T[] SetLength<T>(this T[] array, int length)
    {
        return SetLength(array, length, () => default(T));
    }

    public static T[] SetLength<T>(this T[] array, int length, Func<T> constructFunc)
    {
        // A null array counts as length -1, so SetLength(null, 0) still allocates an empty array
        // instead of returning null.
        int originalLength = array?.Length ?? -1;
        if (originalLength == length)
            return array;

        T[] result = new T[length];
        // Growing 3 to 5 copies 3 items and constructs 2; shrinking 5 to 2 copies 2; a null source
        // copies 0.
        int lengthToSet = Mathf.Max(0, Mathf.Min(originalLength, length));
        if (array != null)
            Array.Copy(array, result, lengthToSet);
        for (int i = lengthToSet; i < length; i++)
        {
            result[i] = constructFunc();
        }
        return result;
    }
}
