/*
 * Drop configuration for a level: DropSetConfig groups drop entries under an Id and base type, and
 * DropSet holds a default config plus a list of configs looked up by Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LevelData
{
    /// <summary>
    /// 下落初始值设定
    /// </summary>
    [Serializable]
    public class DropSetConfig
    {
        /// <summary>
        /// 列表索引
        /// </summary>
        public int Id;

        /// <summary>
        /// 下落类型
        /// </summary>
        public DropSetBaseType DropType;

        /// <summary>
        /// 方块列表
        /// </summary>
        public List<DropSetTypeData> DropList = new List<DropSetTypeData>();

        public void SetDropList(DropSetTypeData[] data)
        {
            // Clears the list, then adds the array's objects by reference, so they are shared with
            // the caller; a null array throws after the list has been cleared.
            DropList.Clear();
            for(int i = 0; i < data.Length; i++)
            {
                DropList.Add(data[i]);
            }
        }
    }

    /// <summary>
    /// 下落设置
    /// </summary>
    [Serializable]
    public class DropSet
    {
        /// <summary>
        /// 缺省值
        /// </summary>
        public DropSetConfig DefaultDropSet;

        /// <summary>
        /// 下落列表
        /// </summary>
        public List<DropSetConfig> Drops = new List<DropSetConfig>();

        /// <summary>
        /// 根据下落ID得到具体设置
        /// </summary>
        /// <param name="index">下落ID</param>
        /// <returns></returns>
        public DropSetConfig GetDropConfig(int index)
        {
            // -1 selects DefaultDropSet, which may itself be null.
            if(index == -1)
            {
                return DefaultDropSet;
            }

            // Matches on the Id field, not the list position, returning the first match. Example:
            // with Ids 3 and 7, GetDropConfig(7) returns the second entry and GetDropConfig(1)
            // returns null.
            for(int i = 0; i < Drops.Count; i++)
            {
                if(Drops[i].Id == index)
                    return Drops[i];
            }
            return null;
        }
    }
}
