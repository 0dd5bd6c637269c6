/*
 * Exposes ItemBaseInfoSheet to Lua through xLua by filling the object's method, getter and setter
 * tables and giving the class table a constructor. __Register must run for a Lua state before any
 * callback here can be reached from that state. Each callback looks up the ObjectTranslator for
 * the calling state and takes the sheet instance from argument 1. It then calls the matching
 * member and pushes any result back onto the Lua stack. Exceptions inside a callback are reported
 * as Lua errors. The delegate fields are static, so every Lua state that registers the type shares
 * them.
 */
using System;
using UnityEngine;
using XLua;
namespace XLua.CSObjectWrap
{
    public class ItemBaseInfoSheetWrap
    {
        /// <summary>
        /// Each delegate is created on the first __Register call and kept in a static field. Later
        /// registrations reuse the same instance, and the object stays referenced while native Lua
        /// code may still call through it.
        /// </summary>
        private static LuaDLL.lua_CSFunction initDictionaryFunc;
        private static LuaDLL.lua_CSFunction getItemBaseInfoDataFunc;
        private static LuaDLL.lua_CSFunction initFunc;
        private static LuaDLL.lua_CSFunction getDataArrayFunc;
        private static LuaDLL.lua_CSFunction setDataArrayFunc;
        private static LuaDLL.lua_CSFunction createInstanceFunc;
        public ItemBaseInfoSheetWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ItemBaseInfoSheet);
            // The counts 3, 1 and 1 must match the registrations that follow: three methods, one
            // getter and one setter, all placed before EndObjectRegister closes the tables.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 1, 1);
            if (ItemBaseInfoSheetWrap.initDictionaryFunc == null)
            {
                ItemBaseInfoSheetWrap.initDictionaryFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap._m_InitDictionary);
            }
            // Index -3 is the method table, -2 the getter table and -1 the setter table, as left
            // on the stack by BeginObjectRegister. The same name, DataArray, goes into both the
            // getter and the setter tables.
            Utils.RegisterFunc(L, -3, "InitDictionary", ItemBaseInfoSheetWrap.initDictionaryFunc);
            if (ItemBaseInfoSheetWrap.getItemBaseInfoDataFunc == null)
            {
                ItemBaseInfoSheetWrap.getItemBaseInfoDataFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap._m_GetItemBaseInfoData);
            }
            Utils.RegisterFunc(L, -3, "GetItemBaseInfoData", ItemBaseInfoSheetWrap.getItemBaseInfoDataFunc);
            if (ItemBaseInfoSheetWrap.initFunc == null)
            {
                ItemBaseInfoSheetWrap.initFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap._m_Init);
            }
            Utils.RegisterFunc(L, -3, "Init", ItemBaseInfoSheetWrap.initFunc);
            if (ItemBaseInfoSheetWrap.getDataArrayFunc == null)
            {
                ItemBaseInfoSheetWrap.getDataArrayFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap._g_get_DataArray);
            }
            Utils.RegisterFunc(L, -2, "DataArray", ItemBaseInfoSheetWrap.getDataArrayFunc);
            if (ItemBaseInfoSheetWrap.setDataArrayFunc == null)
            {
                ItemBaseInfoSheetWrap.setDataArrayFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap._s_set_DataArray);
            }
            Utils.RegisterFunc(L, -1, "DataArray", ItemBaseInfoSheetWrap.setDataArrayFunc);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            if (ItemBaseInfoSheetWrap.createInstanceFunc == null)
            {
                ItemBaseInfoSheetWrap.createInstanceFunc = new LuaDLL.lua_CSFunction(ItemBaseInfoSheetWrap.__CreateInstance);
            }
            // Installs __CreateInstance as the creator for the class table, and EndClassRegister
            // closes that table with the same translator.
            Utils.BeginClassRegister(type, L, ItemBaseInfoSheetWrap.createInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute lets this static method act as a native callback under ahead-of-time
        /// compilation, where Lua calls it through a function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack holding exactly one value builds an object. Any other count, such
                // as passing constructor arguments, leaves the try block and reaches the
                // invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    ItemBaseInfoSheet o = new ItemBaseInfoSheet();
                    translator.Push(L, o);
                    result = 1;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // A managed exception becomes a Lua error that carries the exception text, so it
                // does not propagate out of the callback into native code.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            result = LuaDLL.Lua.luaL_error(L, "invalid arguments to ItemBaseInfoSheet constructor!");
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_InitDictionary(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Argument 1 is the receiver of a colon call. A value that is not an
                // ItemBaseInfoSheet fails the cast, a null one fails on the method call, and both
                // cases land in the catch.
                ItemBaseInfoSheet itemBaseInfoSheet = (ItemBaseInfoSheet)translator.FastGetCSObj(L, 1);
                itemBaseInfoSheet.InitDictionary();
                // Returning 0 tells Lua that the call pushed no results.
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetItemBaseInfoData(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ItemBaseInfoSheet itemBaseInfoSheet = (ItemBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The id is read from argument 2 as an integer, and the data object found for it
                // is pushed as the single result.
                int id = LuaDLL.Lua.xlua_tointeger(L, 2);
                ItemBaseInfoData itemBaseInfoData = itemBaseInfoSheet.GetItemBaseInfoData(id);
                translator.Push(L, itemBaseInfoData);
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
                ItemBaseInfoSheet itemBaseInfoSheet = (ItemBaseInfoSheet)translator.FastGetCSObj(L, 1);
                itemBaseInfoSheet.Init();
                result = 0;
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
                ItemBaseInfoSheet itemBaseInfoSheet = (ItemBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // result is set to 1 only after the try block, so a failed push returns the error
                // value instead of a result count.
                translator.Push(L, itemBaseInfoSheet.DataArray);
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
                ItemBaseInfoSheet itemBaseInfoSheet = (ItemBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The translator converts argument 2 to ItemBaseInfoData[], and the setter returns
                // no values to Lua.
                itemBaseInfoSheet.DataArray = (ItemBaseInfoData[])translator.GetObject(L, 2, typeof(ItemBaseInfoData[]));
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
