/*
 * Exposes TextTranslateInfoData to Lua as a class with a no-argument constructor and two string
 * properties, TextId and Translation. __Register places the getter and setter callbacks in the
 * type's registration tables and then registers the constructor on the class. Every callback finds
 * the ObjectTranslator for the Lua state and takes the target object from stack slot 1. It also
 * turns any C# exception into a Lua error, so exceptions never cross back into native Lua code.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using System;

    public class TextTranslateInfoDataWrap
    {
        /// <summary>
        /// Delegates are kept in static fields so each callback is built once, reused by every
        /// __Register call, and stays referenced while Lua holds it.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction _g_get_TextIdFunc;
        private static XLua.LuaDLL.lua_CSFunction _g_get_TranslationFunc;
        private static XLua.LuaDLL.lua_CSFunction _s_set_TextIdFunc;
        private static XLua.LuaDLL.lua_CSFunction _s_set_TranslationFunc;
        private static XLua.LuaDLL.lua_CSFunction __CreateInstanceFunc;

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int num3;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A top of exactly 1 means the only value is the one the call was made on, so the
                // constructor got no arguments. Any extra argument is rejected.
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    TextTranslateInfoData o = new TextTranslateInfoData();
                    // The new object is pushed through the translator, and returning 1 tells Lua
                    // one result is on the stack.
                    translator.Push(L, o);
                    return 1;
                }
                // luaL_error raises a Lua error, so the value returned here only satisfies the
                // callback signature.
                return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to TextTranslateInfoData constructor!");
            }
            catch (Exception exception)
            {
                // The full exception text, stack trace included, becomes the Lua error message.
                num3 = XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return num3;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_TextId(IntPtr L)
        {
            try
            {
                // A value in slot 1 that is not a TextTranslateInfoData fails the cast, and the
                // catch below reports it as a Lua error.
                XLua.LuaDLL.Lua.lua_pushstring(L, ((TextTranslateInfoData) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).TextId);
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_Translation(IntPtr L)
        {
            try
            {
                XLua.LuaDLL.Lua.lua_pushstring(L, ((TextTranslateInfoData) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).Translation);
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(TextTranslateInfoData);
            // The counts 0, 0, 2, 2 mean no meta-methods, no methods, two getters and two setters.
            // The getter table is left at -2 and the setter table at -1, the indices the
            // RegisterFunc calls below use.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2, -1);
            if (_g_get_TextIdFunc == null)
            {
                _g_get_TextIdFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TextId);
            }
            Utils.RegisterFunc(L, -2, "TextId", _g_get_TextIdFunc);
            if (_g_get_TranslationFunc == null)
            {
                _g_get_TranslationFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_Translation);
            }
            Utils.RegisterFunc(L, -2, "Translation", _g_get_TranslationFunc);
            if (_s_set_TextIdFunc == null)
            {
                _s_set_TextIdFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TextId);
            }
            // Setters use the same names as the getters in their own table, so reading and
            // assigning obj.TextId both work from Lua.
            Utils.RegisterFunc(L, -1, "TextId", _s_set_TextIdFunc);
            if (_s_set_TranslationFunc == null)
            {
                _s_set_TranslationFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_Translation);
            }
            Utils.RegisterFunc(L, -1, "Translation", _s_set_TranslationFunc);
            // Closes the object registration opened above, after all getters and setters are in
            // place.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            if (__CreateInstanceFunc == null)
            {
                __CreateInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
            // The class registration comes after the object registration and installs
            // __CreateInstance as the constructor Lua calls.
            Utils.BeginClassRegister(type, L, __CreateInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_TextId(IntPtr L)
        {
            // The new value is read from slot 2 as a string.
            try
            {
                ((TextTranslateInfoData) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).TextId = XLua.LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            // A setter pushes nothing, so it reports zero results.
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_Translation(IntPtr L)
        {
            try
            {
                ((TextTranslateInfoData) ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1)).Translation = XLua.LuaDLL.Lua.lua_tostring(L, 2);
            }
            catch (Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }
    }
}
