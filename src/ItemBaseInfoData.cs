/*
 * Serializable row keyed by the integer ItemId with a name, description, icon and an IsSuper flag.
 * Type and SubType are int properties that read and write TssSdtInt fields.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ItemBaseInfoData
{
    //int
    public int ItemId;
    //string
    public string Name;
    //string
    public string Desc;
    //string
    public string Icon;
    //Type
    private TssSdtInt _Type;
    public int Type
    {
        get { return _Type; }
        set { _Type = value; }
    }
    //SubType
    private TssSdtInt _SubType;
    public int SubType
    {
        get { return _SubType; }
        set { _SubType = value; }
    }
    //bool
    public bool IsSuper;
}
