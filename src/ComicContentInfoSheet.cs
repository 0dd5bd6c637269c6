/*
 * Groups ComicContentInfoData rows into lists by their Content string. InitDictionary builds the
 * grouping once. GetComicContentInfoDataList then returns the shared list for a Content value, or
 * null if the grouping is missing or the value is unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ComicContentInfoSheet : BaseJsonSheet
{
    public ComicContentInfoData[] DataArray;
    private Dictionary<string, List<ComicContentInfoData>> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new ComicContentInfoData[0];
            return;
        }
    }


    /// <summary>
    /// Returns at once when the dictionary is already built, so later changes to DataArray are not
    /// picked up.
    /// </summary>
    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // Rows with equal Content go into the same list in DataArray order. A null Content throws
        // ArgumentNullException.
        DataDict = new Dictionary<string, List<ComicContentInfoData>>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            ComicContentInfoData data = DataArray[i];
            var content = data.Content;
            List<ComicContentInfoData> datasTemp = null;
            if (DataDict.ContainsKey(content))
            {
                datasTemp = DataDict[content];
            }
            else
            {
                datasTemp = new List<ComicContentInfoData>();
            }
            datasTemp.Add(data);
            DataDict[content] = datasTemp;
        }
    }

    public List<ComicContentInfoData> GetComicContentInfoDataList(string Content)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf ComicContentInfoSheet");
        return null;
    }
    
    string key = Content;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    // The stored null lets repeated misses return early through ContainsKey, so the editor warning
    // fires once per key.
    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf ComicContentInfoSheet");
    }

    return null;
}
    public override void Init()
    {


    }
}
