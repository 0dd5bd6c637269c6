/*
 * Exposes KeyValueInfoSheet to Lua through xLua, giving scripts a no-argument constructor, the
 * sheet's initialisation and lookup methods, and read and write access to DataArray. Each lookup
 * takes a string key and returns either a KeyValueInfoData object or a single typed value: a
 * string, or a nullable int, float or bool. __Register fills the method, getter and setter tables
 * with delegates cached in static fields and sets the creator on the class table. Every callback
 * resolves the translator for the calling state, casts argument 1 to the sheet, calls one member
 * and pushes its result. Exceptions become Lua errors.
 */
using System;
using UnityEngine;
using XLua;
namespace XLua.CSObjectWrap
{
    public class KeyValueInfoSheetWrap
    {
        /// <summary>
        /// The delegates are built on the first registration and reused by every later one, which
        /// keeps them referenced for as long as native Lua code may hold pointers to them.
        /// </summary>
        private static LuaDLL.lua_CSFunction initDictionaryFunc;
        private static LuaDLL.lua_CSFunction getKeyValueInfoDataFunc;
        private static LuaDLL.lua_CSFunction initFunc;
        private static LuaDLL.lua_CSFunction getStringFunc;
        private static LuaDLL.lua_CSFunction getIntFunc;
        private static LuaDLL.lua_CSFunction getFloatFunc;
        private static LuaDLL.lua_CSFunction getBoolFunc;
        private static LuaDLL.lua_CSFunction getDataArrayFunc;
        private static LuaDLL.lua_CSFunction setDataArrayFunc;
        private static LuaDLL.lua_CSFunction createInstanceFunc;
        public KeyValueInfoSheetWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(KeyValueInfoSheet);
            // The counts 7, 1 and 1 match the seven methods registered at -3 and the single
            // DataArray getter and setter below. Changing the registrations without changing these
            // counts breaks the match.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 1, 1);
            if (KeyValueInfoSheetWrap.initDictionaryFunc == null)
            {
                KeyValueInfoSheetWrap.initDictionaryFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_InitDictionary);
            }
            // Index -3 is the method table left by BeginObjectRegister, and all seven methods go
            // there under their C# names.
            Utils.RegisterFunc(L, -3, "InitDictionary", KeyValueInfoSheetWrap.initDictionaryFunc);
            if (KeyValueInfoSheetWrap.getKeyValueInfoDataFunc == null)
            {
                KeyValueInfoSheetWrap.getKeyValueInfoDataFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_GetKeyValueInfoData);
            }
            Utils.RegisterFunc(L, -3, "GetKeyValueInfoData", KeyValueInfoSheetWrap.getKeyValueInfoDataFunc);
            if (KeyValueInfoSheetWrap.initFunc == null)
            {
                KeyValueInfoSheetWrap.initFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_Init);
            }
            Utils.RegisterFunc(L, -3, "Init", KeyValueInfoSheetWrap.initFunc);
            if (KeyValueInfoSheetWrap.getStringFunc == null)
            {
                KeyValueInfoSheetWrap.getStringFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_GetString);
            }
            Utils.RegisterFunc(L, -3, "GetString", KeyValueInfoSheetWrap.getStringFunc);
            if (KeyValueInfoSheetWrap.getIntFunc == null)
            {
                KeyValueInfoSheetWrap.getIntFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_GetInt);
            }
            Utils.RegisterFunc(L, -3, "GetInt", KeyValueInfoSheetWrap.getIntFunc);
            if (KeyValueInfoSheetWrap.getFloatFunc == null)
            {
                KeyValueInfoSheetWrap.getFloatFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_GetFloat);
            }
            Utils.RegisterFunc(L, -3, "GetFloat", KeyValueInfoSheetWrap.getFloatFunc);
            if (KeyValueInfoSheetWrap.getBoolFunc == null)
            {
                KeyValueInfoSheetWrap.getBoolFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._m_GetBool);
            }
            Utils.RegisterFunc(L, -3, "GetBool", KeyValueInfoSheetWrap.getBoolFunc);
            if (KeyValueInfoSheetWrap.getDataArrayFunc == null)
            {
                KeyValueInfoSheetWrap.getDataArrayFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._g_get_DataArray);
            }
            // DataArray is registered twice: here in the getter table at -2, and next in the
            // setter table at -1.
            Utils.RegisterFunc(L, -2, "DataArray", KeyValueInfoSheetWrap.getDataArrayFunc);
            if (KeyValueInfoSheetWrap.setDataArrayFunc == null)
            {
                KeyValueInfoSheetWrap.setDataArrayFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap._s_set_DataArray);
            }
            Utils.RegisterFunc(L, -1, "DataArray", KeyValueInfoSheetWrap.setDataArrayFunc);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            if (KeyValueInfoSheetWrap.createInstanceFunc == null)
            {
                KeyValueInfoSheetWrap.createInstanceFunc = new LuaDLL.lua_CSFunction(KeyValueInfoSheetWrap.__CreateInstance);
            }
            // __CreateInstance is installed as the creator for the class table, and
            // EndClassRegister closes the class registration.
            Utils.BeginClassRegister(type, L, KeyValueInfoSheetWrap.createInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack holding exactly one value constructs the sheet. Any other count,
                // such as passing arguments, reaches the invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    KeyValueInfoSheet o = new KeyValueInfoSheet();
                    translator.Push(L, o);
                    result = 1;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The exception text is returned as a Lua error instead of letting the managed
                // exception leave the callback.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            result = LuaDLL.Lua.luaL_error(L, "invalid arguments to KeyValueInfoSheet constructor!");
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_InitDictionary(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Argument 1 is the receiver of a colon call. A wrong type fails the cast, a null
                // receiver fails on the call, and both are caught and reported.
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                keyValueInfoSheet.InitDictionary();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetKeyValueInfoData(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                // The key is read from argument 2 as a Lua string, and the KeyValueInfoData object
                // the sheet returns for it is pushed through the translator.
                string key = LuaDLL.Lua.lua_tostring(L, 2);
                KeyValueInfoData keyValueInfoData = keyValueInfoSheet.GetKeyValueInfoData(key);
                translator.Push(L, keyValueInfoData);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                keyValueInfoSheet.Init();
                // Like InitDictionary, Init pushes nothing, so the Lua call yields no values.
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetString(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                string key = LuaDLL.Lua.lua_tostring(L, 2);
                string value = keyValueInfoSheet.GetString(key);
                // The string result is pushed directly with lua_pushstring, and the call returns
                // one value.
                LuaDLL.Lua.lua_pushstring(L, value);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetInt(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                string key = LuaDLL.Lua.lua_tostring(L, 2);
                // The nullable result goes to Push unchanged, so a null result is not turned into
                // 0 at this point.
                int? value = keyValueInfoSheet.GetInt(key);
                translator.Push(L, value);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetFloat(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                string key = LuaDLL.Lua.lua_tostring(L, 2);
                // As with GetInt, the float? result is pushed as is, so a null result is not
                // replaced by 0.0 here.
                float? value = keyValueInfoSheet.GetFloat(key);
                translator.Push(L, value);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetBool(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                string key = LuaDLL.Lua.lua_tostring(L, 2);
                // The bool? result is pushed unchanged, so a null result is not replaced by false
                // in this callback.
                bool? value = keyValueInfoSheet.GetBool(key);
                translator.Push(L, value);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_DataArray(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                // The array is pushed as the single result, and result is set to 1 only after the
                // try block succeeds.
                translator.Push(L, keyValueInfoSheet.DataArray);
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
        private static int _s_set_DataArray(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeyValueInfoSheet keyValueInfoSheet = (KeyValueInfoSheet)translator.FastGetCSObj(L, 1);
                // The translator converts argument 2 to KeyValueInfoData[] before it is assigned.
                // A failure in the conversion, the cast or the assignment is reported through the
                // catch.
                keyValueInfoSheet.DataArray = (KeyValueInfoData[])translator.GetObject(L, 2, typeof(KeyValueInfoData[]));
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
