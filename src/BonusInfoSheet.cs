/*
 * Maps BonusId to one BonusInfoData row. InitDictionary builds the map once from DataArray, and
 * GetBonusInfoData reads it. The lookup returns null before initialization or for an unknown id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BonusInfoSheet : BaseJsonSheet
{
    public BonusInfoData[] DataArray;
    private Dictionary<int, BonusInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new BonusInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // A later row with the same BonusId replaces the earlier one. Unlike the string-keyed
        // sheets, no key here can be null.
        DataDict = new Dictionary<int, BonusInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            BonusInfoData data = DataArray[i];
            var bonusId = data.BonusId;
            DataDict[bonusId] = data;
        }
    }

    public BonusInfoData GetBonusInfoData(int BonusId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf BonusInfoSheet");
        return null;
    }
    
    int key = BonusId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // A miss is stored as null, so an id that failed once skips the editor warning on later
    // lookups.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf BonusInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
