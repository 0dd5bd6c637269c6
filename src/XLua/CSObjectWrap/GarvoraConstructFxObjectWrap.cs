/*
 * Exposes the C# FxObject type to Lua scripts through XLua, with one callback for each instance
 * method, one for each field read and write, and one for the constructor. Every callback takes the
 * same path. It finds the ObjectTranslator bound to the Lua state and takes the instance from
 * stack slot 1. It then converts any further arguments from the Lua stack, calls into FxObject,
 * pushes any result and returns how many values it pushed. __Register has to run against a state
 * before Lua code can reach any of these callbacks. The wrapper keeps no state of its own; all
 * data lives on the FxObject instances and in the translator.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using XLua;
	using LuaAPI = XLua.LuaDLL.Lua;
	using RealStatePtr = System.IntPtr;

    /// <summary>
    /// Contains only static callbacks and the registration routine; an instance of the wrapper
    /// carries no fields.
    /// </summary>
    public class GarvoraConstructFxObjectWrap 
    {
		public GarvoraConstructFxObjectWrap() {}
		
		/// <summary>
		/// Builds the Lua-side tables for FxObject on state L in two phases. Between
		/// BeginObjectRegister and EndObjectRegister it fills the per-instance method, getter and
		/// setter tables. Between BeginClassRegister and EndClassRegister it builds the class
		/// table, whose call creates new instances. Each Begin is paired with its End, and a
		/// registration lands in whichever table is open at that moment.
		/// </summary>
		public static void __Register(IntPtr L)
		{
		    // The translator is looked up per state, so a wrapper registered on one Lua state uses
		    // that state's object bookkeeping.
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(global::Garvora.Construct.FxObject);
			// The numbers after the translator are the metamethod, method, getter and setter
			// counts (0, 13, 13, 13), followed by -1 as the type id. The counts match the
			// RegisterFunc lines below: thirteen methods, thirteen getters and thirteen setters.
			// Adding or removing a registration means adjusting the matching count.
			Utils.BeginObjectRegister(type, L, translator, 0, 13, 13, 13, -1);
			
			
			
			// Each string is the key Lua uses after ':' on an instance, e.g.
			// fx:SetAsManualDespawn(). Renaming a string renames the member for every script that
			// calls it, while the C# method name stays independent.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAsManualDespawn", _m_SetAsManualDespawn);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAnimationPositionLerp", _m_SetAnimationPositionLerp);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Dispose", _m_Dispose);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DisposeImmediate", _m_DisposeImmediate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Simulate", _m_Simulate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFollowTarget", _m_SetFollowTarget);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSpawned", _m_OnSpawned);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDespawned", _m_OnDespawned);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallManualDespawn", _m_CallManualDespawn);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FindFxComponents", _m_FindFxComponents);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetDestroyReady", _m_SetDestroyReady);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckDestroyMenu", _m_CheckDestroyMenu);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckDestroy", _m_CheckDestroy);
			
			// Getters and setters are keyed by the field name. From Lua, `fx.OnComplete` reads
			// through the getter and `fx.OnComplete = f` writes through the setter with the same
			// key. Every field listed here is registered in both directions.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "HTSpriteSheetArray", _g_get_HTSpriteSheetArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AnimationArray", _g_get_AnimationArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AnimatorArray", _g_get_AnimatorArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ParticleSystemArray", _g_get_ParticleSystemArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TrailRendererArray", _g_get_TrailRendererArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SkeletonAnimationArray", _g_get_SkeletonAnimationArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AudioInFxArray", _g_get_AudioInFxArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AnimationPositionLerpArray", _g_get_AnimationPositionLerpArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AlphaMaskArray", _g_get_AlphaMaskArray);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OnComplete", _g_get_OnComplete);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsManualDespawn", _g_get_IsManualDespawn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TransAngleFollower", _g_get_TransAngleFollower);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TransPositionFollower", _g_get_TransPositionFollower);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HTSpriteSheetArray", _s_set_HTSpriteSheetArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AnimationArray", _s_set_AnimationArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AnimatorArray", _s_set_AnimatorArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ParticleSystemArray", _s_set_ParticleSystemArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TrailRendererArray", _s_set_TrailRendererArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SkeletonAnimationArray", _s_set_SkeletonAnimationArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AudioInFxArray", _s_set_AudioInFxArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AnimationPositionLerpArray", _s_set_AnimationPositionLerpArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AlphaMaskArray", _s_set_AlphaMaskArray);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OnComplete", _s_set_OnComplete);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsManualDespawn", _s_set_IsManualDespawn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TransAngleFollower", _s_set_TransAngleFollower);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TransPositionFollower", _s_set_TransPositionFollower);
            
			// No indexer or array-indexer callbacks are passed, so instances are reached only
			// through the method, getter and setter tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // __CreateInstance becomes the creator for the class table. The counts reserve one
		    // class field and no static getters or setters, and nothing static is added before
		    // EndClassRegister closes the table.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
		}
		
		/// <summary>
		/// Runs when Lua calls the class table, e.g. CS.Garvora.Construct.FxObject(). Slot 1 then
		/// holds the class table itself, so a stack top of 1 means the script passed no arguments
		/// and the parameterless constructor is used. Any extra argument skips the branch and falls
		/// through to the invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // This method is entered from native Lua code, so an exception thrown by the
            // constructor is caught and turned into a Lua error that carries the exception text.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Garvora.Construct.FxObject gen_ret = new Garvora.Construct.FxObject();
                    // Push wraps the new object for Lua; returning 1 tells Lua that one result
                    // sits on top of the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count matched no constructor; a C# exception returns
            // through the catch above instead.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.FxObject constructor!");
            
        }
        
		
        
		/// <summary>
		/// Called as fx:SetAsManualDespawn(), so slot 1 is the instance and no other slots are
		/// read. It returns 0 because the C# method is void and nothing is pushed. If a script uses
		/// '.' instead of ':', slot 1 does not hold the instance, and the failure comes back
		/// through the catch as a Lua error.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAsManualDespawn(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    // FastGetCSObj reads the C# object behind the userdata in slot 1. The cast throws
			    // InvalidCastException if that slot held some other C# type, and the catch turns
			    // that into a Lua error.
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SetAsManualDespawn(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Reads three arguments from slots 2 to 4 with no type checks before conversion. For
		/// example, fx:SetAnimationPositionLerp("Open", 0, pos) passes the state name "Open", layer
		/// 0 and the Vector3 held in pos.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAnimationPositionLerp(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
            
            
                
                    // lua_tostring also accepts a number in slot 2 and yields its string form, so
                    // passing 5 gives the state name "5".
                    string _stateName = LuaAPI.lua_tostring(L, 2);
                    int _layer = LuaAPI.xlua_tointeger(L, 3);
                    // Vector3 is a struct, so the translator fills the out local directly instead
                    // of returning an object that would need a cast.
                    UnityEngine.Vector3 _pos;translator.Get(L, 4, out _pos);
                    
                    // The arguments go through in the same order as the slots they came from:
                    // name, layer, then position.
                    gen_to_be_invoked.SetAnimationPositionLerp( _stateName, _layer, _pos );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards fx:Dispose() to the instance in slot 1 and pushes nothing back. A later call on
		/// the same Lua reference still reaches this wrapper, and its outcome depends only on
		/// FxObject.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Dispose(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.Dispose(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Separate Lua entry for DisposeImmediate. Like Dispose, it reads only slot 1 and returns
		/// 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DisposeImmediate(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.DisposeImmediate(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Reads one number from slot 2 as a Lua double and narrows it to float. For example, 0.25
		/// stays exactly 0.25f, while 0.1 becomes the nearest float value.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Simulate(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
            
            
                
                    // lua_tonumber gives 0 when the slot holds neither a number nor a numeric
                    // string, so fx:Simulate() without an argument calls Simulate(0).
                    float _simulateTime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.Simulate( _simulateTime );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Converts slot 2 by asking the translator for a UnityEngine.Transform, then hands that
		/// Transform to FxObject unchanged.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetFollowTarget(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
            
            
                
                    // GetObject is given the target type explicitly, so the requested type is
                    // Transform even when a script passes a wider Unity object.
                    UnityEngine.Transform _commander = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    
                    gen_to_be_invoked.SetFollowTarget( _commander );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Lets Lua invoke OnSpawned on an instance directly; it forwards on slot 1 and returns no
		/// values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnSpawned(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.OnSpawned(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Lets Lua invoke OnDespawned directly, with the same one-slot, no-result shape as
		/// OnSpawned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnDespawned(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.OnDespawned(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards fx:CallManualDespawn() to the instance. Whether the call has any effect is
		/// decided inside FxObject, not here.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CallManualDespawn(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.CallManualDespawn(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards fx:FindFxComponents() to the instance. The component arrays exposed by the
		/// getters below are fields of the same object, so scripts can read them after this call.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindFxComponents(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.FindFxComponents(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards fx:SetDestroyReady() to the instance; no arguments are read beyond slot 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetDestroyReady(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.SetDestroyReady(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards fx:CheckDestroyMenu(); despite the Check prefix, this wrapper pushes no result
		/// and returns 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckDestroyMenu(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.CheckDestroyMenu(  );
                    

                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// This is the only wrapper here that picks a C# overload by inspecting the stack.
		/// fx:CheckDestroy(true) has a top of 2 with a boolean in slot 2, so it calls
		/// CheckDestroy(bool). fx:CheckDestroy() has a top of 1, so it calls the parameterless
		/// overload. fx:CheckDestroy(1) matches neither branch and ends in the invalid-arguments
		/// error. Either overload's bool result is pushed and 1 is returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckDestroy(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
            
            
                
                // The type test is strict: only a real Lua boolean selects this overload, so nil
                // or 0 in slot 2 does not count as false.
                if(LuaAPI.lua_gettop(L) == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
                    bool _setDestroyReady = LuaAPI.lua_toboolean(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.CheckDestroy( _setDestroyReady );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Matches only the bare call with the instance and nothing else; a top of 3 or
                // more reaches the error below.
                if(LuaAPI.lua_gettop(L) == 1) 
                {
                    
                        bool gen_ret = gen_to_be_invoked.CheckDestroy(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Lies outside the try, so an argument mismatch raises this message directly instead
            // of being wrapped as a C# exception.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.FxObject.CheckDestroy!");
        }
        
        
        /// <summary>
        /// Each getter is called with the instance in slot 1, pushes one value and returns 1 after
        /// the try. This one hands the HTSpriteSheetArray field to translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HTSpriteSheetArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.HTSpriteSheetArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads AnimationArray from the instance. The final return 1 is reached only when the push
        /// succeeded, because an exception leaves through the catch instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AnimationArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AnimationArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the Animator array field as it currently stands on the instance.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AnimatorArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AnimatorArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the ParticleSystem array field; the getter itself reads nothing beyond slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ParticleSystemArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ParticleSystemArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the TrailRenderer array field with the same one-result shape.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TrailRendererArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TrailRendererArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the Spine SkeletonAnimation array field for Lua to read.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_SkeletonAnimationArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.SkeletonAnimationArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the AudioInFx array field declared in the Garvora.Construct namespace.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AudioInFxArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AudioInFxArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the AnimationPositionLerp array field. SetAnimationPositionLerp above is a
        /// separate method entry and does not go through this getter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AnimationPositionLerpArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AnimationPositionLerpArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the AlphaMask array field from the instance in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AlphaMaskArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AlphaMaskArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// OnComplete holds a System.Action. The getter pushes the delegate stored at that moment,
        /// so Lua sees whatever callback was last assigned.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnComplete(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.OnComplete);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The bool is pushed with lua_pushboolean, so Lua gets a native true or false rather than
        /// a wrapped C# object.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsManualDespawn(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsManualDespawn);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the Transform held in TransAngleFollower.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TransAngleFollower(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TransAngleFollower);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the Transform held in TransPositionFollower; it is read independently of
        /// TransAngleFollower.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TransPositionFollower(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TransPositionFollower);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters receive the instance in slot 1 and the new value in slot 2, and return 0 because
        /// an assignment gives nothing back to Lua. The whole array is replaced. Assigning a single
        /// element from Lua goes through the getter's result, not through this setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_HTSpriteSheetArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                // If GetObject returns something other than an HTSpriteSheet[], the cast throws
                // and the catch reports it as a Lua error.
                gen_to_be_invoked.HTSpriteSheetArray = (HTSpriteSheet[])translator.GetObject(L, 2, typeof(HTSpriteSheet[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces AnimationArray with the value in slot 2 after converting it to
        /// UnityEngine.Animation[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AnimationArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AnimationArray = (UnityEngine.Animation[])translator.GetObject(L, 2, typeof(UnityEngine.Animation[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces AnimatorArray with slot 2 converted to UnityEngine.Animator[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AnimatorArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AnimatorArray = (UnityEngine.Animator[])translator.GetObject(L, 2, typeof(UnityEngine.Animator[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces ParticleSystemArray; the requested type passed to GetObject matches the cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ParticleSystemArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ParticleSystemArray = (UnityEngine.ParticleSystem[])translator.GetObject(L, 2, typeof(UnityEngine.ParticleSystem[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces TrailRendererArray with slot 2 converted to UnityEngine.TrailRenderer[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TrailRendererArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TrailRendererArray = (UnityEngine.TrailRenderer[])translator.GetObject(L, 2, typeof(UnityEngine.TrailRenderer[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces SkeletonAnimationArray with slot 2 converted to the Spine SkeletonAnimation
        /// array type.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SkeletonAnimationArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.SkeletonAnimationArray = (Spine.Unity.SkeletonAnimation[])translator.GetObject(L, 2, typeof(Spine.Unity.SkeletonAnimation[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces AudioInFxArray with slot 2 converted to Garvora.Construct.AudioInFx[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AudioInFxArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AudioInFxArray = (Garvora.Construct.AudioInFx[])translator.GetObject(L, 2, typeof(Garvora.Construct.AudioInFx[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces AnimationPositionLerpArray with slot 2 converted to AnimationPositionLerp[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AnimationPositionLerpArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AnimationPositionLerpArray = (AnimationPositionLerp[])translator.GetObject(L, 2, typeof(AnimationPositionLerp[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces AlphaMaskArray with slot 2 converted to AlphaMask[].
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AlphaMaskArray(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AlphaMaskArray = (AlphaMask[])translator.GetObject(L, 2, typeof(AlphaMask[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Lets a Lua function be stored as the completion callback, e.g. fx.OnComplete =
        /// function() end.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnComplete(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                // GetDelegate converts slot 2 into a System.Action. This is a plain field
                // assignment, so it replaces any delegate already stored instead of adding to it.
                gen_to_be_invoked.OnComplete = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into the IsManualDespawn field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsManualDespawn(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false. For
                // example, fx.IsManualDespawn = 0 stores true.
                gen_to_be_invoked.IsManualDespawn = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces TransAngleFollower with slot 2 converted to a UnityEngine.Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TransAngleFollower(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TransAngleFollower = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces TransPositionFollower independently of TransAngleFollower; each setter writes
        /// only its own field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TransPositionFollower(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Construct.FxObject gen_to_be_invoked = (Garvora.Construct.FxObject)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TransPositionFollower = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
