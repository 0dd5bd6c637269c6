/*
 * Indexes AnimationStateInfoData rows by AnimationName so one row can be looked up by name.
 * InitDictionary must be called before GetAnimationStateInfoData; until then the lookup logs an
 * error and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class AnimationStateInfoSheet : BaseJsonSheet
{
    public AnimationStateInfoData[] DataArray;
    private Dictionary<string, AnimationStateInfoData> DataDict;

    private void OnEnable()
    {
        // A null DataArray is replaced by an empty array, so the InitDictionary loop sees Length
        // 0.
        if(DataArray == null)
        {
            DataArray = new AnimationStateInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // A repeated name overwrites the earlier row, so the last row in DataArray wins. A null
        // name throws ArgumentNullException.
        DataDict = new Dictionary<string, AnimationStateInfoData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            AnimationStateInfoData data = DataArray[i];
            var animationName = data.AnimationName;
            DataDict[animationName] = data;
        }
    }

    public AnimationStateInfoData GetAnimationStateInfoData(string AnimationName)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf AnimationStateInfoSheet");
        return null;
    }
    
    string key = AnimationName;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Stores null for the missing key, so later calls return null without repeating the editor
    // warning.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf AnimationStateInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
