/*
 * Groups ComicBaseInfoData rows by ComicId, so each id maps to a list in DataArray order.
 * InitDictionary must run before GetComicBaseInfoDataList. That method returns the stored list
 * itself, so a caller's edits change what later callers see.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ComicBaseInfoSheet : BaseJsonSheet
{
    public ComicBaseInfoData[] DataArray;
    private Dictionary<string, List<ComicBaseInfoData>> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new ComicBaseInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        DataDict = new Dictionary<string, List<ComicBaseInfoData>>();
        // For rows with ComicId "a", "b", "a" in that order, key "a" gets a two-item list holding
        // the first and third rows.
        for (int i = 0; i < DataArray.Length; i++)
        {
            ComicBaseInfoData data = DataArray[i];
            var comicId = data.ComicId;
            List<ComicBaseInfoData> datasTemp = null;
            if (DataDict.ContainsKey(comicId))
            {
                datasTemp = DataDict[comicId];
            }
            else
            {
                datasTemp = new List<ComicBaseInfoData>();
            }
            datasTemp.Add(data);
            DataDict[comicId] = datasTemp;
        }
    }

    public List<ComicBaseInfoData> GetComicBaseInfoDataList(string ComicId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf ComicBaseInfoSheet");
        return null;
    }
    
    string key = ComicId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Null is stored for the unknown id, so later lookups return it without warning again.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf ComicBaseInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
