/*
 * Exposes TextTranslateInfoSheet to Lua. It provides a no-argument constructor, the methods Init,
 * InitDictionary, GetTextTranslateInfoData and GetTextTranslate, and a DataArray property holding
 * TextTranslateInfoData entries. Each callback finds the ObjectTranslator for the Lua state, takes
 * the sheet from slot 1 and string arguments from the slots after it, then calls the C# member and
 * pushes any result. Exceptions are turned into Lua errors. __Register fills the method, getter
 * and setter tables before the class table, reusing delegates cached in static fields.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using System;

    public class TextTranslateInfoSheetWrap
    {
        /// <summary>
        /// Cached once per callback so repeated registrations share the same delegate and it stays
        /// referenced while Lua can call it.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction _m_InitDictionaryFunc;
        private static XLua.LuaDLL.lua_CSFunction _m_GetTextTranslateInfoDataFunc;
        private static XLua.LuaDLL.lua_CSFunction _m_InitFunc;
        private static XLua.LuaDLL.lua_CSFunction _m_GetTextTranslateFunc;
        private static XLua.LuaDLL.lua_CSFunction _g_get_DataArrayFunc;
        private static XLua.LuaDLL.lua_CSFunction _s_set_DataArrayFunc;
        private static XLua.LuaDLL.lua_CSFunction __CreateInstanceFunc;

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int num3;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // As with the entry type, only a call with no arguments beyond the class value
                // creates a sheet. Anything else raises a Lua error.
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    TextTranslateInfoSheet o = new TextTranslateInfoSheet();
                    translator.Push(L, o);
                    return 1;
                }
                return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to TextTranslateInfoSheet constructor!");
            }
            catch (Exception exception)
            {
                num3 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num3;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_DataArray(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Reads DataArray from the sheet in slot 1 and hands it to the translator, which
                // chooses how to represent it in Lua.
                translator.Push(L, ((TextTranslateInfoSheet) translator.FastGetCSObj(L, 1)).DataArray);
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetTextTranslate(IntPtr L)
        {
            int num2;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TextTranslateInfoSheet textTranslateInfoSheet = (TextTranslateInfoSheet) translator.FastGetCSObj(L, 1);
                // Lua method-call order puts the sheet in slot 1, the language in slot 2 and the
                // text id in slot 3. So sheet:GetTextTranslate(lang, id) from Lua maps to
                // GetTextTranslate(lang, id) here.
                string languageInfo = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                string textId = XLua.LuaDLL.Lua.lua_tostring(L, 3);
                string textTranslate = textTranslateInfoSheet.GetTextTranslate(languageInfo, textId);
                // The looked-up string is pushed as a Lua string, and returning 1 reports that
                // single result.
                XLua.LuaDLL.Lua.lua_pushstring(L, textTranslate);
                return 1;
            }
            catch (Exception exception)
            {
                num2 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num2;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetTextTranslateInfoData(IntPtr L)
        {
            int num2;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 2 is the only argument and is used as the lookup key. The returned entry is
                // pushed through the translator, so Lua can use the TextId and Translation
                // properties registered for that type.
                TextTranslateInfoData o = ((TextTranslateInfoSheet) translator.FastGetCSObj(L, 1)).GetTextTranslateInfoData(XLua.LuaDLL.Lua.lua_tostring(L, 2));
                translator.Push(L, o);
                return 1;
            }
            catch (Exception exception)
            {
                num2 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num2;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            int num2;
            try
            {
                ((TextTranslateInfoSheet) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).Init();
                // Init has no return value, so no results are reported to Lua. InitDictionary
                // below follows the same pattern.
                return 0;
            }
            catch (Exception exception)
            {
                num2 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num2;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_InitDictionary(IntPtr L)
        {
            int num2;
            try
            {
                ((TextTranslateInfoSheet) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).InitDictionary();
                return 0;
            }
            catch (Exception exception)
            {
                num2 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num2;
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(TextTranslateInfoSheet);
            // The counts 0, 4, 1, 1 mean four methods, one getter and one setter. The method table
            // is left at -3, the getter table at -2 and the setter table at -1, matching the
            // RegisterFunc calls below.
            Utils.BeginObjectRegister(type, L, translator, 0, 4, 1, 1, -1);
            if (_m_InitDictionaryFunc == null)
            {
                _m_InitDictionaryFunc = new XLua.LuaDLL.lua_CSFunction(_m_InitDictionary);
            }
            Utils.RegisterFunc(L, -3, "InitDictionary", _m_InitDictionaryFunc);
            if (_m_GetTextTranslateInfoDataFunc == null)
            {
                _m_GetTextTranslateInfoDataFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetTextTranslateInfoData);
            }
            Utils.RegisterFunc(L, -3, "GetTextTranslateInfoData", _m_GetTextTranslateInfoDataFunc);
            if (_m_InitFunc == null)
            {
                _m_InitFunc = new XLua.LuaDLL.lua_CSFunction(_m_Init);
            }
            Utils.RegisterFunc(L, -3, "Init", _m_InitFunc);
            if (_m_GetTextTranslateFunc == null)
            {
                _m_GetTextTranslateFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetTextTranslate);
            }
            Utils.RegisterFunc(L, -3, "GetTextTranslate", _m_GetTextTranslateFunc);
            if (_g_get_DataArrayFunc == null)
            {
                _g_get_DataArrayFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_DataArray);
            }
            // DataArray appears in both the getter and setter tables under the same name, so Lua
            // can read it and replace it.
            Utils.RegisterFunc(L, -2, "DataArray", _g_get_DataArrayFunc);
            if (_s_set_DataArrayFunc == null)
            {
                _s_set_DataArrayFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_DataArray);
            }
            Utils.RegisterFunc(L, -1, "DataArray", _s_set_DataArrayFunc);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            if (__CreateInstanceFunc == null)
            {
                __CreateInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
            // The class registration comes last and installs __CreateInstance as the constructor.
            Utils.BeginClassRegister(type, L, __CreateInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_DataArray(IntPtr L)
        {
            try
            {
                // Slot 2 is converted to TextTranslateInfoData[] by the translator, and the
                // assignment replaces the sheet's whole array.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ((TextTranslateInfoSheet) translator.FastGetCSObj(L, 1)).DataArray = (TextTranslateInfoData[]) translator.GetObject(L, 2, typeof(TextTranslateInfoData[]));
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            // A setter leaves no results on the stack.
            return 0;
        }
    }
}
