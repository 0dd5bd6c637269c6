/*
 * Serializable row holding an icon, name and description, keyed by the integer BonusId.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BonusInfoData
{
    //int
    public int BonusId;
    //string
    public string Icon;
    //string
    public string Name;
    //string
    public string Desc;
}
