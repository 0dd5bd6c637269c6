/*
 * Maps a composite key built from ChapterID and DayIndex to one DayBaseInfoData row.
 * InitDictionary and GetDayBaseInfoData build the key the same way, and both must keep that format
 * for lookups to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DayBaseInfoSheet : BaseJsonSheet
{
    public DayBaseInfoData[] DataArray;
    private Dictionary<string, DayBaseInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new DayBaseInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        DataDict = new Dictionary<string, DayBaseInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            DayBaseInfoData data = DataArray[i];
            var chapterID = data.ChapterID;
            var dayIndex = data.DayIndex;
            // The key is ChapterID, an underscore, then DayIndex, so chapter "ch1" day 3 gives
            // "ch1_3". A null ChapterID throws NullReferenceException.
            string keys = "";
            keys +=  chapterID.ToString();
            keys +=  "_";
            keys +=  dayIndex.ToString();
            DataDict[keys] = data;
        }
    }

    public DayBaseInfoData GetDayBaseInfoData(string ChapterID, int DayIndex)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf DayBaseInfoSheet");
        return null;
    }
    
    // Builds the key exactly as InitDictionary does, so ChapterID must not be null here either.
    string key = "";
    key += ChapterID.ToString();
    key += "_";
    key += DayIndex.ToString();
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf DayBaseInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
