/*
 * Binds ReactionBaseInfoSheet to xLua: Lua can construct a sheet, call InitDictionary, Init and
 * GetReactionBaseInfoData on it, and read or replace its DataArray. __Register records three
 * methods, one getter and one setter, then the constructor. Each callback takes the sheet from
 * stack slot 1 and any argument from slot 2, calls the matching C# member, and reports exceptions
 * as Lua errors. DataArray is not declared in ReactionBaseInfoSheet, so it is reached through the
 * RespositoryBase base class.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ReactionBaseInfoSheetWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ReactionBaseInfoSheet);
            // Counts 0, 3, 1, 1 are metamethods, methods, getters and setters, matching the
            // registrations below; keep them in step when members change.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 1, 1, -1);

            Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitDictionary", _m_InitDictionary);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetReactionBaseInfoData", _m_GetReactionBaseInfoData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DataArray", _g_get_DataArray);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DataArray", _s_set_DataArray);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A top of 1 means only the class table from the Lua call is on the stack, so
                // ReactionBaseInfoSheet() builds a new sheet and any argument ends at the
                // invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ReactionBaseInfoSheet result = new ReactionBaseInfoSheet();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ReactionBaseInfoSheet constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_InitDictionary(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoSheet obj = (ReactionBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The success path returns 0 results from inside the try, so no return is needed
                // after the catch.
                obj.InitDictionary();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetReactionBaseInfoData(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoSheet obj = (ReactionBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The key is read with lua_tostring, so a numeric key 12 is looked up as the
                // string "12".
                string key = LuaAPI.lua_tostring(L, 2);
                // The lookup is the base class's GetData, reached through GetReactionBaseInfoData;
                // its result is pushed as the single return value.
                ReactionBaseInfoData result = obj.GetReactionBaseInfoData(key);
                translator.Push(L, result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoSheet obj = (ReactionBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // Init is virtual, so an override in a subclass runs here instead.
                obj.Init();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_DataArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoSheet obj = (ReactionBaseInfoSheet)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.DataArray);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_DataArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ReactionBaseInfoSheet obj = (ReactionBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to ReactionBaseInfoData[] and the result replaces the
                // whole DataArray in one assignment.
                obj.DataArray = (ReactionBaseInfoData[])translator.GetObject(L, 2, typeof(ReactionBaseInfoData[]));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
