/*
 * Serializable row keyed by ChapterID with strings, a flag and DayCount. DayCount is an int
 * property backed by a TssSdtInt field.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ChapterBaseInfoData
{
    //string
    public string ChapterID;
    //int
    private TssSdtInt _DayCount;
    public int DayCount
    {
        get { return _DayCount; }
        set { _DayCount = value; }
    }
    //string
    public string BonusQuest;
    //string
    public string BonusQuestPhoto;
    //bool
    public bool IsFirstChapter;
    //string
    public string NextChapter;
    //string
    public string Description;
    //string
    public string Title;
}
