/*
 * Exposes ChapterBaseInfoSheet to Lua through xLua: three instance methods, a read/write DataArray
 * property and a no-argument constructor. Each callback finds the ObjectTranslator for the Lua
 * state, takes the sheet from stack slot 1 and forwards to the C# member. Lua and C# therefore act
 * on the same sheet object. Exceptions are caught and raised as Lua errors carrying the exception
 * text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ChapterBaseInfoSheetWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ChapterBaseInfoSheet);
            // The counts are 0 metamethods, 3 methods, 1 getter and 1 setter, matching the
            // RegisterFunc calls that follow.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 1, 1);
            
			// Methods are called from Lua with colon syntax, as in sheet:Init(), which places the
			// sheet in slot 1 ahead of any arguments.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitDictionary", _m_InitDictionary);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetChapterBaseInfoData", _m_GetChapterBaseInfoData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "DataArray", _g_get_DataArray);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "DataArray", _s_set_DataArray);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // As with the data wrapper, only a bare call, with the class object alone on the
                // stack, constructs; any argument leads to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    ChapterBaseInfoSheet gen_ret = new ChapterBaseInfoSheet();
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ChapterBaseInfoSheet constructor!");
            
        }
        
		
        
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitDictionary(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoSheet gen_to_be_invoked = (ChapterBaseInfoSheet)translator.FastGetCSObj(L, 1);
                
                    // Returns 0 because InitDictionary has no result to hand back to Lua.
                    gen_to_be_invoked.InitDictionary(  );
                    
                    
                    
                    return 0;
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetChapterBaseInfoData(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoSheet gen_to_be_invoked = (ChapterBaseInfoSheet)translator.FastGetCSObj(L, 1);
                    // The lookup key comes from slot 2 through lua_tostring, so a Lua number key
                    // arrives in its string form.
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                        ChapterBaseInfoData gen_ret = gen_to_be_invoked.GetChapterBaseInfoData( _name );
                        // The returned ChapterBaseInfoData is pushed through the translator, so
                        // Lua reaches its fields via the getters and setters that
                        // ChapterBaseInfoDataWrap registers.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoSheet gen_to_be_invoked = (ChapterBaseInfoSheet)translator.FastGetCSObj(L, 1);
                
                    // Returns 0 because Init hands no result back to Lua.
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    return 0;
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DataArray(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoSheet gen_to_be_invoked = (ChapterBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The array is pushed through the translator as an object of type
                // ChapterBaseInfoData[].
                translator.Push(L, gen_to_be_invoked.DataArray);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DataArray(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoSheet gen_to_be_invoked = (ChapterBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // GetObject asks the translator for slot 2 as ChapterBaseInfoData[]. The cast
                // makes any result of another type throw, and the catch reports that as a Lua
                // error.
                gen_to_be_invoked.DataArray = (ChapterBaseInfoData[])translator.GetObject(L, 2, typeof(ChapterBaseInfoData[]));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
