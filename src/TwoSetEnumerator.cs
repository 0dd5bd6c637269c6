/*
 * Merges two sorted sets into one ascending sequence: each call returns the smaller of the two
 * current items, taking the first set's on ties.
 */
using System.Collections.Generic;

struct TwoSetEnumerator<T>
{
	public TwoSetEnumerator(PendingSortedSet<T> firstSet, PendingSortedSet<T> secondSet, IComparer<T> comparer)
	{
		if(firstSet != null)
		{
			_firstIter = firstSet.GetEnumerator();
			// Primed so Current already holds the first item.
			_firstIter.MoveNext();
		}
		else
		{
			_firstIter = new SortedSet<T>.Enumerator();
		}

		if(secondSet != null)
		{
			_secondIter = secondSet.GetEnumerator();
			_secondIter.MoveNext();
		}
		else
		{
			_secondIter = new SortedSet<T>.Enumerator();
		}

		_comparer = comparer;
	}

	public T NextTarget()
	{
		T result = default(T);
		// A null Current marks an exhausted set, and only a non-null side is advanced.
		if(_firstIter.Current != null && (_secondIter.Current == null || _comparer.Compare(_firstIter.Current, _secondIter.Current) <= 0))
		{
			result = _firstIter.Current;
			_firstIter.MoveNext();
		}
		else if(_secondIter.Current != null )
		{
			result = _secondIter.Current;
			_secondIter.MoveNext();
		}
		// Example: first holds A and D, second B and C, with A<B<C<D; calls give A, B, C, D, then
		// default(T).
		return result;
	}

	private SortedSet<T>.Enumerator _firstIter;
	private SortedSet<T>.Enumerator _secondIter;
	private IComparer<T> _comparer;
}
