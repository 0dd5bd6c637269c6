/*
 * Marks WaitForSeconds and WWW for xLua's LuaCallCSharp generation so script code can construct
 * and yield them; each access builds a new list.
 */
using System.Collections.Generic;
using XLua;
using System;

public static class CoroutineConfig
{
    [LuaCallCSharp(XLua.GenFlag.No)]
    public static List<Type> LuaCallCSharp
    {
        get
        {
            var ret =  new List<Type>
            {
                typeof(UnityEngine.WaitForSeconds),
                typeof(UnityEngine.WWW),
            };

            return ret;
        }
    }
}
