/*
 * Maps DupAnimationId to one DupAnimationInfoData row. GetDupAnimationInfoData works only after
 * InitDictionary has run. Before that it logs an error and returns null, which a caller cannot
 * tell apart from an unknown id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DupAnimationInfoSheet : BaseJsonSheet
{
    public DupAnimationInfoData[] DataArray;
    private Dictionary<string, DupAnimationInfoData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new DupAnimationInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // The map is built once and later calls return early. When an id repeats, the last row is
        // kept.
        DataDict = new Dictionary<string, DupAnimationInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            DupAnimationInfoData data = DataArray[i];
            var dupAnimationId = data.DupAnimationId;
            DataDict[dupAnimationId] = data;
        }
    }

    public DupAnimationInfoData GetDupAnimationInfoData(string DupAnimationId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf DupAnimationInfoSheet");
        return null;
    }
    
    string key = DupAnimationId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Unknown ids are stored as null so the editor warning is not repeated.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf DupAnimationInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
