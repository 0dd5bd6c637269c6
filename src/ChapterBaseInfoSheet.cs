/*
 * Maps ChapterID to one ChapterBaseInfoData row. InitDictionary builds the map from DataArray
 * once, and GetChapterBaseInfoData reads it. The lookup returns null when the map is missing or
 * the id is unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ChapterBaseInfoSheet : BaseJsonSheet
{
    public ChapterBaseInfoData[] DataArray;
    private Dictionary<string, ChapterBaseInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new ChapterBaseInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // When ChapterID repeats, the last row wins. A null ChapterID throws
        // ArgumentNullException.
        DataDict = new Dictionary<string, ChapterBaseInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            ChapterBaseInfoData data = DataArray[i];
            var chapterID = data.ChapterID;
            DataDict[chapterID] = data;
        }
    }

    public ChapterBaseInfoData GetChapterBaseInfoData(string ChapterID)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf ChapterBaseInfoSheet");
        return null;
    }
    
    string key = ChapterID;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Recording the miss as null means the editor warning for an id is logged only on its first
    // failed lookup.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf ChapterBaseInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
