/*
 * Maps BuyTimes to one BuyStepsData row and counts the configured rows. InitDictionary fills
 * DataDict once. GetBuyStepsData looks up rows and stores misses as null, and GetBuyStepsCount
 * needs the dictionary to be built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BuyStepsSheet : BaseJsonSheet
{
    public BuyStepsData[] DataArray;
    private Dictionary<int, BuyStepsData> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new BuyStepsData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        // When BuyTimes repeats, only the last row is kept.
        DataDict = new Dictionary<int, BuyStepsData>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            BuyStepsData data = DataArray[i];
            var buyTimes = data.BuyTimes;
            DataDict[buyTimes] = data;
        }
    }

    public BuyStepsData GetBuyStepsData(int BuyTimes)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf BuyStepsSheet");
        return null;
    }
    
    int key = BuyTimes;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf BuyStepsSheet");
    }

    return null;
}
    public override void Init()
    {


    }

	/// <summary>
	/// Counts only non-null values, because failed GetBuyStepsData calls add null entries. After a
	/// miss for 9 on a three-row sheet, Values has four entries but the result is still 3.
	/// </summary>
	public int GetBuyStepsCount()
	{
		int count = 0;
		foreach (var value in DataDict.Values)
		{
			if (value != null)
			{
				count++;
			}
		}
		return count;
	}
}
