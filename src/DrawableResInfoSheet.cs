/*
 * Maps DrawableId to one DrawableResInfoData row. InitDictionary builds the map once from
 * DataArray. GetDrawableResInfoData returns the row; before initialization it logs an error and
 * returns null, and for an unknown id it returns null with a one-time editor warning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DrawableResInfoSheet : BaseJsonSheet
{
    public DrawableResInfoData[] DataArray;
    private Dictionary<string, DrawableResInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new DrawableResInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // The last row with a given DrawableId wins. A null DrawableId throws
        // ArgumentNullException.
        DataDict = new Dictionary<string, DrawableResInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            DrawableResInfoData data = DataArray[i];
            var drawableId = data.DrawableId;
            DataDict[drawableId] = data;
        }
    }

    public DrawableResInfoData GetDrawableResInfoData(string DrawableId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf DrawableResInfoSheet");
        return null;
    }
    
    string key = DrawableId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // The stored null makes later lookups of this id return directly.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf DrawableResInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
