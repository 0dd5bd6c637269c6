/*
 * Stores, per region GUID, the start point GUIDs where an automatic screenplay can begin, and
 * answers lookups through a dictionary built lazily from the serialized list. AddStartPoint and
 * RemoveStartPoint edit RegionStartPointList. FindStartPosition calls CheckInitialize, which
 * rebuilds the dictionary only when _isInitialized is false. The dictionary holds references to
 * the same List objects, so edits to an existing region's list show up without a rebuild; adding a
 * new region clears _isInitialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 寻路起点数据，用于自动剧情
/// </summary>
public class GamePathData : ScriptableObject
{
    [SerializeField] 
    public List<RegionStartPoint> RegionStartPointList = new List<RegionStartPoint>();

    [NonSerialized]
    private bool _isInitialized;
    
    /// <summary>
    /// Not serialized; rebuilt from RegionStartPointList on demand.
    /// </summary>
    [NonSerialized]
    private Dictionary<string, List<string>> _regionToStartPositionDict = new Dictionary<string, List<string>>();
    
    /// <summary>
    /// 添加某区域中的可完成自动剧情位置
    /// </summary>
    public void AddStartPoint(string guid, string regionGUID)
    {
        for (int i = 0; i < RegionStartPointList.Count; i++)
        {
            if (RegionStartPointList[i].RegionGUID == regionGUID)
            {
                var list = RegionStartPointList[i].StartPointList;
                
                if (!list.Contains(guid))
                {
                    list.Add(guid);
                }
                
                // Stops at the first entry for the region, so a later duplicate region entry is
                // never edited here.
                return;
            }
        }

        var pair = new RegionStartPoint();
        pair.RegionGUID = regionGUID;
        pair.StartPointList.Add(guid);
        
        RegionStartPointList.Add(pair);
        // Needed because the new region's list is not yet a key in the dictionary.
        _isInitialized = false;
    }

    /// <summary>
    /// 移除某区域中的可完成自动剧情位置
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="regionGUID"></param>
    public void RemoveStartPoint(string guid, string regionGUID)
    {
        for (int i = 0; i < RegionStartPointList.Count; i++)
        {
            if (RegionStartPointList[i].RegionGUID == regionGUID)
            {
                var list = RegionStartPointList[i].StartPointList;
                
                if (list.Contains(guid))
                {
                    list.Remove(guid);
                }

                // An unknown region makes this a no-op.
                return;
            }
        }
    }

    private void CheckInitialize()
    {
        if (!_isInitialized)
        {
            _regionToStartPositionDict.Clear();
            for (int i = 0; i < RegionStartPointList.Count; i++)
            {
                // If the list has two entries for one region, the later one wins in the
                // dictionary.
                _regionToStartPositionDict[RegionStartPointList[i].RegionGUID] =
                    RegionStartPointList[i].StartPointList;
            }

            _isInitialized = true;
        }
    }
    
    /// <summary>
    /// 查询当前位置可进行播放自动剧情的位置信息
    /// 没有返回 null
    /// </summary>
    /// <param name="regionGUID"></param>
    /// <returns></returns>
    public List<string> FindStartPosition(string regionGUID)
    {
        CheckInitialize();
        
        List<string> posList = null;
        _regionToStartPositionDict.TryGetValue(regionGUID, out posList);

        // Returns the stored list itself, not a copy, or null when the region is unknown.
        return posList;
    }
}

[Serializable]
public class RegionStartPoint
{
    [SerializeField] public string RegionGUID;
    [SerializeField] public List<string> StartPointList = new List<string>();
}
