/*
 * Serializable data that links a facility GUID to a repair ID, a click-pop flag, four replacement
 * facility GUID slots and its interact screenplays, collected in a FacilityGameplayList asset.
 * Screenplays stay unique by name: AddInteractScreenplay ignores a name already present, and
 * RemoveInteractScreenplay drops the first match. CopyForOutput copies the plain fields from
 * another instance but leaves this one with an empty screenplay list.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using UnityEngine;

//data
[Serializable]
public class FacilityGameplayData
{
    [SerializeField] public string FacilityGUID;
    [SerializeField] public string RepairID;
    [SerializeField] public List<InteractScreenplay> InteractScreenplayList = new List<InteractScreenplay>();
    [SerializeField] public bool IsClickPop;
    /// <summary>
    /// Four slots by default; CopyForOutput can replace the array with a clone of another length,
    /// or with null.
    /// </summary>
    [SerializeField] public string[] ReplaceFacilityGUIDArray = new string[4];

    public void AddInteractScreenplay(string name, InteractScreenplay.TriggerState state, bool isTemp)
    {
        //检查有没有重复的，有重复的不让添加
        for (int i = 0; i < InteractScreenplayList.Count; i++)
        {
            // Only the name is compared, so a duplicate with a different state or temporary flag
            // is still ignored.
            if (InteractScreenplayList[i].ScreenplayName == name)
            {
                return;
            }
        }

        var screenplay = new InteractScreenplay();
        screenplay.ScreenplayName = name;
        screenplay.State = state;
        screenplay.IsTemporary = isTemp;

        InteractScreenplayList.Add(screenplay);
    }

    public void RemoveInteractScreenplay(string name)
    {
        for (int i = 0; i < InteractScreenplayList.Count; i++)
        {
            if (InteractScreenplayList[i].ScreenplayName == name)
            {
                InteractScreenplayList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 输出没有运行状态的 ScreenplayList
    /// </summary>
    /// <param name="data"></param>
    public void CopyForOutput(FacilityGameplayData data)
    {
        InteractScreenplayList = new List<InteractScreenplay>();
        // Clone makes a new array holding the same strings, so later slot edits in either array do
        // not affect the other; a null source stays null.
        ReplaceFacilityGUIDArray = data.ReplaceFacilityGUIDArray?.Clone() as string[];
        
        FacilityGUID = data.FacilityGUID;
        RepairID = data.RepairID;
        IsClickPop = data.IsClickPop;
    }
}

[Serializable]
public class InteractScreenplay
{
    public string ScreenplayName;
    public TriggerState State;
    public bool IsTemporary;
    
    public enum TriggerState
    {
         All,
         New,
         Trash
    }
}

/// <summary>
/// 设施交互事件列表
/// </summary>
[Serializable]
public class FacilityGameplayList : ScriptableObject
{
    public List<FacilityGameplayData> datas;
}
