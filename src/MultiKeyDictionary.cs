/*
 * A dictionary of dictionaries addressed by two keys. Reading an absent outer key stores and
 * returns a new empty inner table, so dict[a][b] = c works without setup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 三个key一个元素的公用数据集
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if (!ContainsKey(key))
			{
				base.Add(key, new Dictionary<T2, T3>());
			}

            Dictionary<T2, T3> dic;
            TryGetValue(key, out dic);
            return dic;
		}
	}

    /// <summary>
    /// 检查包含key1&key2
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dic;
        TryGetValue(key1, out dic);
        // Unlike the indexer, this check never adds an outer entry.
        if (null == dic) return false;

        return dic.ContainsKey(key2);
    }
}
