/*
 * Exposes DayBaseInfoData to Lua as a constructible object with seven read-write fields.
 * __Register binds a getter and a setter for each field to the instance and a constructor to the
 * class table, caching every delegate in a static field. Each getter reads the object at stack
 * position 1 and pushes one value. Each setter reads the object at position 1 and the new value at
 * position 2 and pushes nothing. DayIndex and BonusId travel as Lua integers, the other five as
 * strings, and any C# exception becomes a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class DayBaseInfoDataWrap
    {
		
		
		/// <summary>
		/// Fifteen cached delegates: seven getters, seven setters and the constructor. Each is
		/// built on the first registration only and then reused, which keeps it referenced while
		/// Lua holds it.
		/// </summary>
		static XLua.LuaDLL.lua_CSFunction bik;
		static XLua.LuaDLL.lua_CSFunction bil;
		static XLua.LuaDLL.lua_CSFunction bim;
		static XLua.LuaDLL.lua_CSFunction bin;
		static XLua.LuaDLL.lua_CSFunction bio;
		static XLua.LuaDLL.lua_CSFunction bip;
		static XLua.LuaDLL.lua_CSFunction biq;
		static XLua.LuaDLL.lua_CSFunction bir;
		static XLua.LuaDLL.lua_CSFunction bis;
		static XLua.LuaDLL.lua_CSFunction bit;
		static XLua.LuaDLL.lua_CSFunction biu;
		static XLua.LuaDLL.lua_CSFunction biv;
		static XLua.LuaDLL.lua_CSFunction biw;
		static XLua.LuaDLL.lua_CSFunction bix;
		static XLua.LuaDLL.lua_CSFunction biy;
        /// <summary>
        /// Getters and setters are registered between BeginObjectRegister and EndObjectRegister, so
        /// they apply to instances. Only the constructor is bound when the class part is
        /// registered.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
			ObjectTranslator translator__ = ObjectTranslatorPool.Instance.Find(L);
			System.Type type__ = typeof(DayBaseInfoData);
			// The last two counts, 7 and 7, match the seven getters and seven setters registered
			// below.
			Utils.BeginObjectRegister(type__, L, translator__, 0, 0, 7, 7);
			
				if (bik == null) bik = new XLua.LuaDLL.lua_CSFunction(_g_get_DayIndex);
				
				// Registering under GETTER_IDX makes reading obj.DayIndex in Lua call this getter.
				// The same name registered under SETTER_IDX below handles obj.DayIndex = value.
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "DayIndex", bik);
				
				if (bil == null) bil = new XLua.LuaDLL.lua_CSFunction(_g_get_BonusId);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "BonusId", bil);
				
				if (bim == null) bim = new XLua.LuaDLL.lua_CSFunction(_g_get_ChapterID);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChapterID", bim);
				
				if (bin == null) bin = new XLua.LuaDLL.lua_CSFunction(_g_get_IconName);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "IconName", bin);
				
				if (bio == null) bio = new XLua.LuaDLL.lua_CSFunction(_g_get_QuestLuaFile);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuestLuaFile", bio);
				
				if (bip == null) bip = new XLua.LuaDLL.lua_CSFunction(_g_get_Description);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "Description", bip);
				
				if (biq == null) biq = new XLua.LuaDLL.lua_CSFunction(_g_get_Title);
				
				Utils.RegisterFunc(L, Utils.GETTER_IDX, "Title", biq);
				
			
				// The setters use the same seven names as the getters, so each field is both
				// readable and writable from Lua.
				if (bir == null) bir = new XLua.LuaDLL.lua_CSFunction(_s_set_DayIndex);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "DayIndex", bir);
				
				if (bis == null) bis = new XLua.LuaDLL.lua_CSFunction(_s_set_BonusId);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "BonusId", bis);
				
				if (bit == null) bit = new XLua.LuaDLL.lua_CSFunction(_s_set_ChapterID);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChapterID", bit);
				
				if (biu == null) biu = new XLua.LuaDLL.lua_CSFunction(_s_set_IconName);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "IconName", biu);
				
				if (biv == null) biv = new XLua.LuaDLL.lua_CSFunction(_s_set_QuestLuaFile);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuestLuaFile", biv);
				
				if (biw == null) biw = new XLua.LuaDLL.lua_CSFunction(_s_set_Description);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "Description", biw);
				
				if (bix == null) bix = new XLua.LuaDLL.lua_CSFunction(_s_set_Title);
				
				Utils.RegisterFunc(L, Utils.SETTER_IDX, "Title", bix);
				
            Utils.EndObjectRegister(type__, L, translator__, null, null, null, null, null);

            if (biy == null) biy = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            // A working constructor callback is supplied here, so calling DayBaseInfoData() from
            // Lua creates an instance.
            Utils.BeginClassRegister(type__, L, biy, 1, 0, 0);
			
            Utils.EndClassRegister(type__, L, translator__);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Only a stack of exactly one value is accepted, so the parameterless constructor
				// is the only form Lua can reach. Any other count falls through to the
				// invalid-arguments error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					DayBaseInfoData __cl_gen_ret = new DayBaseInfoData();
					// The new object is pushed to Lua as a reference, and that instance is the
					// single result returned to the caller.
					translator.Push(L, __cl_gen_ret);
				    
					return 1;
				}
				
			}
			catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to DayBaseInfoData constructor!");
            
        }
        
		
        
		
        /// <summary>
        /// Every getter follows the same steps: find the translator for this Lua state, take the
        /// instance at position 1, push the field's current value and return one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_DayIndex(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj returns whatever C# object sits at position 1. If it is not a
                // DayBaseInfoData, the cast throws and the catch turns that into a Lua error.
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                // DayIndex is pushed as a Lua integer, not as a float number.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.DayIndex);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This return sits after the try block and is reached only when no exception occurred.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BonusId(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.BonusId);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ChapterID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                // String fields use lua_pushstring, so Lua receives them as strings.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.ChapterID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IconName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.IconName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestLuaFile(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.QuestLuaFile);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Description(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Description);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Title(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Title);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Every setter follows the same steps: take the instance at position 1, convert the value
        /// at position 2 and assign it. It returns zero because nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DayIndex(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                // The value at position 2 is converted with xlua_tointeger, so the Lua number is
                // stored in the int field.
                gen_to_be_invoked.DayIndex = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BonusId(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BonusId = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ChapterID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                // String setters read position 2 through lua_tostring and assign the result
                // directly to the field.
                gen_to_be_invoked.ChapterID = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IconName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IconName = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuestLuaFile(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.QuestLuaFile = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Description(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Description = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Title(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DayBaseInfoData gen_to_be_invoked = (DayBaseInfoData)translator.FastGetCSObj(L, 1);
                // Title is the last of the seven setters, matching the setter count passed to
                // BeginObjectRegister.
                gen_to_be_invoked.Title = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
		
		
		
		
    }
}
