/*
 * Serializable row keyed by DrawableId with an integer Type and a Name.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DrawableResInfoData
{
    //string
    public string DrawableId;
    //int
    public int Type;
    //string
    public string Name;
}
