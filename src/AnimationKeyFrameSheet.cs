/*
 * Groups serialized animation key-frame rows by animation name and returns them as lists. OnEnable
 * makes sure DataArray is not null. InitDictionary must run once before
 * GetAnimationKeyFrameDataList, and that lookup records misses in the same dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class AnimationKeyFrameSheet : BaseJsonSheet
{
    public AnimationKeyFrameData[] DataArray;
    /// <summary>
    /// InitDictionary fills this lazily. It stays null until then, and lookups treat a null
    /// dictionary as an error.
    /// </summary>
    private Dictionary<string, List<AnimationKeyFrameData>> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new AnimationKeyFrameData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        DataDict = new Dictionary<string, List<AnimationKeyFrameData>>();
        // Each list keeps its rows in DataArray order. A null AnimationName makes the dictionary
        // throw ArgumentNullException.
        for (int i = 0; i < DataArray.Length; i++)
        {
            AnimationKeyFrameData data = DataArray[i];
            var animationName = data.AnimationName;
            List<AnimationKeyFrameData> datasTemp = null;
            if (DataDict.ContainsKey(animationName))
            {
                datasTemp = DataDict[animationName];
            }
            else
            {
                datasTemp = new List<AnimationKeyFrameData>();
            }
            datasTemp.Add(data);
            DataDict[animationName] = datasTemp;
        }
    }

    public List<AnimationKeyFrameData> GetAnimationKeyFrameDataList(string AnimationName)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf AnimationKeyFrameSheet");
        return null;
    }
    
    string key = AnimationName;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // Storing null for the missing key sends later lookups of it back through ContainsKey, so the
    // editor warning appears only once per key.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf AnimationKeyFrameSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
