/*
 * Exposes TutorialAction to Lua through xLua. __Register fills the tables of a Lua state with C#
 * callbacks. Each callback reads its arguments off the Lua stack, calls the matching
 * TutorialAction member and pushes any result back. Start, OnGameEvent and the TutorialID and
 * ActionID getters go into the object tables and expect the object at stack index 1. Create and
 * the other static members go into the class table and read their first argument from index 1. The
 * cached delegate fields are shared by every call to __Register, and each callback turns a thrown
 * C# exception into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Only static members are used; the empty constructor below does nothing, and all state lives
    /// in the static delegate fields.
    /// </summary>
    public class TutorialActionWrap
    {
        /// <summary>
        /// Delegate caches: each one is built on the first registration and reused by later
        /// __Register calls. Holding them in static fields keeps them reachable while native Lua
        /// code can still call through them.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction startFunc;
        private static XLua.LuaDLL.lua_CSFunction onGameEventFunc;
        private static XLua.LuaDLL.lua_CSFunction getTutorialIDFunc;
        private static XLua.LuaDLL.lua_CSFunction getActionIDFunc;
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        private static XLua.LuaDLL.lua_CSFunction createFunc;
        private static XLua.LuaDLL.lua_CSFunction broadCastActionDoneFunc;
        private static XLua.LuaDLL.lua_CSFunction showNodeHighLightFunc;
        private static XLua.LuaDLL.lua_CSFunction hideNodeHighLightFunc;
        private static XLua.LuaDLL.lua_CSFunction setLimitedBlocksFunc;
        private static XLua.LuaDLL.lua_CSFunction clearLimitedBlocksFunc;
        private static XLua.LuaDLL.lua_CSFunction sendTutorialEventFunc;
        private static XLua.LuaDLL.lua_CSFunction getBlockPositionFunc;
        public TutorialActionWrap() {            
        }
        
        /// <summary>
        /// Looks up the translator from L, so the state must already have one in
        /// ObjectTranslatorPool. The object tables are opened, filled and closed before the class
        /// tables are opened, because the negative indices below count down from the stack top and
        /// so address whichever tables the latest Begin call pushed.
        /// </summary>
        public static void __Register(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TutorialAction);
			// The 2 and 2 are the method and getter counts, matching the two methods and two
			// getters registered before EndObjectRegister. The zeros mean no metamethods and no
			// setters.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 2, 0, -1
			);
			System.IntPtr ldStart3 = L;
			// -3 is the slot that receives instance methods, which Lua calls with a colon.
			int refTargetStart5 = -3;
			string nameStart6 = "Start";
			if (startFunc==null)
			startFunc = new XLua.LuaDLL.lua_CSFunction(_m_Start);
			Utils.RegisterFunc(ldStart3, refTargetStart5, nameStart6, startFunc);

			System.IntPtr ldOnGameEvent7 = L;
			int refTargetOnGameEvent9 = -3;
			string nameOnGameEvent10 = "OnGameEvent";
			if (onGameEventFunc==null)
			onGameEventFunc = new XLua.LuaDLL.lua_CSFunction(_m_OnGameEvent);
			Utils.RegisterFunc(ldOnGameEvent7, refTargetOnGameEvent9, nameOnGameEvent10, onGameEventFunc);

			System.IntPtr ldTutorialID11 = L;
			// -2 is the getter slot, so Lua reads action.TutorialID as a field rather than calling
			// it. No setter is registered for it here.
			int refTargetTutorialID13 = -2;
			string nameTutorialID14 = "TutorialID";
			if (getTutorialIDFunc==null)
			getTutorialIDFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TutorialID);
			Utils.RegisterFunc(ldTutorialID11, refTargetTutorialID13, nameTutorialID14, getTutorialIDFunc);

			System.IntPtr ldActionID15 = L;
			int refTargetActionID17 = -2;
			string nameActionID18 = "ActionID";
			if (getActionIDFunc==null)
			getActionIDFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_ActionID);
			Utils.RegisterFunc(ldActionID15, refTargetActionID17, nameActionID18, getActionIDFunc);

			// Closes the object tables before BeginClassRegister pushes the class tables, which
			// the -4 indices further down depend on.
			Utils.EndObjectRegister(type, L, translator, 
			null, 
			null, 
			null, 
			null, 
			null);

			System.Type classType = type;
			System.IntPtr ldParrent = L;
			if (createInstanceFunc==null)
			createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
			// createInstanceFunc becomes the constructor that runs when Lua calls the class
			// itself.
			Utils.BeginClassRegister(classType, ldParrent, createInstanceFunc, 9, 0, 0);
			System.IntPtr ldCreate19 = L;
			// -4 targets the class table, so Create and the other statics are called with a dot
			// and receive no self argument.
			int refTargetCreate21 = -4;
			string nameCreate22 = "Create";
			if (createFunc==null)
			createFunc = new XLua.LuaDLL.lua_CSFunction(_m_Create_xlua_st_);
			Utils.RegisterFunc(ldCreate19, refTargetCreate21, nameCreate22, createFunc);

			System.IntPtr ldBroadCastActionDone23 = L;
			int refTargetBroadCastActionDone25 = -4;
			string nameBroadCastActionDone26 = "BroadCastActionDone";
			if (broadCastActionDoneFunc==null)
			broadCastActionDoneFunc = new XLua.LuaDLL.lua_CSFunction(_m_BroadCastActionDone_xlua_st_);
			Utils.RegisterFunc(ldBroadCastActionDone23, refTargetBroadCastActionDone25, nameBroadCastActionDone26, broadCastActionDoneFunc);

			System.IntPtr ldShowNodeHighLight27 = L;
			int refTargetShowNodeHighLight29 = -4;
			string nameShowNodeHighLight30 = "ShowNodeHighLight";
			if (showNodeHighLightFunc==null)
			showNodeHighLightFunc = new XLua.LuaDLL.lua_CSFunction(_m_ShowNodeHighLight_xlua_st_);
			Utils.RegisterFunc(ldShowNodeHighLight27, refTargetShowNodeHighLight29, nameShowNodeHighLight30, showNodeHighLightFunc);

			System.IntPtr ldHideNodeHighLight31 = L;
			int refTargetHideNodeHighLight33 = -4;
			string nameHideNodeHighLight34 = "HideNodeHighLight";
			if (hideNodeHighLightFunc==null)
			hideNodeHighLightFunc = new XLua.LuaDLL.lua_CSFunction(_m_HideNodeHighLight_xlua_st_);
			Utils.RegisterFunc(ldHideNodeHighLight31, refTargetHideNodeHighLight33, nameHideNodeHighLight34, hideNodeHighLightFunc);

			System.IntPtr ldSetLimitedBlocks35 = L;
			int refTargetSetLimitedBlocks37 = -4;
			string nameSetLimitedBlocks38 = "SetLimitedBlocks";
			if (setLimitedBlocksFunc==null)
			setLimitedBlocksFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetLimitedBlocks_xlua_st_);
			Utils.RegisterFunc(ldSetLimitedBlocks35, refTargetSetLimitedBlocks37, nameSetLimitedBlocks38, setLimitedBlocksFunc);

			System.IntPtr ldClearLimitedBlocks39 = L;
			int refTargetClearLimitedBlocks41 = -4;
			string nameClearLimitedBlocks42 = "ClearLimitedBlocks";
			if (clearLimitedBlocksFunc==null)
			clearLimitedBlocksFunc = new XLua.LuaDLL.lua_CSFunction(_m_ClearLimitedBlocks_xlua_st_);
			Utils.RegisterFunc(ldClearLimitedBlocks39, refTargetClearLimitedBlocks41, nameClearLimitedBlocks42, clearLimitedBlocksFunc);

			System.IntPtr ldSendTutorialEvent43 = L;
			int refTargetSendTutorialEvent45 = -4;
			string nameSendTutorialEvent46 = "SendTutorialEvent";
			if (sendTutorialEventFunc==null)
			sendTutorialEventFunc = new XLua.LuaDLL.lua_CSFunction(_m_SendTutorialEvent_xlua_st_);
			Utils.RegisterFunc(ldSendTutorialEvent43, refTargetSendTutorialEvent45, nameSendTutorialEvent46, sendTutorialEventFunc);

			System.IntPtr ldGetBlockPosition47 = L;
			int refTargetGetBlockPosition49 = -4;
			string nameGetBlockPosition50 = "GetBlockPosition";
			if (getBlockPositionFunc==null)
			getBlockPositionFunc = new XLua.LuaDLL.lua_CSFunction(_m_GetBlockPosition_xlua_st_);
			Utils.RegisterFunc(ldGetBlockPosition47, refTargetGetBlockPosition49, nameGetBlockPosition50, getBlockPositionFunc);
			// Registration of TutorialAction is complete only after this call closes the class
			// tables.
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// Marks the static method as callable from native Lua code in AOT builds such as IL2CPP.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class passes the class table as the first argument, so a count of 1
                // means no constructor arguments. TutorialAction(1) gives a count of 2 and falls
                // through to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TutorialAction gen_ret = new TutorialAction();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // Any failure surfaces to the Lua caller as an error that carries the exception
                // text; the other callbacks handle exceptions the same way.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached only when the argument count check fails.
            return LuaAPI.luaL_error(L, "invalid arguments to TutorialAction constructor!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Create_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // This is a static call, so arguments start at index 1.
                    // TutorialAction.Create("evt", 3, 7) gives _triggerEvent "evt", _id 3 and
                    // _action_id 7.
                    string _triggerEvent = LuaAPI.lua_tostring(L, 1);
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _action_id = LuaAPI.xlua_tointeger(L, 3);
                    
                        TutorialAction gen_ret = TutorialAction.Create( _triggerEvent, _id, _action_id );
                        // Pushes the returned object as the single result.
                        translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Start(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Index 1 holds the receiver of a colon call such as action:Start(). A value of
                // another type fails the cast, and the catch reports it as a Lua error.
                TutorialAction gen_to_be_invoked = (TutorialAction)translator.FastGetCSObj(L, 1);
                            
                        
                        {
                            
                            gen_to_be_invoked.Start(  );
                            
                            
                            
                            // Start returns nothing, so no results are left on the stack.
                            return 0;
                        }
                        
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnGameEvent(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TutorialAction gen_to_be_invoked = (TutorialAction)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Arguments of instance methods start at index 2 because the receiver is at 1.
                    // For example, action:OnGameEvent(ev) puts ev at 2.
                    GameTutorialEvent _gameEvent = (GameTutorialEvent)translator.GetObject(L, 2, typeof(GameTutorialEvent));
                    
                    bool gen_ret = gen_to_be_invoked.OnGameEvent( _gameEvent );
                    // The bool result goes back as a Lua boolean, the one value returned.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BroadCastActionDone_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    // No translator is looked up here because all three arguments are plain
                    // numbers read straight from the stack.
                    int _tutorialId = LuaAPI.xlua_tointeger(L, 1);
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    // lua_tonumber yields a double, which is narrowed here to float. A value of
                    // 1.5 passes exactly, while 0.1 arrives as the nearest float, about
                    // 0.100000001.
                    float _durationParam = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    TutorialAction.BroadCastActionDone( _tutorialId, _id, _durationParam );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowNodeHighLight_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // If the value at index 1 is not turned into a LuaTable by the translator, the
                    // cast throws and the catch reports a Lua error. _sourceType is read
                    // separately from index 2.
                    XLua.LuaTable _params = (XLua.LuaTable)translator.GetObject(L, 1, typeof(XLua.LuaTable));
                    int _sourceType = LuaAPI.xlua_tointeger(L, 2);
                    
                    TutorialAction.ShowNodeHighLight( _params, _sourceType );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideNodeHighLight_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    
                    // Takes no arguments. The stack is never read, so anything Lua passes is
                    // ignored.
                    TutorialAction.HideNodeHighLight(  );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetLimitedBlocks_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // Same argument layout as ShowNodeHighLight: a LuaTable at 1 and an integer at
                    // 2.
                    XLua.LuaTable _targetBlockIds = (XLua.LuaTable)translator.GetObject(L, 1, typeof(XLua.LuaTable));
                    int _sourceType = LuaAPI.xlua_tointeger(L, 2);
                    
                    TutorialAction.SetLimitedBlocks( _targetBlockIds, _sourceType );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearLimitedBlocks_xlua_st_(System.IntPtr L)
        {
            try
            {
                
                {
                    
                    TutorialAction.ClearLimitedBlocks(  );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendTutorialEvent_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    // The enum argument is read through the translator's typed Get rather than as
                    // a raw integer from the stack.
                    TutorialEventEnum _action;translator.Get(L, 1, out _action);
                    
                    TutorialAction.SendTutorialEvent( _action );
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetBlockPosition_xlua_st_(System.IntPtr L)
        {
            try
            {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                {
                    int _tutorialBlockId = LuaAPI.xlua_tointeger(L, 1);
                    
                        UnityEngine.Vector3 gen_ret = TutorialAction.GetBlockPosition( _tutorialBlockId );
                        // Pushes the Vector3 through the translator's Vector3-specific push; it is
                        // the one result.
                        translator.PushUnityEngineVector3(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TutorialID(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Getters receive the object at index 1. The value is pushed inside the try block,
                // and the count is returned after it.
                TutorialAction gen_to_be_invoked = (TutorialAction)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.TutorialID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the push succeeded, since the catch returns early otherwise.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ActionID(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TutorialAction gen_to_be_invoked = (TutorialAction)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.ActionID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
    }
}
