/*
 * Exposes LevelData.LevelTarget to Lua with a parameterless constructor, a Clone method and
 * read/write Type and Count properties. __Register fills the instance method, getter and setter
 * tables and gives the class table nothing but the constructor. Each callback takes the target
 * from stack index 1; a setter reads the new value from index 2. Type passes through translator
 * calls made for GameTargetType, and Count passes as a Lua integer.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class LevelDataLevelTargetWrap 
    {
        
        
        public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LevelData.LevelTarget);
			// The counts 1, 2, 2 match Clone, the two getters and the two setters.
			Utils.BeginObjectRegister(type, L, translator, 0, 1, 2, 2, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Clone", _m_Clone);
            
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Type", _g_get_Type);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Count", _g_get_Count);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Type", _s_set_Type);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Count", _s_set_Count);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // No static members are registered, so the class table serves only as the constructor.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a call with no arguments passes, since the class table itself occupies
                // index 1.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    LevelData.LevelTarget gen_ret = new LevelData.LevelTarget();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Any call that passes arguments ends here as a Lua error.
            return LuaAPI.luaL_error(L, "invalid arguments to LevelData.LevelTarget constructor!");
            
        }
        
		
		
		
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Clone(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                LevelData.LevelTarget gen_to_be_invoked = (LevelData.LevelTarget)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                        // Clone is declared to return object, so the concrete type of the copy is
                        // known only at run time.
                        object gen_ret = gen_to_be_invoked.Clone(  );
                        // PushAny picks the Lua form from the runtime type of the copy.
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Type(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    LevelData.LevelTarget gen_to_be_invoked = (LevelData.LevelTarget)translator.FastGetCSObj(L, 1);
                // Uses the translator's own push for GameTargetType values instead of the generic
                // Push.
                translator.PushGameTargetType(L, gen_to_be_invoked.Type);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Count(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    LevelData.LevelTarget gen_to_be_invoked = (LevelData.LevelTarget)translator.FastGetCSObj(L, 1);
                // Count reaches Lua as an integer.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Count);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Type(IntPtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LevelData.LevelTarget gen_to_be_invoked = (LevelData.LevelTarget)translator.FastGetCSObj(L, 1);
                // translator.Get hands back the enum through an out parameter, so the value lands
                // in a local before the property is assigned.
                GameTargetType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.Type = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Count(IntPtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LevelData.LevelTarget gen_to_be_invoked = (LevelData.LevelTarget)translator.FastGetCSObj(L, 1);
                // Count is set from argument 2 after conversion by xlua_tointeger.
                gen_to_be_invoked.Count = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter returns no values to Lua.
            return 0;
        }
    }
}
