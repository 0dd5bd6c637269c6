/*
 * Exposes ChapterBaseInfoData to Lua through xLua. __Register builds the instance metatable with
 * eight property getters and eight setters. It then registers a class table whose call runs
 * __CreateInstance. Each callback finds the ObjectTranslator tied to the Lua state and reads the
 * target object from stack slot 1. A getter then pushes one property value and returns 1, while a
 * setter writes the value in slot 2 into a property and returns 0. A C# exception inside a
 * callback's try block is caught and turned into a Lua error carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static holder for the Lua callbacks with no fields of its own; each callback resolves
    /// everything it needs from the Lua state pointer it receives.
    /// </summary>
    public class ChapterBaseInfoDataWrap
    {
        /// <summary>
        /// Must run against a live Lua state before Lua code touches ChapterBaseInfoData members.
        /// The RegisterFunc calls attach to the tables set up by BeginObjectRegister, so they must
        /// stay between it and EndObjectRegister.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ChapterBaseInfoData);
            // The trailing counts are 0 metamethods, 0 methods, 8 getters and 8 setters. They must
            // match the RegisterFunc calls below, so adding or removing a property means changing
            // both.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 8, 8);
            
			
			
			// Getters are keyed by their Lua-side field name. Reading obj.DayCount in Lua looks up
			// this key and calls the callback with obj in slot 1.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "DayCount", _g_get_DayCount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChapterID", _g_get_ChapterID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BonusQuest", _g_get_BonusQuest);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BonusQuestPhoto", _g_get_BonusQuestPhoto);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsFirstChapter", _g_get_IsFirstChapter);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextChapter", _g_get_NextChapter);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Description", _g_get_Description);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Title", _g_get_Title);
            
			// Setters reuse the same names in the setter table. An assignment such as obj.Title =
			// "x" calls the setter with obj in slot 1 and "x" in slot 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "DayCount", _s_set_DayCount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChapterID", _s_set_ChapterID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BonusQuest", _s_set_BonusQuest);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BonusQuestPhoto", _s_set_BonusQuestPhoto);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsFirstChapter", _s_set_IsFirstChapter);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextChapter", _s_set_NextChapter);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Description", _s_set_Description);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Title", _s_set_Title);
            
			
			// No custom index or new-index handlers and no base type are passed, so field access
			// on instances resolves through the getters and setters registered above.
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // __CreateInstance becomes the class table's constructor. The static getter and setter
		    // counts of 0 match the absence of static registrations before EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute marks this static method as a native callback, which AOT platforms such as
        /// IL2CPP need before Lua can call it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Called from Lua as ChapterBaseInfoData(), the stack holds only the called class
                // object, so a top of 1 means no constructor arguments. Any extra argument changes
                // the count and falls through to the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    ChapterBaseInfoData gen_ret = new ChapterBaseInfoData();
                    // Push wraps the new object for Lua, and returning 1 tells Lua that one result
                    // is on the stack.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return only
                // satisfies the lua_CSFunction signature. Concatenating the exception calls its
                // ToString, so the message carries its type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count is not 1. An exception inside the try leaves
            // through the catch instead.
            return LuaAPI.luaL_error(L, "invalid arguments to ChapterBaseInfoData constructor!");
            
        }
        
		
        
        
        
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DayCount(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the receiver. If it is some other C# type the cast throws, and the
                // catch reports that as a Lua error.
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // DayCount reaches Lua as an integer value.
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.DayCount);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ChapterID(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // String properties go through lua_pushstring; the same pattern repeats for
                    // BonusQuest, BonusQuestPhoto, NextChapter, Description and Title.
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.ChapterID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BonusQuest(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.BonusQuest);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BonusQuestPhoto(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.BonusQuestPhoto);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsFirstChapter(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // lua_pushboolean gives Lua a real boolean rather than a number, so Lua
                    // conditions on IsFirstChapter test it directly.
                    LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsFirstChapter);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NextChapter(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.NextChapter);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Description(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.Description);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Title(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.Title);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_DayCount(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // The new value is read from slot 2 as an integer. The method returns 0
                    // because a setter hands no results back to Lua.
                    gen_to_be_invoked.DayCount = LuaAPI.xlua_tointeger(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ChapterID(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // lua_tostring reads slot 2 as text, so a Lua number is stored in its string
                    // form rather than rejected.
                    gen_to_be_invoked.ChapterID = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_BonusQuest(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.BonusQuest = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_BonusQuestPhoto(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.BonusQuestPhoto = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_IsFirstChapter(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // lua_toboolean follows Lua truthiness: nil and false give false, and any
                    // other value, including 0 and an empty string, gives true.
                    gen_to_be_invoked.IsFirstChapter = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NextChapter(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.NextChapter = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Description(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.Description = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Title(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ChapterBaseInfoData gen_to_be_invoked = (ChapterBaseInfoData)translator.FastGetCSObj(L, 1);
                    // Like the other setters, this converts slot 2 without a separate type check;
                    // the stored text is whatever lua_tostring yields for that value.
                    gen_to_be_invoked.Title = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
