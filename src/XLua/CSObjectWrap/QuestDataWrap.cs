#pragma warning disable CS0219
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using UViewOperaEditor;
using Garvora.Construct;
using Garvora.Log;
using Garvora.Screenplay;
using DG.Tweening;
using AV;
using Action = System.Action;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own: every member is static or const, and all data lives either on the
    /// Lua stack or in the QuestData instance passed in at slot 1.
    /// </summary>
    public class QuestDataWrap
    {
        /// <summary>
        /// A negative Lua stack index counts down from the top, so RegisterFunc with -3 puts each
        /// method into the table third from the top.
        /// </summary>
        private const int MethodIndex = -3;
		
        /// <summary>
        /// Slot -2 receives the getter callbacks, so that reading a property name from Lua resolves
        /// through a different table than calling a method name.
        /// </summary>
        private const int GetterIndex = -2;
		
        /// <summary>
        /// The top slot takes the setters. All three offsets hold only while nothing else is pushed
        /// between BeginObjectRegister and EndObjectRegister; one extra push in that span would
        /// shift every registration into the wrong table.
        /// </summary>
        private const int SetterIndex = -1;
		
		
		
        /// <summary>
        /// Must run for a Lua state before any script uses QuestData there. The instance tables are
        /// opened, filled and closed before the class table is opened, because the fixed negative
        /// indices assume the instance tables are the topmost stack values.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
        	// Each callback repeats this lookup because the callbacks are static and receive only
        	// the raw state pointer, not the translator.
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(QuestData);
			// The 22, 9 and 8 equal the number of method, getter and setter registrations that
			// follow; adding or removing an exposed QuestData member means changing both its
			// registration line and the matching count here.
			Utils.BeginObjectRegister(type, L, translator, 0, 22, 9, 8, -1);
			
			
			// The string is the key a script uses, as in quest:SaveQuestFinished(). Which C# code
			// runs is decided by the callback passed alongside it, not by the key.
			Utils.RegisterFunc(L, MethodIndex, "SaveQuestFinished", _m_SaveQuestFinished);
			Utils.RegisterFunc(L, MethodIndex, "ClearQuestFinished", _m_ClearQuestFinished);
			Utils.RegisterFunc(L, MethodIndex, "SaveQuestProcessing", _m_SaveQuestProcessing);
			Utils.RegisterFunc(L, MethodIndex, "ClearQuestProcessing", _m_ClearQuestProcessing);
			Utils.RegisterFunc(L, MethodIndex, "SaveQuestStatList", _m_SaveQuestStatList);
			Utils.RegisterFunc(L, MethodIndex, "ClearQuestStatList", _m_ClearQuestStatList);
			Utils.RegisterFunc(L, MethodIndex, "SaveDayProgressLogic", _m_SaveDayProgressLogic);
			Utils.RegisterFunc(L, MethodIndex, "ClearDayProgressLogic", _m_ClearDayProgressLogic);
			Utils.RegisterFunc(L, MethodIndex, "SaveDayProgressRender", _m_SaveDayProgressRender);
			Utils.RegisterFunc(L, MethodIndex, "ClearDayProgressRender", _m_ClearDayProgressRender);
			Utils.RegisterFunc(L, MethodIndex, "SaveIsDayPrizeUsed", _m_SaveIsDayPrizeUsed);
			Utils.RegisterFunc(L, MethodIndex, "ClearIsDayPrizeUsed", _m_ClearIsDayPrizeUsed);
			Utils.RegisterFunc(L, MethodIndex, "SaveScreenplayInterrupt", _m_SaveScreenplayInterrupt);
			Utils.RegisterFunc(L, MethodIndex, "ClearScreenplayInterrupt", _m_ClearScreenplayInterrupt);
			Utils.RegisterFunc(L, MethodIndex, "SaveMemoryPiece", _m_SaveMemoryPiece);
			Utils.RegisterFunc(L, MethodIndex, "ClearMemoryPiece", _m_ClearMemoryPiece);
			// InitFromUserData, Init, SaveAllData and DeleteAllData are exposed like the rest.
			// Nothing in this wrapper enforces an order among them, so any required sequence must
			// be kept by QuestData or by the calling script.
			Utils.RegisterFunc(L, MethodIndex, "InitFromUserData", _m_InitFromUserData);
			Utils.RegisterFunc(L, MethodIndex, "SaveAllData", _m_SaveAllData);
			Utils.RegisterFunc(L, MethodIndex, "DeleteAllData", _m_DeleteAllData);
			Utils.RegisterFunc(L, MethodIndex, "Init", _m_Init);
			// GenerateProtoData and OverwriteQuestData are the only registered methods that move a
			// value across the boundary: the first returns a Protocol.ProtoQuestData and the
			// second takes one.
			Utils.RegisterFunc(L, MethodIndex, "GenerateProtoData", _m_GenerateProtoData);
			Utils.RegisterFunc(L, MethodIndex, "OverwriteQuestData", _m_OverwriteQuestData);
			
			
			// Tag has a getter entry but no setter entry below, which is why nine getters are
			// registered but only eight setters.
			Utils.RegisterFunc(L, GetterIndex, "Tag", _g_get_Tag);
			Utils.RegisterFunc(L, GetterIndex, "QuestFinished", _g_get_QuestFinished);
			Utils.RegisterFunc(L, GetterIndex, "QuestProcessing", _g_get_QuestProcessing);
			Utils.RegisterFunc(L, GetterIndex, "QuestStatList", _g_get_QuestStatList);
			Utils.RegisterFunc(L, GetterIndex, "DayProgressLogic", _g_get_DayProgressLogic);
			Utils.RegisterFunc(L, GetterIndex, "DayProgressRender", _g_get_DayProgressRender);
			Utils.RegisterFunc(L, GetterIndex, "IsDayPrizeUsed", _g_get_IsDayPrizeUsed);
			Utils.RegisterFunc(L, GetterIndex, "ScreenplayInterrupt", _g_get_ScreenplayInterrupt);
			Utils.RegisterFunc(L, GetterIndex, "MemoryPiece", _g_get_MemoryPiece);
			
			
			// Each setter key repeats a getter key; an assignment such as quest.QuestFinished =
			// list is routed through this table rather than the getter table.
			Utils.RegisterFunc(L, SetterIndex, "QuestFinished", _s_set_QuestFinished);
			Utils.RegisterFunc(L, SetterIndex, "QuestProcessing", _s_set_QuestProcessing);
			Utils.RegisterFunc(L, SetterIndex, "QuestStatList", _s_set_QuestStatList);
			Utils.RegisterFunc(L, SetterIndex, "DayProgressLogic", _s_set_DayProgressLogic);
			Utils.RegisterFunc(L, SetterIndex, "DayProgressRender", _s_set_DayProgressRender);
			Utils.RegisterFunc(L, SetterIndex, "IsDayPrizeUsed", _s_set_IsDayPrizeUsed);
			Utils.RegisterFunc(L, SetterIndex, "ScreenplayInterrupt", _s_set_ScreenplayInterrupt);
			Utils.RegisterFunc(L, SetterIndex, "MemoryPiece", _s_set_MemoryPiece);
			
			// Passes null for every optional argument, so only the three tables filled above
			// describe QuestData instances.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Installs __CreateInstance as the constructor a script reaches by calling the
			// QuestData class table as a function; no static members are registered before
			// EndClassRegister.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
		/// <summary>
		/// The attribute marks the method as a native-callable callback of the lua_CSFunction
		/// delegate type, which ahead-of-time compiled Unity builds need in order to call it from
		/// Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // Only one shape of call is accepted; every other argument count ends in the error at
            // the bottom.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call through a table's __call metamethod passes the table itself as the first
                // argument, so a count of 1 means QuestData() with no arguments. QuestData(5)
                // gives a count of 2 and falls through to the "invalid arguments" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    var gen_ret = new QuestData();
                    // The new object is pushed as the call's single result, hence the return of 1.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(Exception gen_e) {
                // Turns a constructor failure into an ordinary Lua error; concatenating the
                // exception uses Exception.ToString, so the message carries type, text and C#
                // stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any argument count other than one, and also raised as a Lua error.
            return LuaAPI.luaL_error(L, "invalid arguments to QuestData constructor!");
            
        }
        
		
		/// <summary>
		/// A colon call such as quest:SaveQuestFinished() places quest at slot 1. Nothing past slot
		/// 1 is read, so extra arguments are ignored rather than rejected.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveQuestFinished(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // If slot 1 holds another C# type, the cast throws InvalidCastException. If it
			    // yields null, as with a dot call that leaves out the instance, the method call
			    // throws instead. Either way the catch reports it to Lua.
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveQuestFinished(  );
                    
                    
                    
                    // Zero results, so the Lua call evaluates to nothing.
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as SaveQuestFinished. Any check on whether there is anything to clear is left
        /// to QuestData.ClearQuestFinished.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearQuestFinished(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearQuestFinished(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to SaveQuestProcessing with no arguments; the list itself is changed from Lua
        /// only through the QuestProcessing setter further down.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveQuestProcessing(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveQuestProcessing(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The try block also covers the translator lookup and the instance fetch, so a failure at
        /// either step reaches the script as a Lua error, not an unhandled C# exception.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearQuestProcessing(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearQuestProcessing(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Save and Clear for QuestStatList are separate Lua entries; calling one does not invoke
        /// the other through this wrapper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveQuestStatList(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveQuestStatList(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns nothing to Lua, so the call itself gives the script no signal of how much was
        /// cleared.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearQuestStatList(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearQuestStatList(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no value from Lua. A script that wants to change DayProgressLogic itself assigns
        /// the property, which goes through _s_set_DayProgressLogic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveDayProgressLogic(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveDayProgressLogic(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirrors SaveDayProgressLogic in shape: instance from slot 1, no arguments, 0 results on
        /// success.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearDayProgressLogic(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearDayProgressLogic(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// DayProgressLogic and DayProgressRender have independent save and clear entries, and the
        /// wrapper does not link the two, so Lua code must call the pair it means.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveDayProgressRender(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveDayProgressRender(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to ClearDayProgressRender and pushes nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearDayProgressRender(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearDayProgressRender(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// A failure inside SaveIsDayPrizeUsed reaches the script as "c# exception:" followed by
        /// the full exception string, including its C# stack trace.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveIsDayPrizeUsed(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveIsDayPrizeUsed(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Clears through QuestData.ClearIsDayPrizeUsed. Setting the flag directly from Lua goes
        /// through _s_set_IsDayPrizeUsed instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearIsDayPrizeUsed(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearIsDayPrizeUsed(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to SaveScreenplayInterrupt; the string value itself is read and written through
        /// the ScreenplayInterrupt getter and setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveScreenplayInterrupt(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveScreenplayInterrupt(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same single-argument shape as the other Clear entries.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearScreenplayInterrupt(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearScreenplayInterrupt(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to SaveMemoryPiece on the instance at slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveMemoryPiece(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveMemoryPiece(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to ClearMemoryPiece; the callback itself holds no reference to any list.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearMemoryPiece(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.ClearMemoryPiece(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to InitFromUserData with no arguments, so whatever source it reads from is
        /// chosen inside QuestData, not by the script.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitFromUserData(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.InitFromUserData(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to SaveAllData. Whether this covers the individual Save entries above depends
        /// on QuestData, not on this wrapper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveAllData(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SaveAllData(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// A single Lua call reaches DeleteAllData directly; the wrapper adds no argument, flag or
        /// confirmation step in front of it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DeleteAllData(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.DeleteAllData(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to Init. Like InitFromUserData, it can be called any number of times from Lua,
        /// and the wrapper does not track whether it already ran.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only instance method here that returns 1: its single pushed value is what
        /// quest:GenerateProtoData() evaluates to in Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GenerateProtoData(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                
                    // A value produced here has the exact type OverwriteQuestData reads from slot
                    // 2, so a script can pass it straight back into that method.
                    Protocol.ProtoQuestData gen_ret = gen_to_be_invoked.GenerateProtoData(  );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads two stack values: the QuestData at slot 1 and the replacement
        /// Protocol.ProtoQuestData at slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OverwriteQuestData(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
            
			        // GetObject converts slot 2 toward Protocol.ProtoQuestData. If it yields a
			        // non-null object of another type, the cast throws, the catch reports it, and
			        // OverwriteQuestData is never called.
			        Protocol.ProtoQuestData _questData = (Protocol.ProtoQuestData)translator.GetObject(L, 2, typeof(Protocol.ProtoQuestData));
				    
                    gen_to_be_invoked.OverwriteQuestData( _questData );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
        /// <summary>
        /// Getter callbacks return their count after the try: 1 when the push succeeded, or the
        /// luaL_error result when reading the property failed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Tag(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // Tag reaches Lua as a plain Lua string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Tag);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestFinished(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // Lists go through translator.Push rather than a typed LuaAPI push call, because
                // Lua has no built-in type for a List<string>.
                translator.Push(L, gen_to_be_invoked.QuestFinished);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestProcessing(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.QuestProcessing);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuestStatList(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // QuestStatList holds Garvora.Construct.QuestStat items and is handed over the
                // same way as the string lists.
                translator.Push(L, gen_to_be_invoked.QuestStatList);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_DayProgressLogic(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // The float property widens to Lua's double-precision number. Widening is exact,
                // so 0.5f reads back in Lua as 0.5.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.DayProgressLogic);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_DayProgressRender(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // Same widening as DayProgressLogic, so a value stored through the setter reads
                // back as the float that was kept, not the double that was passed.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.DayProgressRender);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsDayPrizeUsed(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // The bool arrives in Lua as true or false.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsDayPrizeUsed);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ScreenplayInterrupt(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // Pushed as a string, like Tag.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.ScreenplayInterrupt);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MemoryPiece(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
                // MemoryPiece is a List<int> and is handed to Lua through translator.Push.
                translator.Push(L, gen_to_be_invoked.MemoryPiece);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters read the new value from slot 2 (slot 1 is the instance) and push nothing, hence
        /// the return of 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuestFinished(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// The cast runs before the assignment, so a value of another type throws and
				// leaves QuestFinished unchanged.
				gen_to_be_invoked.QuestFinished = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuestProcessing(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// Replaces the whole QuestProcessing reference; this wrapper does not merge the
				// new list with the old one.
				gen_to_be_invoked.QuestProcessing = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuestStatList(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// The cast succeeds only for a List<Garvora.Construct.QuestStat>, or a type
				// derived from it, coming out of GetObject.
				gen_to_be_invoked.QuestStatList = (System.Collections.Generic.List<Garvora.Construct.QuestStat>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Garvora.Construct.QuestStat>));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DayProgressLogic(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// lua_tonumber yields a double that is narrowed to float here. For example, 0.1
				// becomes about 0.100000001, so reading it back does not equal the double 0.1.
				// Under Lua's rules, a numeric string such as "2" converts to 2, and a value that
				// cannot be converted gives 0.
				gen_to_be_invoked.DayProgressLogic = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_DayProgressRender(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// Same narrowing as DayProgressLogic. In addition, a double beyond float range,
				// such as 1e40, becomes infinity when cast.
				gen_to_be_invoked.DayProgressRender = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsDayPrizeUsed(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// lua_toboolean follows Lua truthiness: only nil and false give false, so passing
				// the number 0 sets IsDayPrizeUsed to true.
				gen_to_be_invoked.IsDayPrizeUsed = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ScreenplayInterrupt(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// lua_tostring accepts a Lua string or number, so passing the integer 3 stores the
				// text "3".
				gen_to_be_invoked.ScreenplayInterrupt = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MemoryPiece(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    QuestData gen_to_be_invoked = (QuestData)translator.FastGetCSObj(L, 1);
				// Like the other list setters, the previous MemoryPiece value is replaced only
				// after the cast to List<int> succeeds.
				gen_to_be_invoked.MemoryPiece = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
    }
}
