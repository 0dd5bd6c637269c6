/*
 * Exposes ConfManager to Lua scripts through xLua. A registration routine installs native
 * callbacks into the type's Lua tables: one for each instance method, a getter and a setter for
 * IsLoading, and a constructor. Each callback first finds the ObjectTranslator tied to the Lua
 * state. It then reads the ConfManager receiver from stack index 1, forwards the call, pushes any
 * result and returns how many values it pushed. Callback delegates are created on the first
 * registration and kept in static fields, so later registrations reuse them. A C# exception inside
 * a callback is turned into a Lua error that carries the exception text.
 */
using System;
using XLua;
using System.Collections.Generic;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds only static state. The empty instance constructor does nothing, and all the work
    /// happens in __Register and the static callbacks it installs.
    /// </summary>
    public class ConfManagerWrap 
    {
        
        /// <summary>
        /// Each static field keeps one callback delegate referenced once __Register has created it.
        /// Native Lua holds only a function pointer to the callback, so the managed delegate has to
        /// stay reachable or the garbage collector could reclaim it while Lua can still call it.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction loadTextTranslateInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction reloadTextConfFunc;
        static XLua.LuaDLL.lua_CSFunction clearCacheFunc;
        static XLua.LuaDLL.lua_CSFunction preloadConfigFunc;
        static XLua.LuaDLL.lua_CSFunction loadAnimationKeyFrameSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadAnimationStateInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadBonusInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadBonusItemInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadBuyStepsSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadChapterBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadComicBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadComicContentInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadDayBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadDayQuestInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadDrawableResInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadDupAnimationInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadFacilityBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadItemBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadKeyValueInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadMailSenderBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadMemoryBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPersonBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPersonClickReactionSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPersonDoubleClickReactionSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPersonHighFreqClickReactionSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPersonLinkObjectInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadPurchaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadQuestBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadReactionBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadRepairBaseInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadShopInfoSheetFunc;
        static XLua.LuaDLL.lua_CSFunction loadSuperItemInfoSheetFunc;
        /// <summary>
        /// The getter and setter for IsLoading share one Lua name but go into separate getter and
        /// setter tables, so each needs its own delegate.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction getIsLoadingFunc;
        static XLua.LuaDLL.lua_CSFunction setIsLoadingFunc;
        /// <summary>
        /// Delegate for the constructor callback, passed to the class section as its creator
        /// function.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        
        public ConfManagerWrap()
        {
        }
        
        /// <summary>
        /// Installs ConfManager into the given Lua state in two sections. Instance-side entries are
        /// registered between BeginObjectRegister and EndObjectRegister, then class-side entries
        /// between BeginClassRegister and EndClassRegister. Each Begin is closed by its End before
        /// the next section starts, and the Register calls must stay inside their section.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // Every callback below begins with the same lookup, because a static callback receives
            // only the raw state pointer and must recover the translator that wraps and unwraps C#
            // objects for that state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ConfManager);
            // The counts 0, 32, 1 and 1 match the registrations that follow: no metamethods, 32
            // methods, and IsLoading once as a getter and once as a setter. Keep them in step when
            // adding or removing entries.
            Utils.BeginObjectRegister(type, L, translator, 0, 32, 1, 1, -1);
            
            
			// On first use, the null check stores a new delegate in the static field. Afterwards
			// the stored one is reused, so registering into a second Lua state creates no new
			// delegate. The quoted string is the Lua-side name: obj:LoadTextTranslateInfoSheet()
			// reaches _m_LoadTextTranslateInfoSheet.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadTextTranslateInfoSheet", loadTextTranslateInfoSheetFunc == null ? (loadTextTranslateInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadTextTranslateInfoSheet)) : loadTextTranslateInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReloadTextConf", reloadTextConfFunc == null ? (reloadTextConfFunc = new XLua.LuaDLL.lua_CSFunction(_m_ReloadTextConf)) : reloadTextConfFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearCache", clearCacheFunc == null ? (clearCacheFunc = new XLua.LuaDLL.lua_CSFunction(_m_ClearCache)) : clearCacheFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PreloadConfig", preloadConfigFunc == null ? (preloadConfigFunc = new XLua.LuaDLL.lua_CSFunction(_m_PreloadConfig)) : preloadConfigFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadAnimationKeyFrameSheet", loadAnimationKeyFrameSheetFunc == null ? (loadAnimationKeyFrameSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadAnimationKeyFrameSheet)) : loadAnimationKeyFrameSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadAnimationStateInfoSheet", loadAnimationStateInfoSheetFunc == null ? (loadAnimationStateInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadAnimationStateInfoSheet)) : loadAnimationStateInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadBonusInfoSheet", loadBonusInfoSheetFunc == null ? (loadBonusInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadBonusInfoSheet)) : loadBonusInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadBonusItemInfoSheet", loadBonusItemInfoSheetFunc == null ? (loadBonusItemInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadBonusItemInfoSheet)) : loadBonusItemInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadBuyStepsSheet", loadBuyStepsSheetFunc == null ? (loadBuyStepsSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadBuyStepsSheet)) : loadBuyStepsSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadChapterBaseInfoSheet", loadChapterBaseInfoSheetFunc == null ? (loadChapterBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadChapterBaseInfoSheet)) : loadChapterBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadComicBaseInfoSheet", loadComicBaseInfoSheetFunc == null ? (loadComicBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadComicBaseInfoSheet)) : loadComicBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadComicContentInfoSheet", loadComicContentInfoSheetFunc == null ? (loadComicContentInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadComicContentInfoSheet)) : loadComicContentInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadDayBaseInfoSheet", loadDayBaseInfoSheetFunc == null ? (loadDayBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadDayBaseInfoSheet)) : loadDayBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadDayQuestInfoSheet", loadDayQuestInfoSheetFunc == null ? (loadDayQuestInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadDayQuestInfoSheet)) : loadDayQuestInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadDrawableResInfoSheet", loadDrawableResInfoSheetFunc == null ? (loadDrawableResInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadDrawableResInfoSheet)) : loadDrawableResInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadDupAnimationInfoSheet", loadDupAnimationInfoSheetFunc == null ? (loadDupAnimationInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadDupAnimationInfoSheet)) : loadDupAnimationInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadFacilityBaseInfoSheet", loadFacilityBaseInfoSheetFunc == null ? (loadFacilityBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadFacilityBaseInfoSheet)) : loadFacilityBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadItemBaseInfoSheet", loadItemBaseInfoSheetFunc == null ? (loadItemBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadItemBaseInfoSheet)) : loadItemBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadKeyValueInfoSheet", loadKeyValueInfoSheetFunc == null ? (loadKeyValueInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadKeyValueInfoSheet)) : loadKeyValueInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadMailSenderBaseInfoSheet", loadMailSenderBaseInfoSheetFunc == null ? (loadMailSenderBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadMailSenderBaseInfoSheet)) : loadMailSenderBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadMemoryBaseInfoSheet", loadMemoryBaseInfoSheetFunc == null ? (loadMemoryBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadMemoryBaseInfoSheet)) : loadMemoryBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPersonBaseInfoSheet", loadPersonBaseInfoSheetFunc == null ? (loadPersonBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPersonBaseInfoSheet)) : loadPersonBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPersonClickReactionSheet", loadPersonClickReactionSheetFunc == null ? (loadPersonClickReactionSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPersonClickReactionSheet)) : loadPersonClickReactionSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPersonDoubleClickReactionSheet", loadPersonDoubleClickReactionSheetFunc == null ? (loadPersonDoubleClickReactionSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPersonDoubleClickReactionSheet)) : loadPersonDoubleClickReactionSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPersonHighFreqClickReactionSheet", loadPersonHighFreqClickReactionSheetFunc == null ? (loadPersonHighFreqClickReactionSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPersonHighFreqClickReactionSheet)) : loadPersonHighFreqClickReactionSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPersonLinkObjectInfoSheet", loadPersonLinkObjectInfoSheetFunc == null ? (loadPersonLinkObjectInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPersonLinkObjectInfoSheet)) : loadPersonLinkObjectInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPurchaseInfoSheet", loadPurchaseInfoSheetFunc == null ? (loadPurchaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadPurchaseInfoSheet)) : loadPurchaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadQuestBaseInfoSheet", loadQuestBaseInfoSheetFunc == null ? (loadQuestBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadQuestBaseInfoSheet)) : loadQuestBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadReactionBaseInfoSheet", loadReactionBaseInfoSheetFunc == null ? (loadReactionBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadReactionBaseInfoSheet)) : loadReactionBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadRepairBaseInfoSheet", loadRepairBaseInfoSheetFunc == null ? (loadRepairBaseInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadRepairBaseInfoSheet)) : loadRepairBaseInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadShopInfoSheet", loadShopInfoSheetFunc == null ? (loadShopInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadShopInfoSheet)) : loadShopInfoSheetFunc);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadSuperItemInfoSheet", loadSuperItemInfoSheetFunc == null ? (loadSuperItemInfoSheetFunc = new XLua.LuaDLL.lua_CSFunction(_m_LoadSuperItemInfoSheet)) : loadSuperItemInfoSheetFunc);
			// IsLoading is registered as a property rather than a method. Reading obj.IsLoading in
			// Lua runs the getter, and assigning obj.IsLoading = v runs the setter.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsLoading", getIsLoadingFunc == null ? (getIsLoadingFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_IsLoading)) : getIsLoadingFunc);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsLoading", setIsLoadingFunc == null ? (setIsLoadingFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_IsLoading)) : setIsLoadingFunc);
			
			// Closes the instance section, passing null for every optional handler and for the
			// base argument.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The class section makes __CreateInstance the creator, so calling ConfManager() from
		    // Lua builds an instance. The trailing 0, 0 match the absence of static getter and
		    // setter registrations, and the section is closed at once with nothing else added.
		    Utils.BeginClassRegister(type, L, createInstanceFunc == null ? (createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance)) : createInstanceFunc, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// Runs when Lua calls the ConfManager class table. The called table arrives as the first
        /// stack value, so a stack top of exactly 1 means no constructor arguments were given.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // For example, ConfManager() gives a top of 1 and builds an instance.
                // ConfManager(x) gives a top of 2, skips this branch and ends in the
                // invalid-arguments error below.
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    ConfManager gen_ret = new ConfManager();
                    // Push wraps the new object for Lua, and returning 1 reports that one value
                    // was left on the stack.
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Any exception from the constructor or from the push becomes a Lua error, so no
                // C# exception propagates back into the native Lua caller.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match. A constructor that threw has
            // already left through the catch above.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to ConfManager constructor!");
            
        }
        
        /// <summary>
        /// The only method wrapper here that selects an overload. It chooses between the
        /// parameterless and the path-taking LoadTextTranslateInfoSheet by argument count and by
        /// the Lua type of the second value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadTextTranslateInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Index 1 must hold the ConfManager receiver, as colon syntax supplies it. With
                // dot syntax and no receiver, the cast or the later call throws and the catch
                // below reports it to Lua.
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                // The count includes the receiver, so 1 means no user arguments and 2 means one.
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                if(gen_param_count == 1) 
                {
                    
                        TextTranslateInfoSheet gen_ret = gen_to_be_invoked.LoadTextTranslateInfoSheet(  );
                        translator.Push(L, gen_ret);
                        return 1;
                    
                }
                if(gen_param_count == 2) 
                {
                    // nil is accepted as well as a string, so obj:LoadTextTranslateInfoSheet(nil)
                    // selects the path overload rather than the parameterless one. A number at
                    // index 2 fails this test because its Lua type is number, not string, and the
                    // call ends in the invalid-arguments error.
                    if(XLua.LuaDLL.Lua.lua_isnil(L, 2) || XLua.LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    {
                        // For a nil value lua_tostring yields null, so the path overload then
                        // receives a null path.
                        string _path = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                        
                            TextTranslateInfoSheet gen_ret = gen_to_be_invoked.LoadTextTranslateInfoSheet( _path );
                            translator.Push(L, gen_ret);
                            return 1;
                        
                    }
                    
                }
                
            }
            catch(System.Exception gen_e) {
                // Concatenating the exception uses its ToString text, so the Lua error carries the
                // exception type and message after the "c# exception:" prefix.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is neither 1 nor 2, or when the second value is neither nil
            // nor a string. For example, obj:LoadTextTranslateInfoSheet("a", "b") gives a top of 3
            // and falls through to here.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to ConfManager.LoadTextTranslateInfoSheet!");
            
        }
        
        /// <summary>
        /// Unlike the text loader above, this reads no argument count. Extra Lua arguments are
        /// ignored and the parameterless ReloadTextConf is always the one called.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReloadTextConf(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        // The result has the same sheet type that LoadTextTranslateInfoSheet
                        // returns, and it reaches Lua as a single value.
                        TextTranslateInfoSheet gen_ret = gen_to_be_invoked.ReloadTextConf(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns 0 because nothing is pushed, so a Lua caller receives no values from
        /// obj:ClearCache().
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearCache(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                    // The receiver's ClearCache runs inside the try, so an exception it throws
                    // reaches Lua as an error rather than being lost.
                    gen_to_be_invoked.ClearCache(  );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Lua receives the IEnumerator object that PreloadConfig returns, and nothing in this
        /// wrapper advances it. Whatever the enumerator does depends on the Lua code that later
        /// drives it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PreloadConfig(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        System.Collections.IEnumerator gen_ret = gen_to_be_invoked.PreloadConfig(  );
                        // PushAny picks the Lua representation from the runtime type of the
                        // returned object rather than from the declared IEnumerator type, which is
                        // why it is used here instead of Push.
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards obj:LoadAnimationKeyFrameSheet() with no arguments. Like each loader from here
        /// on, it never reads lua_gettop, so extra Lua arguments are silently ignored instead of
        /// causing an error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadAnimationKeyFrameSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        AnimationKeyFrameSheet gen_ret = gen_to_be_invoked.LoadAnimationKeyFrameSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // Returning 1 tells Lua that exactly one value, the pushed sheet, is the
                    // call's result.
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadAnimationStateInfoSheet on the receiver at index 1 and pushes the returned
        /// sheet as the single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadAnimationStateInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        AnimationStateInfoSheet gen_ret = gen_to_be_invoked.LoadAnimationStateInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same shape as the other loaders: the receiver comes from index 1, one call is made and
        /// one BonusInfoSheet is pushed. A failure anywhere in the call shows up in Lua as an
        /// error, not as a missing result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadBonusInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        BonusInfoSheet gen_ret = gen_to_be_invoked.LoadBonusInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns the BonusItemInfoSheet from ConfManager to Lua. Whether repeated calls yield the
        /// same object is decided inside ConfManager, not by this wrapper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadBonusItemInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        BonusItemInfoSheet gen_ret = gen_to_be_invoked.LoadBonusItemInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadBuyStepsSheet. The method takes no parameters, so nothing beyond the
        /// receiver is read from the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadBuyStepsSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        BuyStepsSheet gen_ret = gen_to_be_invoked.LoadBuyStepsSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Pushes the ChapterBaseInfoSheet result with Push, which wraps it according to its type.
        /// The returned count stays 1 to match that single push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadChapterBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ChapterBaseInfoSheet gen_ret = gen_to_be_invoked.LoadChapterBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadComicBaseInfoSheet. The receiver lookup and the call both sit inside the
        /// try, so a wrong receiver and a throwing loader produce the same form of Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadComicBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ComicBaseInfoSheet gen_ret = gen_to_be_invoked.LoadComicBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadComicContentInfoSheet on the receiver and hands the result back to Lua as one
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadComicContentInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ComicContentInfoSheet gen_ret = gen_to_be_invoked.LoadComicContentInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// A Lua call obj:LoadDayBaseInfoSheet() lands here, and the returned DayBaseInfoSheet
        /// becomes the call's only result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadDayBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        DayBaseInfoSheet gen_ret = gen_to_be_invoked.LoadDayBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards to LoadDayQuestInfoSheet. If the receiver at index 1 is not a ConfManager, the
        /// cast throws before the loader runs and the catch turns that into a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadDayQuestInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        DayQuestInfoSheet gen_ret = gen_to_be_invoked.LoadDayQuestInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadDrawableResInfoSheet that pushes one DrawableResInfoSheet. Lua arguments
        /// after the receiver are not read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadDrawableResInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        DrawableResInfoSheet gen_ret = gen_to_be_invoked.LoadDrawableResInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadDupAnimationInfoSheet and pushes its result. The name is bound in __Register
        /// under the Lua name "LoadDupAnimationInfoSheet", so renaming one side without the other
        /// breaks the lookup from Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadDupAnimationInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        DupAnimationInfoSheet gen_ret = gen_to_be_invoked.LoadDupAnimationInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards obj:LoadFacilityBaseInfoSheet() and returns the FacilityBaseInfoSheet as a
        /// single Lua value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadFacilityBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        FacilityBaseInfoSheet gen_ret = gen_to_be_invoked.LoadFacilityBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadItemBaseInfoSheet, following the same receiver, call, push and return-1
        /// order as the other loaders. Pushing before returning 1 is required, because the return
        /// count must match what is actually on the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadItemBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ItemBaseInfoSheet gen_ret = gen_to_be_invoked.LoadItemBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards to LoadKeyValueInfoSheet and pushes the KeyValueInfoSheet it returns. Extra
        /// arguments from Lua are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadKeyValueInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        KeyValueInfoSheet gen_ret = gen_to_be_invoked.LoadKeyValueInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadMailSenderBaseInfoSheet on the receiver and returns its sheet to Lua as one
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadMailSenderBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        MailSenderBaseInfoSheet gen_ret = gen_to_be_invoked.LoadMailSenderBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadMemoryBaseInfoSheet. Like its neighbours, it reports any exception as a
        /// Lua error with the "c# exception:" prefix.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadMemoryBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        MemoryBaseInfoSheet gen_ret = gen_to_be_invoked.LoadMemoryBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards obj:LoadPersonBaseInfoSheet() and pushes the PersonBaseInfoSheet result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPersonBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PersonBaseInfoSheet gen_ret = gen_to_be_invoked.LoadPersonBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadPersonClickReactionSheet, one of three click-reaction loaders here, each bound
        /// to its own Lua name and callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPersonClickReactionSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PersonClickReactionSheet gen_ret = gen_to_be_invoked.LoadPersonClickReactionSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadPersonDoubleClickReactionSheet and pushes the result. It shares no state with
        /// the single-click wrapper beyond the translator lookup.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPersonDoubleClickReactionSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PersonDoubleClickReactionSheet gen_ret = gen_to_be_invoked.LoadPersonDoubleClickReactionSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadPersonHighFreqClickReactionSheet and returns its sheet to Lua as the only
        /// result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPersonHighFreqClickReactionSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PersonHighFreqClickReactionSheet gen_ret = gen_to_be_invoked.LoadPersonHighFreqClickReactionSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadPersonLinkObjectInfoSheet that pushes one PersonLinkObjectInfoSheet,
        /// with nothing read after the receiver.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPersonLinkObjectInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PersonLinkObjectInfoSheet gen_ret = gen_to_be_invoked.LoadPersonLinkObjectInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards to LoadPurchaseInfoSheet and pushes the PurchaseInfoSheet as a single Lua
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadPurchaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        PurchaseInfoSheet gen_ret = gen_to_be_invoked.LoadPurchaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadQuestBaseInfoSheet on the receiver at index 1 and returns its result to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadQuestBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        QuestBaseInfoSheet gen_ret = gen_to_be_invoked.LoadQuestBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Wrapper for LoadReactionBaseInfoSheet that pushes the returned ReactionBaseInfoSheet,
        /// with the usual return count of 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadReactionBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ReactionBaseInfoSheet gen_ret = gen_to_be_invoked.LoadReactionBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards obj:LoadRepairBaseInfoSheet() to ConfManager and pushes the resulting sheet.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadRepairBaseInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        RepairBaseInfoSheet gen_ret = gen_to_be_invoked.LoadRepairBaseInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls LoadShopInfoSheet and pushes the ShopInfoSheet. A throwing loader leaves the push
        /// unreached, and the catch reports the error instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadShopInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        ShopInfoSheet gen_ret = gen_to_be_invoked.LoadShopInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// The last method wrapper. It forwards LoadSuperItemInfoSheet and pushes its result,
        /// matching the 32nd method counted in BeginObjectRegister.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadSuperItemInfoSheet(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
            
            
            
                {
                    
                        SuperItemInfoSheet gen_ret = gen_to_be_invoked.LoadSuperItemInfoSheet(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Property getter for IsLoading. It reads the receiver at index 1 and pushes its current
        /// flag as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsLoading(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsLoading);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // This return sits after the try, so it runs only when no exception was caught. The
            // catch returns on its own path.
            return 1;
        }
        
        /// <summary>
        /// Property setter for IsLoading. The receiver is at index 1 and the assigned value at
        /// index 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsLoading(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ConfManager gen_to_be_invoked = (ConfManager)translator.FastGetCSObj(L, 1);
                // lua_toboolean applies Lua truthiness: nil and false give false, and any other
                // value gives true. So obj.IsLoading = 0 sets the flag to true, and obj.IsLoading
                // = nil sets it to false.
                gen_to_be_invoked.IsLoading = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // No values are pushed back to Lua after an assignment, hence 0.
            return 0;
        }
        
		
		
		
		
    }
}
