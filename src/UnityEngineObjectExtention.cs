/*
 * Exposes Unity's null check, which treats destroyed objects as null, to Lua.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
[ReflectionUse]
public static class UnityEngineObjectExtention
{
	public static bool IsNull(this Object o)
	{
        return o == null;
	}
}
