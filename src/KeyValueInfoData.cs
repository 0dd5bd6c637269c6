/*
 * Serializable row pairing a string Key with a string ValueStr.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class KeyValueInfoData
{
    //string
    public string Key;
    //string
    public string ValueStr;
}
