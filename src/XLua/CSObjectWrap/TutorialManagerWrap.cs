/*
 * Exposes TutorialManager to Lua through xLua. Destroy and IsTutorialFinished are instance
 * methods, reached with a colon on a TutorialManager object. Reset and IsTutorialRunning are
 * static and are called on the class. Each callback unpacks its arguments from the Lua stack,
 * forwards them to TutorialManager and pushes back at most one boolean. A thrown C# exception
 * becomes a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class TutorialManagerWrap
    {
        /// <summary>
        /// Cached delegates, built on first registration and reused afterwards. Static fields keep
        /// them reachable for native callers.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction destroyFunc;
        private static XLua.LuaDLL.lua_CSFunction isTutorialFinishedFunc;
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        private static XLua.LuaDLL.lua_CSFunction resetFunc;
        private static XLua.LuaDLL.lua_CSFunction isTutorialRunningFunc;
        public TutorialManagerWrap() {            
        }
        
        public static void __Register(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TutorialManager);
			// Two instance methods and no getters or setters, matching the two registrations at -3
			// below.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 0, 0, -1
			);
			System.IntPtr ldDestroy0 = L;
			// -3 is the instance method slot, so Lua calls manager:Destroy() with the object as
			// receiver.
			int refTargetDestroy2 = -3;
			string nameDestroy3 = "Destroy";
			if (destroyFunc==null)
			destroyFunc = new XLua.LuaDLL.lua_CSFunction(_m_Destroy);
			Utils.RegisterFunc(ldDestroy0, refTargetDestroy2, nameDestroy3, destroyFunc);

			System.IntPtr ldIsTutorialFinished4 = L;
			int refTargetIsTutorialFinished6 = -3;
			string nameIsTutorialFinished7 = "IsTutorialFinished";
			if (isTutorialFinishedFunc==null)
			isTutorialFinishedFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsTutorialFinished);
			Utils.RegisterFunc(ldIsTutorialFinished4, refTargetIsTutorialFinished6, nameIsTutorialFinished7, isTutorialFinishedFunc);

			Utils.EndObjectRegister(type, L, translator, 
			null, 
			null, 
			null, 
			null, 
			null);

			System.Type classType = type;
			System.IntPtr ldParrent = L;
			if (createInstanceFunc==null)
			createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
			// Opens the class tables after the object tables are closed, so the -4 indices below
			// reach the class table.
			Utils.BeginClassRegister(classType, ldParrent, createInstanceFunc, 3, 0, 0);
			System.IntPtr ldReset8 = L;
			int refTargetReset10 = -4;
			string nameReset11 = "Reset";
			if (resetFunc==null)
			resetFunc = new XLua.LuaDLL.lua_CSFunction(_m_Reset_xlua_st_);
			Utils.RegisterFunc(ldReset8, refTargetReset10, nameReset11, resetFunc);

			System.IntPtr ldIsTutorialRunning12 = L;
			int refTargetIsTutorialRunning14 = -4;
			string nameIsTutorialRunning15 = "IsTutorialRunning";
			if (isTutorialRunningFunc==null)
			isTutorialRunningFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsTutorialRunning_xlua_st_);
			Utils.RegisterFunc(ldIsTutorialRunning12, refTargetIsTutorialRunning14, nameIsTutorialRunning15, isTutorialRunningFunc);
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A count of 1 means only the class table was passed, that is, a call with no
                // arguments. Anything else falls through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TutorialManager gen_ret = new TutorialManager();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // Reports the exception text to the Lua caller as a Lua error; the other callbacks
                // do the same.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to TutorialManager constructor!");
        }
        
        
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Reset_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    
                    // A static call that reads nothing from the stack and returns no results.
                    TutorialManager.Reset(  );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The receiver comes from index 1. A non-TutorialManager value fails the cast and
                // is reported as a Lua error.
                TutorialManager gen_to_be_invoked = (TutorialManager)translator.FastGetCSObj(L, 1);
            
            
                    
                        
                        {
                            
                            gen_to_be_invoked.Destroy(  );
                            
                            
                            
                            return 0;
                        }
                        
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTutorialRunning_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    
                        // No arguments are read; the result is pushed as one Lua boolean.
                        bool gen_ret = TutorialManager.IsTutorialRunning(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTutorialFinished(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TutorialManager gen_to_be_invoked = (TutorialManager)translator.FastGetCSObj(L, 1);
            
            
                {
                    // The receiver is at 1, so the id is at 2. For example,
                    // manager:IsTutorialFinished(5) reads 5 here.
                    int _tutorialId = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsTutorialFinished( _tutorialId );
                        // The answer goes back as a single Lua boolean.
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
