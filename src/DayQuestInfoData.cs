/*
 * Serializable row tying a QuestID to a ChapterID and DayIndex. DayIndex is an int property over a
 * TssSdtInt field.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DayQuestInfoData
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
    public string QuestID;
}
