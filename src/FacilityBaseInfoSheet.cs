/*
 * Maps FacilityId to one FacilityBaseInfoData row. InitDictionary must run once before
 * GetFacilityBaseInfoData. Lookups return null when the map is missing or the id is absent, and
 * absent ids are remembered as null entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class FacilityBaseInfoSheet : BaseJsonSheet
{
    public FacilityBaseInfoData[] DataArray;
    private Dictionary<string, FacilityBaseInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new FacilityBaseInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // A repeated FacilityId overwrites the earlier row, leaving the last one. A null id throws
        // ArgumentNullException.
        DataDict = new Dictionary<string, FacilityBaseInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            FacilityBaseInfoData data = DataArray[i];
            var facilityId = data.FacilityId;
            DataDict[facilityId] = data;
        }
    }

    public FacilityBaseInfoData GetFacilityBaseInfoData(string FacilityId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf FacilityBaseInfoSheet");
        return null;
    }
    
    string key = FacilityId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // After this store, repeated misses for the id return through ContainsKey without another
    // warning.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf FacilityBaseInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
