/*
 * Binds RepairBaseInfoData to xLua so Lua can build the type and read or write its five fields by
 * name. __Register records a getter and a setter per field, then __CreateInstance as the
 * constructor. The string and int fields move through direct Lua stack pushes and conversions,
 * while the two arrays go through the translator's Push and GetObject. Every callback takes the
 * object from stack slot 1 and, in setters, the new value from slot 2, and turns any C# exception
 * into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class RepairBaseInfoDataWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(RepairBaseInfoData);
            // The 5, 5 getter and setter counts match the five getter and five setter
            // registrations below; a new field needs a registration and a raised count.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 5, 5, -1);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RepairId", _g_get_RepairId);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IconPrefix", _g_get_IconPrefix);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SelectCount", _g_get_SelectCount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SelectNameArray", _g_get_SelectNameArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SelectCostArray", _g_get_SelectCostArray);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RepairId", _s_set_RepairId);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IconPrefix", _s_set_IconPrefix);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SelectCount", _s_set_SelectCount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SelectNameArray", _s_set_SelectNameArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SelectCostArray", _s_set_SelectCostArray);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Only the constructor is attached at class level; no static members are exposed.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Needed so native Lua can call this static method under ahead-of-time compilation; the
        /// same attribute sits on every callback here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // With no arguments only the class table from the Lua call sits on the stack;
                // RepairBaseInfoData(x) makes the top 2 and reaches the invalid-arguments error
                // below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    RepairBaseInfoData result = new RepairBaseInfoData();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached when the stack top is anything but 1, as with RepairBaseInfoData(1, 2).
            return LuaAPI.luaL_error(L, "invalid arguments to RepairBaseInfoData constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_RepairId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 holds something other than a RepairBaseInfoData, the cast or field
                // access throws and the catch reports it as a Lua error.
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.RepairId);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_IconPrefix(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.IconPrefix);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_SelectCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // SelectCount, an int field, uses xLua's integer push rather than lua_pushnumber.
                LuaAPI.xlua_pushinteger(L, obj.SelectCount);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_SelectNameArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // The string array is pushed as one object through the translator, since no single
                // primitive push covers an array.
                translator.Push(L, obj.SelectNameArray);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_SelectCostArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // Same path as SelectNameArray, for the int[] of costs.
                translator.Push(L, obj.SelectCostArray);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_RepairId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // lua_tostring turns a number in slot 2 into its string form, so assigning 7
                // stores "7".
                obj.RepairId = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_IconPrefix(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // Same string conversion as RepairId; the prefix is stored exactly as converted.
                obj.IconPrefix = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_SelectCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // SelectCount is set on its own; nothing here compares it with the lengths of
                // SelectNameArray or SelectCostArray.
                obj.SelectCount = LuaAPI.xlua_tointeger(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_SelectNameArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // GetObject converts the Lua value in slot 2 to string[], and the result replaces
                // the whole array rather than updating single entries.
                obj.SelectNameArray = (string[])translator.GetObject(L, 2, typeof(string[]));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_SelectCostArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                RepairBaseInfoData obj = (RepairBaseInfoData)translator.FastGetCSObj(L, 1);
                // Same as SelectNameArray but converting to int[]; a failed conversion or cast
                // raises a Lua error through the catch.
                obj.SelectCostArray = (int[])translator.GetObject(L, 2, typeof(int[]));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
