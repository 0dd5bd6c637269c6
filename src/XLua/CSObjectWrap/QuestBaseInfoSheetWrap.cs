/*
 * Exposes QuestBaseInfoSheet to Lua through XLua. __Register fills the object metatable with three
 * methods and a DataArray getter and setter, then registers the class table with __CreateInstance
 * as its constructor. Each callback resolves the ObjectTranslator for the Lua state it is given,
 * reads the sheet from stack slot 1 and any argument from slot 2, calls the matching C# member,
 * and returns how many values it pushed. Any C# exception is turned into a Lua error with
 * luaL_error, so it does not propagate out of the callback.
 */
using System;
using XLua;


namespace XLua.CSObjectWrap
{
    public class QuestBaseInfoSheetWrap
    {
        /// <summary>
        /// Cached delegates, created on the first __Register call and reused afterwards. Because
        /// they are held in static fields, the delegates handed to native code stay referenced and
        /// are never collected.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction initDictionaryFunc; 
        private static XLua.LuaDLL.lua_CSFunction getQuestBaseInfoDataFunc; 
        private static XLua.LuaDLL.lua_CSFunction initFunc; 
        private static XLua.LuaDLL.lua_CSFunction getDataArrayFunc; 
        private static XLua.LuaDLL.lua_CSFunction setDataArrayFunc; 
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        
		public QuestBaseInfoSheetWrap()
		{
		}
		
		public static void __Register(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(QuestBaseInfoSheet);
			// The counts mean 0 meta methods, 3 methods, 1 getter and 1 setter. They must match
			// the RegisterFunc calls below, which target the tables this call leaves on the stack.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 1, 1, -1);
			
			System.IntPtr initDictionaryL = L;
			// -3 is the method table, sitting below the getter table (-2) and the setter table
			// (-1).
			int initDictionaryIdx = -3;
			string initDictionaryName = "InitDictionary";
			if (QuestBaseInfoSheetWrap.initDictionaryFunc == null)
			{
				QuestBaseInfoSheetWrap.initDictionaryFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap._m_InitDictionary);
			}
			
			Utils.RegisterFunc(initDictionaryL, initDictionaryIdx, initDictionaryName, QuestBaseInfoSheetWrap.initDictionaryFunc);
			System.IntPtr getDataL = L;
			int getDataIdx = -3;
			string getDataName = "GetQuestBaseInfoData";
			if (QuestBaseInfoSheetWrap.getQuestBaseInfoDataFunc == null)
			{
				QuestBaseInfoSheetWrap.getQuestBaseInfoDataFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap._m_GetQuestBaseInfoData);
			}
			
			Utils.RegisterFunc(getDataL, getDataIdx, getDataName, QuestBaseInfoSheetWrap.getQuestBaseInfoDataFunc);
			System.IntPtr initL = L;
			int initIdx = -3;
			string initName = "Init";
			if (QuestBaseInfoSheetWrap.initFunc == null)
			{
				QuestBaseInfoSheetWrap.initFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap._m_Init);
			}
			
			Utils.RegisterFunc(initL, initIdx, initName, QuestBaseInfoSheetWrap.initFunc);
			System.IntPtr getterL = L;
			// Getters go in the table at -2, so Lua reads of sheet.DataArray are routed to
			// _g_get_DataArray.
			int getterIdx = -2;
			string getterName = "DataArray";
			if (QuestBaseInfoSheetWrap.getDataArrayFunc == null)
			{
				QuestBaseInfoSheetWrap.getDataArrayFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap._g_get_DataArray);
			}
			
			Utils.RegisterFunc(getterL, getterIdx, getterName, QuestBaseInfoSheetWrap.getDataArrayFunc);
			System.IntPtr setterL = L;
			// Setters go in the top table, so Lua assignments to sheet.DataArray are routed to
			// _s_set_DataArray.
			int setterIdx = -1;
			string setterName = "DataArray";
			if (QuestBaseInfoSheetWrap.setDataArrayFunc == null)
			{
				QuestBaseInfoSheetWrap.setDataArrayFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap._s_set_DataArray);
			}
			
			Utils.RegisterFunc(setterL, setterIdx, setterName, QuestBaseInfoSheetWrap.setDataArrayFunc);
			// Closes the object metatable. It must come before BeginClassRegister, because the
			// method, getter and setter tables are still on the stack until this point.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
			System.Type classType = type;
			System.IntPtr classL = L;
			if (QuestBaseInfoSheetWrap.createInstanceFunc == null)
			{
				QuestBaseInfoSheetWrap.createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(QuestBaseInfoSheetWrap.__CreateInstance);
			}
			
			// Registers the class table with one class field, no static getters and no static
			// setters. Calling the class from Lua invokes __CreateInstance.
			Utils.BeginClassRegister(classType, classL, QuestBaseInfoSheetWrap.createInstanceFunc, 1, 0, 0);
			Utils.EndClassRegister(type, L, translator);
        }
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only the zero-argument form is supported. With exactly one value on the stack a
                // new sheet is pushed. Any other count skips to the invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
					
					QuestBaseInfoSheet gen_ret = new QuestBaseInfoSheet();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
			} catch(System.Exception gen_e) {
				// The message carries the whole exception text, including its stack trace, to the
				// Lua side.
				return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
			return LuaDLL.Lua.luaL_error(L, "invalid arguments to QuestBaseInfoSheet constructor!");
        }
		
		
        
		
		
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitDictionary(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Slot 1 is the receiver of a colon call such as sheet:InitDictionary(). If slot 1
			    // holds something other than a sheet, the cast throws and the catch below reports
			    // it as a Lua error.
			    QuestBaseInfoSheet gen_to_be_invoked = (QuestBaseInfoSheet)translator.FastGetCSObj(L, 1);
                
                            
                {
                    
                    gen_to_be_invoked.InitDictionary(  );
                    

                }
                // Returning 0 tells Lua that the call produced no results.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetQuestBaseInfoData(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestBaseInfoSheet gen_to_be_invoked = (QuestBaseInfoSheet)translator.FastGetCSObj(L, 1);
                
                
                {
                    // The key is read from slot 2. Lua's lua_tostring converts a number argument
                    // to its string form, so sheet:GetQuestBaseInfoData(5) looks up "5".
                    string key = LuaDLL.Lua.lua_tostring(L, 2);
                    
                        QuestBaseInfoData gen_ret = gen_to_be_invoked.GetQuestBaseInfoData( key );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // One result, the pushed QuestBaseInfoData, is reported to Lua.
                    return 1;
                }
                
                
            } catch (System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestBaseInfoSheet gen_to_be_invoked = (QuestBaseInfoSheet)translator.FastGetCSObj(L, 1);
                
                            
                {
                    
                    gen_to_be_invoked.Init(  );
                    

                }
                return 0;
            } catch (System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
            
        }
        
		
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_DataArray(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestBaseInfoSheet gen_to_be_invoked = (QuestBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The getter returns the DataArray property itself and does not copy its elements
                // one by one in this code.
                translator.Push(L, gen_to_be_invoked.DataArray);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
            // The return sits after the try block, so it runs only when the push succeeded. An
            // exception instead returns through luaL_error.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DataArray(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestBaseInfoSheet gen_to_be_invoked = (QuestBaseInfoSheet)translator.FastGetCSObj(L, 1);
                // The assigned value is read from slot 2 and converted to QuestBaseInfoData[] by
                // the translator. If that conversion throws, the catch below reports the failure
                // as a Lua error.
                gen_to_be_invoked.DataArray = (QuestBaseInfoData[])translator.GetObject(L, 2, typeof(QuestBaseInfoData[]));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L,  "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
