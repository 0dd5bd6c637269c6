/*
 * Declares the type lists that xLua's code generator reads through their attributes: classes
 * exposed to Lua, the delegate types C# can call when Lua assigns a function to them, and a member
 * blacklist that is empty, so nothing is excluded.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using UnityEngine.UI;
using XLua;

public static class XLuaCustomExport
{
    /// <summary>
    /// 仅需添加静态属性，XLua会通过pdb来分析导出
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    [ReflectionUse] // 加载DLL
    public static List<Type> luaCallCSList = new List<Type>
    {
            typeof (MoreMovePanelHelper),
            typeof (AutoPlotAIManager),
    };

    /// <summary>
    /// CSharpCallLua用于生成CSharp调用Lua的delegate，如lua代码给c#的某个function赋值的时候，该function为delegate类型
    /// 检查XLua\Gen\DelegatesGensBridge.cs里是否包含了指定delegate，如果找不到那么需要重新生成代码
    /// </summary>
    [CSharpCallLua]
    public static List<Type> CSharpCallLua = new List<Type>
    {
            typeof (AutoPlotAIManager.PlotInfo),
    };

    //黑名单参考 LuaEngine.md,
    [BlackList]
    public static List<List<string>> BlackList = new List<List<string>>
    {
    };
}
