/*
 * Serializable row of three strings, grouped by ComicId in ComicBaseInfoSheet.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ComicBaseInfoData
{
    //string
    public string ComicId;
    //string
    public string Content;
    //string
    public string Background;
}
