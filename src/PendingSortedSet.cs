/*
 * A sorted set with a second staging set that uses the same comparer. PendingAdd only stages an
 * item. MergedPending copies every staged item into the main set and empties the stage, so staged
 * items are absent from the main set, its searches and its enumeration until that call.
 */
using System;
using System.Collections.Generic;

public class PendingSortedSet<T> : SortedSet<T>
{
    SortedSet<T> _pendingSet;

    public PendingSortedSet(IComparer<T> comparer) : base(comparer)
    {
        _pendingSet = new SortedSet<T>(comparer);
    }

    // 延遲加入
    public bool PendingAdd(T item)
    {
        return _pendingSet.Add(item);
    }

    // 合併延遲加入的元素
    public void MergedPending()
    {
        AddRange(_pendingSet);
        _pendingSet.Clear();
    }

    public void AddRange(SortedSet<T> toAddSet)
    {
        foreach (T item in toAddSet)
        {
            Add(item);
        }
    }

    public bool IsAllElementsSatisfied(Predicate<T> pred)
    {
        bool result = true;

        foreach (T item in this)
        {
            if (!pred(item))
            {
                result = false;
                break;
            }
        }

        return result;
    }

    public T Find(Predicate<T> pred)
    {
        // Enumeration follows comparer order, so the first match in that order wins. No match
        // returns default(T).
        foreach (T item in this)
        {
            if (pred(item))
            {
                return item;
            }
        }

        return default(T);
    }
}
