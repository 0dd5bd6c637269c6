/*
 * Exposes GameMain.LimitType to Lua as a class table holding the members None, Move, Timer and
 * Count plus a __CastFrom converter. __Register fills the table for one Lua state, and __CastFrom
 * takes a number or an exact name and pushes the enum value back to Lua.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class GameMainLimitTypeWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The per-value part stays empty, so a LimitType value in Lua has no members of its
            // own.
            Utils.BeginObjectRegister(typeof(GameMain.LimitType), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(GameMain.LimitType), L, translator, null, null, null, null, null);
            // The value lines and the converter below must stay between this call and
            // EndClassRegister.
            Utils.BeginClassRegister(typeof(GameMain.LimitType), L, null, 5, 0, 0);
            Utils.RegisterObject(L, translator, -4, "None", GameMain.LimitType.None);
            Utils.RegisterObject(L, translator, -4, "Move", GameMain.LimitType.Move);
            Utils.RegisterObject(L, translator, -4, "Timer", GameMain.LimitType.Timer);
            Utils.RegisterObject(L, translator, -4, "Count", GameMain.LimitType.Count);
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(GameMain.LimitType), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes types = LuaDLL.Lua.lua_type(L, 1);
            // An integer is cast with no range check, so a number outside every member still
            // becomes a LimitType without error.
            if (types == LuaTypes.LUA_TNUMBER)
            {
                translator.PushGameMainLimitType(L, (GameMain.LimitType) LuaDLL.Lua.xlua_tointeger(L, 1));
                return 1;
            }
            // Any type other than number or string raises a Lua error that names that type.
            if (types != LuaTypes.LUA_TSTRING)
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for GameMain.LimitType! Expect number or string, got + " + types);
            }
            // Each branch matches one exact name, pushes its member and returns 1 as its single
            // result.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
            {
                translator.PushGameMainLimitType(L, GameMain.LimitType.None);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Move"))
            {
                translator.PushGameMainLimitType(L, GameMain.LimitType.Move);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Timer"))
            {
                translator.PushGameMainLimitType(L, GameMain.LimitType.Timer);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Count"))
            {
                translator.PushGameMainLimitType(L, GameMain.LimitType.Count);
                return 1;
            }
            // A string that is not one of the four names raises a Lua error.
            return LuaDLL.Lua.luaL_error(L, "invalid string for GameMain.LimitType!");
        }
    }
}
