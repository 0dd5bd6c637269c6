/*
 * Serializable row identified by ChapterID and DayIndex together, carrying an icon name, a bonus
 * id, a Lua file name and display text. DayIndex and BonusId are int properties over TssSdtInt
 * fields.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DayBaseInfoData
{
    //string
    public string ChapterID;
    //int
    private TssSdtInt _DayIndex;
    public int DayIndex
    {
        get { return _DayIndex; }
        set { _DayIndex = value; }
    }
    //string
    public string IconName;
    //int
    private TssSdtInt _BonusId;
    public int BonusId
    {
        get { return _BonusId; }
        set { _BonusId = value; }
    }
    //string
    public string QuestLuaFile;
    //string
    public string Description;
    //string
    public string Title;
}
