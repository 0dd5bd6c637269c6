/*
 * Registers CanvasSizeAdaptor with xLua as a type that has no members callable from Lua, only a
 * no-argument constructor.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class CanvasSizeAdaptorWrap 
    {
        /// <summary>
        /// This cached delegate stays reachable while native Lua holds a pointer to it.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;

        public CanvasSizeAdaptorWrap() {
        }
        
        public static void __Register(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(CanvasSizeAdaptor);
            // All four counts are zero because no metamethods, methods, getters or setters are
            // added before EndObjectRegister.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            System.Type classType = type;
            System.IntPtr classState = L;
            if ((createInstanceFunc == null)) {
                createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
            Utils.BeginClassRegister(classType, classState, createInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Argument 1 is the class table, so any constructor argument makes the top exceed
                // 1 and leads to the error below.
                if ((LuaAPI.lua_gettop(L) == 1)) {
                    CanvasSizeAdaptor instance = new CanvasSizeAdaptor();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CanvasSizeAdaptor constructor!");
        }
    }
}
