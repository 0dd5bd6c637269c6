/*
 * Exposes LevelArrangeData instances to Lua. __Register adds two instance methods and
 * getter/setter pairs for the Datas and ExtraLevels lists, and puts the constants DATA_PATH and
 * LEVEL_FOLDER on the class table. Lua creates an instance by calling the class with no arguments,
 * which __CreateInstance checks through the stack size. Instance callbacks take the target object
 * from stack index 1 and their arguments from index 2 on, push their results and return how many
 * they pushed. C# exceptions are reported as Lua errors prefixed "c# exception:".
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using System.Collections.Generic;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class LevelArrangeDataWrap 
    {
        
        
        public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LevelArrangeData);
			// The counts 2, 2, 2 match the two methods, two getters and two setters registered
			// before EndObjectRegister.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 2, 2, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ContainsGameData", _m_ContainsGameData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetGameData", _m_GetGameData);
            
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Datas", _g_get_Datas);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExtraLevels", _g_get_ExtraLevels);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Datas", _s_set_Datas);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExtraLevels", _s_set_ExtraLevels);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // The class field count of 3 is one more than the two constants registered below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			// RegisterObject stores the value read when __Register runs into the class table, so
			// Lua reads DATA_PATH as a plain field rather than through a getter.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "DATA_PATH", LevelArrangeData.DATA_PATH);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "LEVEL_FOLDER", LevelArrangeData.LEVEL_FOLDER);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls the class, the class table itself is the first stack value, so a
                // top of 1 means no constructor arguments. For example, LevelArrangeData() passes,
                // while LevelArrangeData(x) has a top of 2 and falls through to the
                // invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    LevelArrangeData gen_ret = new LevelArrangeData();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached for any argument count other than zero, because only the parameterless
            // constructor is wrapped.
            return LuaAPI.luaL_error(L, "invalid arguments to LevelArrangeData constructor!");
            
        }
        
		
		
		
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ContainsGameData(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                // FastGetCSObj fetches the C# object behind index 1, the self of a colon call. If
                // that object is not a LevelArrangeData, the cast throws and the catch turns it
                // into a Lua error.
                LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
            
                
                {
                    GameData _data = (GameData)translator.GetObject(L, 2, typeof(GameData));
                    // The out parameter takes no input from Lua; the call fills it, and it goes
                    // back as an extra result.
                    int _index;
                    
                    bool gen_ret = gen_to_be_invoked.ContainsGameData( _data, out _index );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        // This is pushed after the boolean, so Lua receives found and then index,
                        // as in local ok, i = data:ContainsGameData(g).
                        LuaAPI.xlua_pushinteger(L, _index);
                    
                    
                    
                    // Two results, matching the two pushes above.
                    return 2;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetGameData(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
            
                
                {
                    // The level key is read from argument 2 as a Lua string.
                    string _level = LuaAPI.lua_tostring(L, 2);
                    
                        LevelArrangeData.LevelArrangeItem gen_ret = gen_to_be_invoked.GetGameData( _level );
                        // The LevelArrangeItem result is pushed through the translator as a C#
                        // object.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Datas(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
                // A getter receives only the object at index 1, because the property name was
                // already resolved through the getter table, and it pushes exactly one value.
                translator.Push(L, gen_to_be_invoked.Datas);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ExtraLevels(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ExtraLevels);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Datas(IntPtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
                // Replaces the whole Datas list with the value at index 2; index 1 holds the
                // object being assigned to.
                gen_to_be_invoked.Datas = (System.Collections.Generic.List<LevelArrangeData.LevelArrangeItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<LevelArrangeData.LevelArrangeItem>));
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter leaves nothing for Lua, hence 0.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ExtraLevels(IntPtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LevelArrangeData gen_to_be_invoked = (LevelArrangeData)translator.FastGetCSObj(L, 1);
                // Works like the Datas setter: the whole ExtraLevels list is replaced by the value
                // at index 2.
                gen_to_be_invoked.ExtraLevels = (System.Collections.Generic.List<LevelArrangeData.LevelArrangeItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<LevelArrangeData.LevelArrangeItem>));
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
