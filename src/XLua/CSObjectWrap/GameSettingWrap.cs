/*
 * Exposes GameSetting to Lua through xLua. __Register fills the per-instance method, getter and
 * setter tables, then the class table, which gets a constructor, the static GetGameConfig and four
 * static field accessors; each entry is bound to one of the callbacks further down. Every callback
 * follows the same path: it finds the ObjectTranslator for the Lua state, reads its inputs from
 * fixed stack slots, calls the C# member, pushes any result and returns how many values it pushed.
 * Exceptions inside a callback are caught and raised again as Lua errors carrying the exception
 * text. The delegate fields are built on the first registration and reused on later ones.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Every member except the empty public constructor is static, so no instance of this wrapper
    /// is needed to register GameSetting or to serve calls from Lua.
    /// </summary>
    public class GameSettingWrap 
    {
        /// <summary>
        /// These are cached delegates, one per registered callback. Each is created the first time
        /// __Register reaches its block and reused when __Register runs again, for example for
        /// another Lua state. Because a static field keeps it reachable, the delegate stays alive
        /// for as long as the class is loaded.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction cfn;
        private static XLua.LuaDLL.lua_CSFunction cfo;
        private static XLua.LuaDLL.lua_CSFunction cfp;
        private static XLua.LuaDLL.lua_CSFunction cfq;
        private static XLua.LuaDLL.lua_CSFunction cfr;
        private static XLua.LuaDLL.lua_CSFunction cfs;
        private static XLua.LuaDLL.lua_CSFunction cft;
        private static XLua.LuaDLL.lua_CSFunction cfu;
        private static XLua.LuaDLL.lua_CSFunction cfv;
        private static XLua.LuaDLL.lua_CSFunction cfw;
        private static XLua.LuaDLL.lua_CSFunction cfx;
        private static XLua.LuaDLL.lua_CSFunction cfy;
        private static XLua.LuaDLL.lua_CSFunction cfz;
        private static XLua.LuaDLL.lua_CSFunction cga;
        private static XLua.LuaDLL.lua_CSFunction cgb;
        private static XLua.LuaDLL.lua_CSFunction cgc;
        private static XLua.LuaDLL.lua_CSFunction cgd;
        private static XLua.LuaDLL.lua_CSFunction cge;
        private static XLua.LuaDLL.lua_CSFunction cgf;
        private static XLua.LuaDLL.lua_CSFunction cgg;
        private static XLua.LuaDLL.lua_CSFunction cgh;
        private static XLua.LuaDLL.lua_CSFunction cgi;
        private static XLua.LuaDLL.lua_CSFunction cgj;
        private static XLua.LuaDLL.lua_CSFunction cgk;
        private static XLua.LuaDLL.lua_CSFunction cgl;
        private static XLua.LuaDLL.lua_CSFunction cgm;
        private static XLua.LuaDLL.lua_CSFunction cgn;
        private static XLua.LuaDLL.lua_CSFunction cgo;
        private static XLua.LuaDLL.lua_CSFunction cgp;
        private static XLua.LuaDLL.lua_CSFunction cgq;
        private static XLua.LuaDLL.lua_CSFunction cgr;
        
        public GameSettingWrap()
        {
        }
        
        
        /// <summary>
        /// Registration happens in two bracketed groups, in this order. BeginObjectRegister to
        /// EndObjectRegister covers members reached through an instance, then BeginClassRegister to
        /// EndClassRegister covers members reached through the type itself. Every RegisterFunc
        /// between them targets a table by negative stack index, so each block must stay inside the
        /// bracket whose tables it means to fill.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The same translator lookup by L is repeated in every callback below. The translator
            // converts values between the Lua stack and C# objects.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(GameSetting);
            
            // The counts passed match the registrations that follow: 3 methods registered at -3, 9
            // getters at -2 and 9 setters at -1. Adding or removing an instance member means
            // changing the matching count here as well.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 9, 9, -1);
            
            
            {
                // Each block copies L, the target table index and the Lua-visible name into locals
                // scoped to its braces, then registers the callback under that name. Methods go to
                // the table at index -3.
                System.IntPtr L_xz = L;
                int ag_xz = -3;
                string ah_xz = "GetAddressIndex";
                
                // The null check means the delegate is created only once. A second call to
                // __Register reuses cfn instead of making a new delegate.
                if(cfn == null) {
                    cfn = new XLua.LuaDLL.lua_CSFunction(_m_GetAddressIndex);
                }
                Utils.RegisterFunc(L_xz, ag_xz, ah_xz, cfn);
            }
            {
                System.IntPtr L_ye = L;
                int ag_ye = -3;
                string ah_ye = "GetAddressName";
                
                if(cfo == null) {
                    cfo = new XLua.LuaDLL.lua_CSFunction(_m_GetAddressName);
                }
                Utils.RegisterFunc(L_ye, ag_ye, ah_ye, cfo);
            }
            {
                System.IntPtr L_ze = L;
                int ag_ze = -3;
                string ah_ze = "SetAddressIndex";
                
                if(cfp == null) {
                    cfp = new XLua.LuaDLL.lua_CSFunction(_m_SetAddressIndex);
                }
                Utils.RegisterFunc(L_ze, ag_ze, ah_ze, cfp);
            }
            {
                // From here through ServerAddress, index -2 is the getter table. Reading
                // obj.IsNetworkAvailable in Lua runs _g_get_IsNetworkAvailable, which reads obj
                // from slot 1.
                System.IntPtr L_af = L;
                int ag_af = -2;
                string ah_af = "IsNetworkAvailable";
                
                if(cfq == null) {
                    cfq = new XLua.LuaDLL.lua_CSFunction(_g_get_IsNetworkAvailable);
                }
                Utils.RegisterFunc(L_af, ag_af, ah_af, cfq);
            }
            {
                System.IntPtr L_bf = L;
                int ag_bf = -2;
                string ah_bf = "IsHotFixAvailable";
                
                if(cfr == null) {
                    cfr = new XLua.LuaDLL.lua_CSFunction(_g_get_IsHotFixAvailable);
                }
                Utils.RegisterFunc(L_bf, ag_bf, ah_bf, cfr);
            }
            {
                System.IntPtr L_cf = L;
                int ag_cf = -2;
                string ah_cf = "IsMobileSimulate";
                
                if(cfs == null) {
                    cfs = new XLua.LuaDLL.lua_CSFunction(_g_get_IsMobileSimulate);
                }
                Utils.RegisterFunc(L_cf, ag_cf, ah_cf, cfs);
            }
            {
                System.IntPtr L_df = L;
                int ag_df = -2;
                string ah_df = "IsUseLocalAssetbundle";
                
                if(cft == null) {
                    cft = new XLua.LuaDLL.lua_CSFunction(_g_get_IsUseLocalAssetbundle);
                }
                Utils.RegisterFunc(L_df, ag_df, ah_df, cft);
            }
            {
                System.IntPtr L_ef = L;
                int ag_ef = -2;
                string ah_ef = "EnableTutorial";
                
                if(cfu == null) {
                    cfu = new XLua.LuaDLL.lua_CSFunction(_g_get_EnableTutorial);
                }
                Utils.RegisterFunc(L_ef, ag_ef, ah_ef, cfu);
            }
            {
                System.IntPtr L_ff = L;
                int ag_ff = -2;
                string ah_ff = "EnableOpening";
                
                if(cfv == null) {
                    cfv = new XLua.LuaDLL.lua_CSFunction(_g_get_EnableOpening);
                }
                Utils.RegisterFunc(L_ff, ag_ff, ah_ff, cfv);
            }
            {
                System.IntPtr L_gf = L;
                int ag_gf = -2;
                string ah_gf = "IsConfEncrypt";
                
                if(cfw == null) {
                    cfw = new XLua.LuaDLL.lua_CSFunction(_g_get_IsConfEncrypt);
                }
                Utils.RegisterFunc(L_gf, ag_gf, ah_gf, cfw);
            }
            {
                System.IntPtr L_hf = L;
                int ag_hf = -2;
                string ah_hf = "EditorABTestType";
                
                if(cfx == null) {
                    cfx = new XLua.LuaDLL.lua_CSFunction(_g_get_EditorABTestType);
                }
                Utils.RegisterFunc(L_hf, ag_hf, ah_hf, cfx);
            }
            {
                System.IntPtr L_if = L;
                int ag_if = -2;
                string ah_if = "ServerAddress";
                
                if(cfy == null) {
                    cfy = new XLua.LuaDLL.lua_CSFunction(_g_get_ServerAddress);
                }
                Utils.RegisterFunc(L_if, ag_if, ah_if, cfy);
            }
            {
                // Index -1 is the setter table. The same nine names are registered again, so each
                // of those members can be both read and assigned from Lua, and an assignment runs
                // the matching _s_set_ callback.
                System.IntPtr L_jf = L;
                int ag_jf = -1;
                string ah_jf = "IsNetworkAvailable";
                
                if(cfz == null) {
                    cfz = new XLua.LuaDLL.lua_CSFunction(_s_set_IsNetworkAvailable);
                }
                Utils.RegisterFunc(L_jf, ag_jf, ah_jf, cfz);
            }
            {
                System.IntPtr L_kf = L;
                int ag_kf = -1;
                string ah_kf = "IsHotFixAvailable";
                
                if(cga == null) {
                    cga = new XLua.LuaDLL.lua_CSFunction(_s_set_IsHotFixAvailable);
                }
                Utils.RegisterFunc(L_kf, ag_kf, ah_kf, cga);
            }
            {
                System.IntPtr L_lf = L;
                int ag_lf = -1;
                string ah_lf = "IsMobileSimulate";
                
                if(cgb == null) {
                    cgb = new XLua.LuaDLL.lua_CSFunction(_s_set_IsMobileSimulate);
                }
                Utils.RegisterFunc(L_lf, ag_lf, ah_lf, cgb);
            }
            {
                System.IntPtr L_mf = L;
                int ag_mf = -1;
                string ah_mf = "IsUseLocalAssetbundle";
                
                if(cgc == null) {
                    cgc = new XLua.LuaDLL.lua_CSFunction(_s_set_IsUseLocalAssetbundle);
                }
                Utils.RegisterFunc(L_mf, ag_mf, ah_mf, cgc);
            }
            {
                System.IntPtr L_nf = L;
                int ag_nf = -1;
                string ah_nf = "EnableTutorial";
                
                if(cgd == null) {
                    cgd = new XLua.LuaDLL.lua_CSFunction(_s_set_EnableTutorial);
                }
                Utils.RegisterFunc(L_nf, ag_nf, ah_nf, cgd);
            }
            {
                System.IntPtr L_of = L;
                int ag_of = -1;
                string ah_of = "EnableOpening";
                
                if(cge == null) {
                    cge = new XLua.LuaDLL.lua_CSFunction(_s_set_EnableOpening);
                }
                Utils.RegisterFunc(L_of, ag_of, ah_of, cge);
            }
            {
                System.IntPtr L_pf = L;
                int ag_pf = -1;
                string ah_pf = "IsConfEncrypt";
                
                if(cgf == null) {
                    cgf = new XLua.LuaDLL.lua_CSFunction(_s_set_IsConfEncrypt);
                }
                Utils.RegisterFunc(L_pf, ag_pf, ah_pf, cgf);
            }
            {
                System.IntPtr L_qf = L;
                int ag_qf = -1;
                string ah_qf = "EditorABTestType";
                
                if(cgg == null) {
                    cgg = new XLua.LuaDLL.lua_CSFunction(_s_set_EditorABTestType);
                }
                Utils.RegisterFunc(L_qf, ag_qf, ah_qf, cgg);
            }
            {
                System.IntPtr L_rf = L;
                int ag_rf = -1;
                string ah_rf = "ServerAddress";
                
                if(cgh == null) {
                    cgh = new XLua.LuaDLL.lua_CSFunction(_s_set_ServerAddress);
                }
                Utils.RegisterFunc(L_rf, ag_rf, ah_rf, cgh);
            }
            
            // This closes the instance group. It has to come before BeginClassRegister, because
            // the negative indices used below refer to the class tables that BeginClassRegister
            // sets up.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            
            // cgi wraps __CreateInstance and is handed to BeginClassRegister, so that the class
            // can be constructed from Lua.
            if(cgi == null) {
                cgi = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
            // The 4 static getters and 4 static setters counted here match IpAddress, ServerID,
            // ServerName and IpAddressName below.
            Utils.BeginClassRegister(type, L, cgi, 2, 4, 4);
            
            {
                System.IntPtr L_sf = L;
                // Static methods go to index -4, unlike instance methods at -3. GetGameConfig is
                // therefore reached through the type, and its callback reads no receiver.
                int ag_sf = -4;
                string ah_sf = "GetGameConfig";
                
                if(cgj == null) {
                    cgj = new XLua.LuaDLL.lua_CSFunction(_m_GetGameConfig_xlua_st_);
                }
                Utils.RegisterFunc(L_sf, ag_sf, ah_sf, cgj);
            }
            {
                System.IntPtr L_tf = L;
                // Static getters use index -2, as the instance getters did. These four names are
                // static members of GameSetting, read without any object.
                int ag_tf = -2;
                string ah_tf = "IpAddress";
                
                if(cgk == null) {
                    cgk = new XLua.LuaDLL.lua_CSFunction(_g_get_IpAddress);
                }
                Utils.RegisterFunc(L_tf, ag_tf, ah_tf, cgk);
            }
            {
                System.IntPtr L_uf = L;
                int ag_uf = -2;
                string ah_uf = "ServerID";
                
                if(cgl == null) {
                    cgl = new XLua.LuaDLL.lua_CSFunction(_g_get_ServerID);
                }
                Utils.RegisterFunc(L_uf, ag_uf, ah_uf, cgl);
            }
            {
                System.IntPtr L_vf = L;
                int ag_vf = -2;
                string ah_vf = "ServerName";
                
                if(cgm == null) {
                    cgm = new XLua.LuaDLL.lua_CSFunction(_g_get_ServerName);
                }
                Utils.RegisterFunc(L_vf, ag_vf, ah_vf, cgm);
            }
            {
                System.IntPtr L_wf = L;
                int ag_wf = -2;
                string ah_wf = "IpAddressName";
                
                if(cgn == null) {
                    cgn = new XLua.LuaDLL.lua_CSFunction(_g_get_IpAddressName);
                }
                Utils.RegisterFunc(L_wf, ag_wf, ah_wf, cgn);
            }
            {
                System.IntPtr L_xf = L;
                // Static setters use index -1. Their callbacks take the new value from slot 1
                // rather than slot 2, because no receiver comes before it.
                int ag_xf = -1;
                string ah_xf = "IpAddress";
                
                if(cgo == null) {
                    cgo = new XLua.LuaDLL.lua_CSFunction(_s_set_IpAddress);
                }
                Utils.RegisterFunc(L_xf, ag_xf, ah_xf, cgo);
            }
            {
                System.IntPtr L_yf = L;
                int ag_yf = -1;
                string ah_yf = "ServerID";
                
                if(cgp == null) {
                    cgp = new XLua.LuaDLL.lua_CSFunction(_s_set_ServerID);
                }
                Utils.RegisterFunc(L_yf, ag_yf, ah_yf, cgp);
            }
            {
                System.IntPtr L_zf = L;
                int ag_zf = -1;
                string ah_zf = "ServerName";
                
                if(cgq == null) {
                    cgq = new XLua.LuaDLL.lua_CSFunction(_s_set_ServerName);
                }
                Utils.RegisterFunc(L_zf, ag_zf, ah_zf, cgq);
            }
            {
                System.IntPtr L_ag = L;
                int ag_ag = -1;
                string ah_ag = "IpAddressName";
                
                if(cgr == null) {
                    cgr = new XLua.LuaDLL.lua_CSFunction(_s_set_IpAddressName);
                }
                Utils.RegisterFunc(L_ag, ag_ag, ah_ag, cgr);
            }
			
			// This finishes the class group and ends registration for GameSetting.
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        
        /// <summary>
        /// This is the constructor callback. It builds a GameSetting with the parameterless
        /// constructor and pushes it to Lua as one result. Only a stack holding exactly one value
        /// is accepted. With any other count, for example two values, the block is skipped and the
        /// invalid-arguments error at the end is raised instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            	
            	{
            	    // lua_gettop gives the number of values on the stack, and 1 is the only count
            	    // this wrapper maps to a constructor. No other overload is tried.
            	    if(LuaAPI.lua_gettop(L) == 1)
            	    {
                    GameSetting _GameSetting = new GameSetting();
                    
                    // Push hands the new object to the translator, which makes its Lua form.
                    // Returning 1 tells Lua that one value was left on the stack.
                    translator.Push(L, _GameSetting);
                        
                    return 1;
            	    }
            	    
            	}
            } catch(System.Exception gen_e) {
                // An exception from the GameSetting constructor or from Push becomes a Lua error.
                // Its message is "c# exception:" followed by the exception's ToString text, which
                // the string concatenation produces.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This line is reached only when the stack count was not 1, since every other path
            // returns earlier.
            return LuaAPI.luaL_error(L, "invalid arguments to GameSetting constructor!");
        }
        
        
        
        
        
        /// <summary>
        /// Static method GetGameConfig reads nothing from the stack, so any values Lua passes are
        /// ignored. The returned GameConfig is pushed through the translator as one result, which
        /// is why the callback returns 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetGameConfig_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                    GameConfig gen_ret = GameSetting.GetGameConfig();
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                } catch(System.Exception gen_e) {
                    return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
                }
        }
        
        /// <summary>
        /// Instance method: slot 1 holds the receiver, so Lua calls it as obj:GetAddressIndex(),
        /// and the colon places obj in that slot. No further slots are read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAddressIndex(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // The cast to GameSetting throws InvalidCastException if slot 1 holds a C# object
			    // of another type, and the catch below turns that into a Lua error.
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                        int gen_ret = gen_to_be_invoked.GetAddressIndex(  );
                        // The int result is pushed as a Lua integer. Returning 1 tells Lua that
                        // one value is on the stack.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// This has the same shape as _m_GetAddressIndex, but the result is a string pushed with
        /// lua_pushstring, so Lua receives a plain string rather than a translated object.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAddressName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                        string gen_ret = gen_to_be_invoked.GetAddressName(  );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The new index comes from slot 2, right after the receiver. obj:SetAddressIndex(3) leaves
        /// obj in slot 1 and 3 in slot 2, so _index becomes 3. The callback returns 0 because
        /// nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAddressIndex(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
            
            
                {
                    // No type check is made on slot 2 before xlua_tointeger, so how a non-number
                    // converts is left to that call.
                    int _index = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetAddressIndex( _index );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// The instance getters share one pattern: the receiver comes from slot 1 and the member
        /// value is pushed. The return of 1 sits after the try, so it is reached only when no
        /// exception was raised.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsNetworkAvailable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                // Bool properties go through lua_pushboolean, so Lua sees a native true or false
                // rather than a C# object.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsNetworkAvailable);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsHotFixAvailable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsHotFixAvailable);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsMobileSimulate(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsMobileSimulate);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsUseLocalAssetbundle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsUseLocalAssetbundle);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EnableTutorial(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.EnableTutorial);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EnableOpening(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.EnableOpening);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsConfEncrypt(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsConfEncrypt);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// EditorABTestType holds a GameSetting.ABTestType and goes through translator.Push, unlike
        /// the bool properties, so the translator decides its Lua form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EditorABTestType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.EditorABTestType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static getter with no receiver. It pushes the current value of GameSetting.IpAddress
        /// through the translator; _s_set_IpAddress is what assigns it a string[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IpAddress(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                translator.Push(L, GameSetting.IpAddress);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _s_set_ServerID assigns ServerID a two-dimensional string array. This getter pushes
        /// whatever the member currently holds through the translator, as a single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ServerID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                translator.Push(L, GameSetting.ServerID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// This has the same pattern as _g_get_ServerID, for ServerName, which its setter also
        /// fills with a string[,].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ServerName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                translator.Push(L, GameSetting.ServerName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// This has the same pattern as _g_get_IpAddress, for IpAddressName, which its setter fills
        /// with a string[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IpAddressName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                translator.Push(L, GameSetting.IpAddressName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Instance string getter. Unlike the static address members, its value is pushed with
        /// lua_pushstring, so Lua gets a plain string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ServerAddress(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.ServerAddress);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Instance bool setter. Slot 1 is the receiver and slot 2 the assigned value. It returns 0
        /// because an assignment produces no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsNetworkAvailable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness, where only nil and false count as false.
                // So obj.IsNetworkAvailable = 0 stores true.
                gen_to_be_invoked.IsNetworkAvailable = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// This and the next four setters repeat _s_set_IsNetworkAvailable for other bool members,
        /// with the same slots and the same truthiness rule.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsHotFixAvailable(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsHotFixAvailable = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsMobileSimulate(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsMobileSimulate = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsUseLocalAssetbundle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsUseLocalAssetbundle = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_EnableTutorial(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EnableTutorial = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_EnableOpening(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EnableOpening = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsConfEncrypt(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsConfEncrypt = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Instance setter for the ABTestType member. The value comes from slot 2, as in the bool
        /// setters, but is converted by the translator instead of lua_toboolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_EditorABTestType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                GameSetting.ABTestType gen_value;
                // translator.Get fills gen_value from slot 2 through the out parameter. Any
                // exception from that conversion is turned into a Lua error by the catch.
                translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.EditorABTestType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static setter with no receiver, so the new value sits in slot 1. In Lua,
        /// GameSetting.IpAddress = t arrives here with t in that slot.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IpAddress(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The (string[]) cast throws InvalidCastException if GetObject returns an object
                // of another type. A null result passes the cast and is stored.
                GameSetting.IpAddress = (string[])translator.GetObject(L, 1, typeof(string[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// This works like _s_set_IpAddress but for a two-dimensional string array. The rank must
        /// match, because a string[] fails the (string[,]) cast.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ServerID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameSetting.ServerID = (string[,])translator.GetObject(L, 1, typeof(string[,]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// This has the same pattern as _s_set_ServerID, with the value in slot 1 cast to string[,]
        /// before it is stored in ServerName.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ServerName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameSetting.ServerName = (string[,])translator.GetObject(L, 1, typeof(string[,]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// This has the same pattern as _s_set_IpAddress, with the value in slot 1 cast to string[]
        /// before it is stored in IpAddressName.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IpAddressName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameSetting.IpAddressName = (string[])translator.GetObject(L, 1, typeof(string[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Instance string setter. The receiver is in slot 1 and the text is read from slot 2 with
        /// lua_tostring rather than the translator, so it is taken as a Lua string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ServerAddress(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    GameSetting gen_to_be_invoked = (GameSetting)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ServerAddress = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
        
    }
}
