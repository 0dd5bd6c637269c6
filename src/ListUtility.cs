/*
 * Small list helpers: searching with a predicate, counting, visiting, copying between collections
 * and mapping (MapList, also as an extension).
 */
using System;
using System.Collections.Generic;

public static class ListUtility
{
    /// <summary>
    /// Returns the index of the first element that matches pred. An empty list or no match gives
    /// -1.
    /// </summary>
    public static int Find<T>(IList<T> list, Predicate<T> pred)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (pred(list[i]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns default(T), such as null or 0, when nothing matches, so a matching element equal to
    /// the default looks like a miss.
    /// </summary>
    public static T FindFirstOrDefault<T>(List<T> list, Predicate<T> pred)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (pred(list[i]))
            {
                return list[i];
            }
        }
        return default(T);
    }

    /// <summary>
    /// An empty list gives true, because no element fails the predicate.
    /// </summary>
    public static bool IsAllElementsSatisfied<T>(List<T> list, Predicate<T> pred)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (!pred(list[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static int CountElements<T>(List<T> list, Predicate<T> pred)
    {
        int count = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            if (pred(list[i]))
            {
                ++count;
            }
        }
        return count;
    }

    public static void ForEach<T>(List<T> list, Action<T> action)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            action(list[i]);
        }
    }

    /// <summary>
    /// Items are added in the order src enumerates them. Duplicates are passed on as they come, so
    /// a set-like dest keeps only one copy.
    /// </summary>
    public static void AddElementsToList<T>(ICollection<T> dest, IEnumerable<T> src)
    {
        foreach (T item in src)
        {
            dest.Add(item);
        }
    }

    /// <summary>
    /// Only calls action on each element and builds no result; the Func overload below returns a
    /// mapped list.
    /// </summary>
    public static void MapList<T>(this List<T> list, Action<T> action)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            action(list[i]);
        }
    }

    public static List<TResult> MapList<T, TResult>(this List<T> list, Func<T, TResult> func)
    {
        // Capacity is set to the source count because exactly one result is added per element, in
        // source order.
        List<TResult> result = new List<TResult>(list.Count);
        for (int i = 0; i < list.Count; ++i)
        {
            result.Add(func(list[i]));
        }
        return result;
    }
}
