/*
 * Groups BonusItemInfoData rows by BonusId and answers list, count, indexed and coin-adjusted
 * queries. Every query goes through GetBonusItemInfoDataList, so InitDictionary must have run
 * first, and unknown ids are stored as null entries. GetBonusItemInfoDataListWithCoin builds a new
 * list rather than editing the stored one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BonusItemInfoSheet : BaseJsonSheet
{
    public BonusItemInfoData[] DataArray;
    private Dictionary<int, List<BonusItemInfoData>> DataDict;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new BonusItemInfoData[0];
            return;
        }
    }


    public override void InitDictionary()
    {
        if (DataDict != null)
        {
            return;
        }
        DataDict = new Dictionary<int, List<BonusItemInfoData>>();
        for (int i = 0; i < DataArray.Length; i++)
        {
            BonusItemInfoData data = DataArray[i];
            var bonusId = data.BonusId;
            List<BonusItemInfoData> datasTemp = null;
            if (DataDict.ContainsKey(bonusId))
            {
                datasTemp = DataDict[bonusId];
            }
            else
            {
                datasTemp = new List<BonusItemInfoData>();
            }
            datasTemp.Add(data);
            DataDict[bonusId] = datasTemp;
        }
    }

    public List<BonusItemInfoData> GetBonusItemInfoDataList(int BonusId)
{
    if (DataDict == null)
    {
        Debug.LogError("Dictionary Is NOT Initialized In Conf BonusItemInfoSheet");
        return null;
    }
    
    int key = BonusId;
    if (DataDict.ContainsKey(key))
    {
        return DataDict[key];
    }

    DataDict[key] = null;

    if (Application.isEditor)
    {
        Debug.LogWarning("Can NOT Find Value By Key : " + key + " In Conf BonusItemInfoSheet");
    }

    return null;
}
    public override void Init()
    {
    }

	/// <summary>
	/// Returns 0 both for an unknown bonus and when the dictionary has not been built yet.
	/// </summary>
	public int GetBonusItemInfoCount(int bonusId)
	{
		var bonusItemInfoDataList = GetBonusItemInfoDataList(bonusId);
		if (bonusItemInfoDataList == null)
		{
			return 0;
		}

		return bonusItemInfoDataList.Count;
	}

	public BonusItemInfoData GetBonusItemInfoData(int bonusId, int index)
	{
		var bonusItemInfoDataList = GetBonusItemInfoDataList(bonusId);
		// An index outside 0..Count-1 gives null rather than an exception. For a bonus with 3
		// items, index 3 returns null.
		if (bonusItemInfoDataList != null && index >= 0 && index < bonusItemInfoDataList.Count)
		{
			return bonusItemInfoDataList[index];
		}

		return null;
	}

    public List<BonusItemInfoData> GetBonusItemInfoDataListWithCoin(int BonusId, int coinCount)
    {
        // BonusId 0 does not read the sheet. It returns a single entry for item 20001 carrying
        // coinCount.
        if(BonusId == 0)
        {
            var newItemInfoList = new List<BonusItemInfoData>();
            newItemInfoList.Add(new BonusItemInfoData()
            {
                BonusId = BonusId,
                ItemId = 20001,
                Quantity = coinCount
            });
            return newItemInfoList;
        }

        // Copying into a new list leaves the list stored in DataDict unchanged. An unknown id
        // starts from an empty list.
        var itemInfoList = new List<BonusItemInfoData>(GetBonusItemInfoDataList(BonusId) ?? new List<BonusItemInfoData>());
        var itemInfoData = itemInfoList.Find(var => var.ItemId == 20001);
        // The item 20001 entry is appended only when the list has none. If the list already has
        // one, its configured Quantity is kept and coinCount is ignored.
        if (itemInfoData == null)
        {
            itemInfoList.Add(new BonusItemInfoData()
            {
                BonusId = BonusId,
                ItemId = 20001,
                Quantity = coinCount
            });
        }
        return itemInfoList;
    }
}
