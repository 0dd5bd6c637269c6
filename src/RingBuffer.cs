/*
 * A fixed pool of items built up front. Get scans around the array from _index for the first item
 * with isUsed false, marks it used and returns it, and throws once every item is in use.
 */
using System;

public class RingBuffer<T> where T : IRingBufferItem, new()
{
    public RingBuffer(int capacity)
    {
        _list = new T[capacity];
        for (int i = 0; i < capacity; ++i)
        {
            _list[i] = new T();
            _list[i].isUsed = false;
        }
    }

    public T Get()
    {
        for (int i = 0; i < _list.Length; ++i)
        {
            int index = (i + _index) % _list.Length;
            T item = _list[index];

            if (item.isUsed)
            {
                continue;
            }

            _index = (_index + 1) % _list.Length;
            item.isUsed = true;
            return item;
        }
        throw new Exception("No Available Item For " + typeof(T));
    }

    T[] _list;
    int _index;
}
