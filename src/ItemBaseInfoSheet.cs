/*
 * Maps ItemId to one ItemBaseInfoData row. InitDictionary builds the map once from DataArray, and
 * GetItemBaseInfoData reads it. The lookup returns null before initialization or for an unknown
 * id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ItemBaseInfoSheet : BaseJsonSheet
{
    public ItemBaseInfoData[] DataArray;
    private Dictionary<int, ItemBaseInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new ItemBaseInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // Integer keys cannot be null. When an ItemId repeats, the last row is kept.
        DataDict = new Dictionary<int, ItemBaseInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            ItemBaseInfoData data = DataArray[i];
            var itemId = data.ItemId;
            DataDict[itemId] = data;
        }
    }

    public ItemBaseInfoData GetItemBaseInfoData(int ItemId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf ItemBaseInfoSheet");
        return null;
    }
    
    int key = ItemId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Storing the miss as null means each unknown id logs its editor warning only once.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf ItemBaseInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
