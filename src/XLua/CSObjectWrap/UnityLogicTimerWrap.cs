/*
 * Exposes the UnityLogicTimer class to Lua through xLua so scripts can construct timers and call
 * StartTimer, StopTimer, ClearALL, Update and Destroy. __Register installs five instance methods
 * and a constructor into the Lua state. Each method callback reads the target object from stack
 * slot 1 and its arguments from the slots after it, calls the C# method, and pushes any result.
 * Exceptions thrown in C# become Lua errors prefixed with "c# exception:", so Lua code can catch
 * them with pcall.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class UnityLogicTimerWrap 
    {
        /// <summary>
        /// Each callback delegate is created on the first registration and cached in a static
        /// field. Later registrations reuse the same instance, and the field keeps it referenced
        /// while native Lua code holds a pointer to it.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction startTimerFunc;
        private static XLua.LuaDLL.lua_CSFunction stopTimerFunc;
        private static XLua.LuaDLL.lua_CSFunction clearAllFunc;
        private static XLua.LuaDLL.lua_CSFunction updateFunc;
        private static XLua.LuaDLL.lua_CSFunction destroyFunc;
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        
        public UnityLogicTimerWrap()
        {
        }
        
		public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UnityLogicTimer);
			// The 5 is the number of instance methods registered below; it should match the
			// RegisterFunc calls if a method is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 5, 0, 0, -1);
			
			
            
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartTimer", startTimerFunc == null ? (startTimerFunc = new XLua.LuaDLL.lua_CSFunction(_m_StartTimer)) : startTimerFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StopTimer", stopTimerFunc == null ? (stopTimerFunc = new XLua.LuaDLL.lua_CSFunction(_m_StopTimer)) : stopTimerFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearALL", clearAllFunc == null ? (clearAllFunc = new XLua.LuaDLL.lua_CSFunction(_m_ClearALL)) : clearAllFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Update", updateFunc == null ? (updateFunc = new XLua.LuaDLL.lua_CSFunction(_m_Update)) : updateFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destroy", destroyFunc == null ? (destroyFunc = new XLua.LuaDLL.lua_CSFunction(_m_Destroy)) : destroyFunc);
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Registers __CreateInstance as the constructor that Lua calls when the class table is
		    // called, for example UnityLogicTimer().
		    Utils.BeginClassRegister(type, L, createInstanceFunc == null ? (createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance)) : createInstanceFunc, 1, 0, 0);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // Only a call with no user arguments is accepted. Stack slot 1 holds the class table
            // itself, so a top of 1 means UnityLogicTimer() was called with nothing in the
            // parentheses. Any other count falls through to the invalid-arguments error.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    UnityLogicTimer gen_ret = new UnityLogicTimer();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UnityLogicTimer constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StartTimer(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 must hold the timer instance, so Lua must use colon syntax such as
                // timer:StartTimer(...).
                UnityLogicTimer gen_to_be_invoked = (UnityLogicTimer)translator.FastGetCSObj(L, 1);
                
            
                
                {
                    int gen_param_count = LuaAPI.lua_gettop(L);
            
                    // The overload is chosen by argument count and type. For timer:StartTimer(2,
                    // fn) the top is 3 and slot 2 is a number, so this branch runs. A numeric
                    // string in slot 2 fails the LUA_TNUMBER test and leads to the
                    // invalid-arguments error.
                    if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&&translator.Assignable<PelviRio.Callback>(L, 3)) 
                    {
                        // The Lua number is a double and is narrowed to float here.
                        float _delayTime = (float)LuaAPI.lua_tonumber(L, 2);
                        PelviRio.Callback _callBack = translator.GetDelegate<PelviRio.Callback>(L, 3);
                        
                        int gen_ret = gen_to_be_invoked.StartTimer( _delayTime, _callBack );
                        // The integer returned by StartTimer is pushed, and returning 1 gives the
                        // Lua caller exactly one result.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        
                        return 1;
                    }
                    // For the looping form, timer:StartTimer(2, true, fn) gives a top of 4 with a
                    // boolean in slot 3. This overload returns nothing, so no value is pushed and
                    // the callback returns 0.
                    if(gen_param_count == 4&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&&translator.Assignable<PelviRio.Callback>(L, 4)) 
                    {
                        float _delayTime = (float)LuaAPI.lua_tonumber(L, 2);
                        bool _loop = LuaAPI.lua_toboolean(L, 3);
                        PelviRio.Callback _callBack = translator.GetDelegate<PelviRio.Callback>(L, 4);
                        
                        gen_to_be_invoked.StartTimer( _delayTime, _loop, _callBack );
                        
                        
                        
                        return 0;
                    }
                    
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UnityLogicTimer.StartTimer!");
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopTimer(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityLogicTimer gen_to_be_invoked = (UnityLogicTimer)translator.FastGetCSObj(L, 1);
                {
                    // No count or type check is made, so whatever sits in slot 2 is read as an
                    // integer and passed to StopTimer.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.StopTimer( _id );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearALL(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityLogicTimer gen_to_be_invoked = (UnityLogicTimer)translator.FastGetCSObj(L, 1);
                
                
                gen_to_be_invoked.ClearALL(  );
                
                
                
                return 0;
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Update(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityLogicTimer gen_to_be_invoked = (UnityLogicTimer)translator.FastGetCSObj(L, 1);
                {
                    // Both values are read without type checks and narrowed to float. They are
                    // passed on in this order: passedTime first, then dt.
                    float _passedTime = (float)LuaAPI.lua_tonumber(L, 2);
                    float _dt = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    gen_to_be_invoked.Update( _passedTime, _dt );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destroy(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityLogicTimer gen_to_be_invoked = (UnityLogicTimer)translator.FastGetCSObj(L, 1);
                
                
                // Only the C# method is called here; the Lua-side reference held in slot 1 stays
                // valid after this returns.
                gen_to_be_invoked.Destroy(  );
                
                
                
                return 0;
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		
		
		
		
    }
}
