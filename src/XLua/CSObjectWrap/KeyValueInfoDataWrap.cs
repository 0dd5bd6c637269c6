/*
 * Exposes the two string properties of KeyValueInfoData, Key and ValueStr, to Lua as readable and
 * writable fields, and lets Lua create an instance with no arguments. __Register fills the getter
 * and setter tables, leaves the method table empty, and installs the constructor on the class
 * table. Each accessor finds the translator for the calling state and reads the object from
 * argument 1. It then moves a string between the Lua stack and the property, and reports any
 * exception as a Lua error.
 */
using System;
using UnityEngine;
using XLua;
namespace XLua.CSObjectWrap
{
    public class KeyValueInfoDataWrap
    {
        /// <summary>
        /// The delegates are created once in __Register and reused across registrations, so each
        /// callback object stays referenced while Lua can call it.
        /// </summary>
        private static LuaDLL.lua_CSFunction getKeyFunc;
        private static LuaDLL.lua_CSFunction getValueStrFunc;
        private static LuaDLL.lua_CSFunction setKeyFunc;
        private static LuaDLL.lua_CSFunction setValueStrFunc;
        private static LuaDLL.lua_CSFunction createInstanceFunc;
        public KeyValueInfoDataWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(KeyValueInfoData);
            // The counts 0, 2 and 2 match what follows: no methods, two getters at index -2 and
            // two setters at index -1.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2);
            if (KeyValueInfoDataWrap.getKeyFunc == null)
            {
                KeyValueInfoDataWrap.getKeyFunc = new LuaDLL.lua_CSFunction(KeyValueInfoDataWrap._g_get_Key);
            }
            // Key and ValueStr each appear in both the getter table at -2 and the setter table at
            // -1, so a Lua read and a Lua write of the same name reach different callbacks.
            Utils.RegisterFunc(L, -2, "Key", KeyValueInfoDataWrap.getKeyFunc);
            if (KeyValueInfoDataWrap.getValueStrFunc == null)
            {
                KeyValueInfoDataWrap.getValueStrFunc = new LuaDLL.lua_CSFunction(KeyValueInfoDataWrap._g_get_ValueStr);
            }
            Utils.RegisterFunc(L, -2, "ValueStr", KeyValueInfoDataWrap.getValueStrFunc);
            if (KeyValueInfoDataWrap.setKeyFunc == null)
            {
                KeyValueInfoDataWrap.setKeyFunc = new LuaDLL.lua_CSFunction(KeyValueInfoDataWrap._s_set_Key);
            }
            Utils.RegisterFunc(L, -1, "Key", KeyValueInfoDataWrap.setKeyFunc);
            if (KeyValueInfoDataWrap.setValueStrFunc == null)
            {
                KeyValueInfoDataWrap.setValueStrFunc = new LuaDLL.lua_CSFunction(KeyValueInfoDataWrap._s_set_ValueStr);
            }
            Utils.RegisterFunc(L, -1, "ValueStr", KeyValueInfoDataWrap.setValueStrFunc);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            if (KeyValueInfoDataWrap.createInstanceFunc == null)
            {
                KeyValueInfoDataWrap.createInstanceFunc = new LuaDLL.lua_CSFunction(KeyValueInfoDataWrap.__CreateInstance);
            }
            // __CreateInstance becomes the creator for the class table, which EndClassRegister
            // then closes.
            Utils.BeginClassRegister(type, L, KeyValueInfoDataWrap.createInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack holding exactly one value creates the object. Any other count falls
                // through to the invalid-arguments error.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    KeyValueInfoData o = new KeyValueInfoData();
                    translator.Push(L, o);
                    result = 1;
                    return result;
                }
            }
            catch (Exception ex)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            result = LuaDLL.Lua.luaL_error(L, "invalid arguments to KeyValueInfoData constructor!");
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_Key(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoData keyValueInfoData = (KeyValueInfoData)translator.FastGetCSObj(L, 1);
                // The string is pushed directly with lua_pushstring rather than through the
                // translator, and the getter returns one result.
                LuaDLL.Lua.lua_pushstring(L, keyValueInfoData.Key);
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
                return result;
            }
            result = 1;
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ValueStr(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoData keyValueInfoData = (KeyValueInfoData)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushstring(L, keyValueInfoData.ValueStr);
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
                return result;
            }
            result = 1;
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_Key(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoData keyValueInfoData = (KeyValueInfoData)translator.FastGetCSObj(L, 1);
                // Argument 2 is read as a Lua string and stored in Key. A receiver of the wrong
                // type fails the cast and is reported through the catch.
                keyValueInfoData.Key = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
                return result;
            }
            result = 0;
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ValueStr(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoData keyValueInfoData = (KeyValueInfoData)translator.FastGetCSObj(L, 1);
                // Same pattern as the Key setter, but the value is stored in ValueStr and the call
                // returns no values.
                keyValueInfoData.ValueStr = LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
                return result;
            }
            result = 0;
            return result;
        }
    }
}
