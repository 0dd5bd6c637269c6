/*
 * Runs real Lua code through the XLua bridge. It checks that the TimerUtility wrap exposes members
 * and static fields, that a Lua function passed as a callback becomes a delegate backed by
 * DelegateBridge, that LuaManager starts and answers panel calls with no Lua scripts to load, and
 * that a C# exception in a wrapped call surfaces as a Lua error. Every test starts from FreshEnv.
 */
using System;
using System.IO;
using Garvora.Lua;
using UnityEngine;
using XLua;
using Xunit;

// The XLua bridge on a real Lua: the game's generated wraps, DelegateBridge and LuaManager with
// its scripts absent (they are hidden content and are not written).
[Collection("Engine")]
public class LuaTests
{
    private static LuaEnv FreshEnv()
    {
        EngineLoop.Reset();
        LuaManager.Dispose();
        return LuaManager.EnvInstance;
    }

    [Fact]
    public void LuaCallsTimerUtilityThroughItsWrap()
    {
        var env = FreshEnv();
        TimerUtility.Instance.AddDelay("fromCSharp", 1f, () => { }, null);
        EngineLoop.Step();

        object[] ret = env.DoString(@"
            local timers = CS.TimerUtility.Instance
            CS.TimerUtility.sCurrentTimerName = 'setByLua'
            return timers:IsTimerExist('fromCSharp'), timers:IsTimerExist('none')");

        // The two Lua return values arrive as one object array, and the static field assigned in
        // Lua reads back from C#.
        Assert.Equal(new object[] { true, false }, ret);
        Assert.Equal("setByLua", TimerUtility.sCurrentTimerName);
    }

    [Fact]
    public void LuaFunctionRunsAsItsDelegateThroughDelegateBridge()
    {
        var env = FreshEnv();
        env.DoString(@"
            fired = 0
            function onTimer() fired = fired + 1 end
            CS.TimerUtility.Instance:AddDelay('luaTimer', 0.5, onTimer, nil)");

        // One engine second covers the 0.5-second delay; fired equal to 1 shows the Lua callback
        // ran exactly once.
        EngineLoop.Run(1f);

        Assert.Equal(1, env.Global.Get<int>("fired"));
        Assert.IsType<DelegateBridge>(env.Global.Get<Action>("onTimer").Target);
    }

    [Fact]
    public void LuaManagerBootsWithoutScriptsAndPanelCallsReturn()
    {
        FreshEnv();
        var prefab = new GameObject("LuaManagerInstance");
        prefab.SetActive(false);
        prefab.AddComponent<LuaManager>();
        Resources.Register("Prefabs/LuaManagerInstance", prefab);
        var log = new StringWriter();
        var stderr = Console.Error;
        // Standard error is captured so the main script path it reports can be checked, and it is
        // restored in finally even if an assert fails.
        Console.SetError(log);
        try
        {
            Assert.NotNull(LuaManager.Instance);
            Assert.Null(LuaManager.OpenLuaPanel("PanelMoreMoves"));
            LuaManager.FireLuaEvent("evtGameEnd");
            EngineLoop.Run(2f);
        }
        finally
        {
            Console.SetError(stderr);
        }

        Assert.Contains("LuaScripts/main.lua.bytes", log.ToString());
        Assert.True(LuaManager.Instance != null);
    }

    [Fact]
    public void CSharpExceptionInAWrappedCallIsALuaErrorThatPcallCatches()
    {
        var env = FreshEnv();

        object[] ret = env.DoString(@"
            return pcall(function() return CS.TimerUtility.Instance:IsTimerExist(nil) end)");

        // pcall yields false and the message, which names both the exception type and the wrap it
        // passed through.
        Assert.Equal(false, ret[0]);
        Assert.Contains("ArgumentNullException", (string)ret[1]);
        Assert.Contains("TimerUtilityWrap", (string)ret[1]);
    }
}
