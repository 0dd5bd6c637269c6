/*
 * Serves reaction entries to Lua: LuaCallCSharp marks the type for xLua wrapper generation,
 * GetReactionBaseInfoData passes its key to the inherited GetData, and Init simply calls
 * InitDictionary.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class ReactionBaseInfoSheet : RespositoryBase<ReactionBaseInfoSheet,ReactionBaseInfoData>
{
    public void InitDictionary()
    {
    }

    public ReactionBaseInfoData GetReactionBaseInfoData(string key)
    {
        return GetData(key);
    }

    public virtual void Init()
    {
        InitDictionary();
    }
    
}
