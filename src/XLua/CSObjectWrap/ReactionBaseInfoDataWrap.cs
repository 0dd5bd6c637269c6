/*
 * Binds ReactionBaseInfoData to xLua so Lua scripts can build the type and read or write its four
 * fields by name. __Register, run against a Lua state, records a getter and a setter callback for
 * each field, then __CreateInstance as the constructor. Every callback finds the ObjectTranslator
 * for that state, takes the target object from stack slot 1 and, in setters, the new value from
 * slot 2. Each returns how many results it left on the Lua stack: 1 for getters and the
 * constructor, 0 for setters.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ReactionBaseInfoDataWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ReactionBaseInfoData);
            // The counts 0, 0, 4, 4 give the number of metamethods, methods, getters and setters;
            // they match the four getter and four setter registrations below, so a new field needs
            // both a registration and a raised count.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 4, 4, -1);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Condition", _g_get_Condition);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Probability", _g_get_Probability);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ScreenplayPrefix", _g_get_ScreenplayPrefix);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ScreenplayCount", _g_get_ScreenplayCount);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Condition", _s_set_Condition);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Probability", _s_set_Probability);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ScreenplayPrefix", _s_set_ScreenplayPrefix);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ScreenplayCount", _s_set_ScreenplayCount);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Class-level registration attaches only the constructor; no static getters or setters
            // are exposed.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback lets this static method be handed to native Lua as a lua_CSFunction
        /// in ahead-of-time builds such as IL2CPP; every callback below carries it for the same
        /// reason.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class from Lua, as ReactionBaseInfoData(), leaves only the class
                // table on the stack, so the top is 1; any argument pushes it to 2 or more and
                // falls through to the invalid-arguments error, since only the parameterless
                // constructor is offered.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ReactionBaseInfoData result = new ReactionBaseInfoData();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // The message is built with the exception's ToString, so the Lua error shows type,
                // message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ReactionBaseInfoData constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_Condition(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj returns the C# object behind the userdata in slot 1; if it is not a
                // ReactionBaseInfoData, the cast or field access throws and the catch reports a
                // Lua error instead.
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.Condition);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_Probability(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                // lua_pushnumber carries the double unchanged, so a Probability of 0.35 reads back
                // in Lua as 0.35.
                LuaAPI.lua_pushnumber(L, obj.Probability);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_ScreenplayPrefix(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.ScreenplayPrefix);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_ScreenplayCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                // The int goes through xLua's integer push rather than lua_pushnumber.
                LuaAPI.xlua_pushinteger(L, obj.ScreenplayCount);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_Condition(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                // lua_tostring also accepts a number and converts it by Lua's rules, so assigning
                // 5 stores the string "5".
                obj.Condition = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_Probability(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                // lua_tonumber gives 0 when slot 2 is neither a number nor a numeric string, so
                // assigning a table sets Probability to 0 without an error; no range check is
                // made.
                obj.Probability = LuaAPI.lua_tonumber(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_ScreenplayPrefix(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                obj.ScreenplayPrefix = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_ScreenplayCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoData obj = (ReactionBaseInfoData)translator.FastGetCSObj(L, 1);
                // xlua_tointeger reads slot 2 as an int, and the value replaces ScreenplayCount
                // with no sign or range check.
                obj.ScreenplayCount = LuaAPI.xlua_tointeger(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
