/*
 * Exposes the static helper LastBonusHelper to Lua through xLua. __Register puts five static
 * functions and a getter/setter pair for sLastBonusItemPopEvent on the class table. Every callback
 * reads its arguments from the Lua stack starting at index 1, calls the C# member, pushes any
 * result and returns how many values it pushed. Lua cannot create instances: __CreateInstance only
 * raises an error, and no instance members are registered. A C# exception inside a callback
 * becomes a Lua error whose message starts with "c# exception:".
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class LastBonusHelperWrap 
    {
        
        
        public static void __Register(IntPtr L)
        {
        	// The translator bound to this Lua state converts values between the Lua stack and C#
        	// objects; every callback below looks it up again from L.
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LastBonusHelper);
			// With all counts at zero, no instance methods, getters or setters are added for this
			// type.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // The counts follow the entries registered below: 6 is one more than the five
		    // functions, and 1, 1 match the single static getter and setter.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 6, 1, 1);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DoLastBonus", _m_DoLastBonus_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ForceSkip", _m_ForceSkip_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CanMergedItemPop", _m_CanMergedItemPop_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PlayLastBonusCoinAnimation", _m_PlayLastBonusCoinAnimation_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCoinCount", _m_GetCoinCount_xlua_st_);
            
			
            
			
			
			// Getter and setter sit in separate tables, so reading
			// LastBonusHelper.sLastBonusItemPopEvent from Lua runs the getter, and assigning to it
			// runs the setter.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "sLastBonusItemPopEvent", _g_get_sLastBonusItemPopEvent);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "sLastBonusItemPopEvent", _s_set_sLastBonusItemPopEvent);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// Marks the method as a native callback so it can be handed to Lua under ahead-of-time
        /// compilation such as IL2CPP.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			// Any attempt to call the class as a constructor raises a Lua error; the return value
			// only satisfies the C function signature.
			return LuaAPI.luaL_error(L, "LastBonusHelper does not have a constructor!");
        }
        
		
		
		
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DoLastBonus_xlua_st_(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
                    // This is a static call, so no self value is on the stack: the board is
                    // argument 1 and the callback is argument 2.
                    PuzzleBoard _board = (PuzzleBoard)translator.GetObject(L, 1, typeof(PuzzleBoard));
                    // GetDelegate wraps the Lua value at index 2 as a C# delegate, which lets the
                    // helper call back into Lua.
                    PelviRio.Callback<PuzzleBlockInstance> _endedCallback = translator.GetDelegate<PelviRio.Callback<PuzzleBlockInstance>>(L, 2);
                        
					
					var gen_ret = LastBonusHelper.DoLastBonus(_board, _endedCallback);
					// PushAny chooses the Lua representation from the runtime type of the result.
					translator.PushAny(L, gen_ret);
                    
					
                
				
                return 1;
            } catch (System.Exception gen_e) {
                // Reports the C# exception, with its text, as a Lua error instead of letting it
                // leave the callback.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ForceSkip_xlua_st_(IntPtr L)
        {
			try {
            
				
                    
					LastBonusHelper.ForceSkip(  );
                    
                    
				
				
                
                // ForceSkip produces no value, so Lua receives no results.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CanMergedItemPop_xlua_st_(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
                    PuzzleNodeInstance _instance = (PuzzleNodeInstance)translator.GetObject(L, 1, typeof(PuzzleNodeInstance));
                        
					
					var gen_ret = LastBonusHelper.CanMergedItemPop( _instance );
					// The C# bool becomes a Lua boolean, so Lua sees true or false.
					LuaAPI.lua_pushboolean(L, gen_ret);
                    
					
                
				
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PlayLastBonusCoinAnimation_xlua_st_(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
                    PuzzleBlockInstance _block = (PuzzleBlockInstance)translator.GetObject(L, 1, typeof(PuzzleBlockInstance));
                    
					LastBonusHelper.PlayLastBonusCoinAnimation( _block );
                    
                    
				
				
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetCoinCount_xlua_st_(IntPtr L)
        {
			try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				
                    // The translator reads the NodeType argument at index 1 through an out
                    // parameter, converting it from its Lua form.
                    NodeType _itemType;translator.Get(L, 1, out _itemType);
                        
					
					var gen_ret = LastBonusHelper.GetCoinCount( _itemType );
					// The coin count reaches Lua as an integer.
					LuaAPI.xlua_pushinteger(L, gen_ret);
                    
					
                
				
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_sLastBonusItemPopEvent(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // The field is read on every access, so Lua sees the latest value assigned from
                // either side.
                translator.Push(L, LastBonusHelper.sLastBonusItemPopEvent);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_sLastBonusItemPopEvent(IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// The new value comes from index 1 because a static setter has no object argument.
				LastBonusHelper.sLastBonusItemPopEvent = (LastBonusItemPopEvent)translator.GetObject(L, 1, typeof(LastBonusItemPopEvent));
            
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
    }
}
