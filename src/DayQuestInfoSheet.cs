/*
 * Groups DayQuestInfoData rows under a ChapterID_DayIndex key, giving each chapter day a list of
 * quest rows. InitDictionary must run before GetDayQuestInfoDataList, and both build the key the
 * same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DayQuestInfoSheet : BaseJsonSheet
{
    public DayQuestInfoData[] DataArray;
    private Dictionary<string, List<DayQuestInfoData>> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new DayQuestInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        DataDict = new Dictionary<string, List<DayQuestInfoData>>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            DayQuestInfoData data = DataArray[i];
            var chapterID = data.ChapterID;
            var dayIndex = data.DayIndex;
            // For rows ("ch1",1,"q1"), ("ch1",1,"q2") and ("ch1",2,"q3"), key "ch1_1" lists q1
            // then q2, and "ch1_2" lists q3.
            string keys = "";
            keys +=  chapterID.ToString();
            keys +=  "_";
            keys +=  dayIndex.ToString();
            List<DayQuestInfoData> datasTemp = null;
            if (DataDict.ContainsKey(keys))
            {
                datasTemp = DataDict[keys];
            }
            else
            {
                datasTemp = new List<DayQuestInfoData>();
            }
            datasTemp.Add(data);
            DataDict[keys] = datasTemp;
        }
    }

    public List<DayQuestInfoData> GetDayQuestInfoDataList(string ChapterID, int DayIndex)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf DayQuestInfoSheet");
        return null;
    }
    
    // Uses the same key format as InitDictionary. A null ChapterID throws NullReferenceException
    // before the lookup.
    string key = "";
    key += ChapterID.ToString();
    key += "_";
    key += DayIndex.ToString();
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Stores null for an unknown chapter day, so the warning shows once per key and later lookups
    // of that key return null.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf DayQuestInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
