/*
 * Serializable row keyed by FacilityId with a RepairId, a click flag and an array of facility ids.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class FacilityBaseInfoData
{
    //string
    public string FacilityId;
    //string
    public string RepairId;
    //bool
    public bool IsClickPop;
    //string[]
    public string[] ReplaceFacilityId;
}
