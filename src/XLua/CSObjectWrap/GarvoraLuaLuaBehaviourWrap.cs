/*
 * Exposes Garvora.Lua.LuaBehaviour to xLua scripts. __Register fills the per-object method, getter
 * and setter tables for the type and builds a class table whose call creates a new instance. The
 * static callbacks below are what Lua actually invokes, and each follows the same path: find the
 * ObjectTranslator for the Lua state, read self from stack slot 1 and any argument from slot 2,
 * call the C# member, push the result, and return how many values it left for Lua. A C# exception
 * is caught and raised as a Lua error instead. The static delegate fields are shared by every call
 * of __Register and filled lazily the first time it runs.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;
using XLua;
using System.Collections.Generic;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static-only binding class with no per-instance state; besides the callbacks themselves it
    /// holds only cached delegates, so one set of delegates serves every Lua state the type is
    /// registered into.
    /// </summary>
    public class GarvoraLuaLuaBehaviourWrap 
    {
        /// <summary>
        /// Each delegate field starts null, is created on the first __Register and then reused.
        /// Because the field is static, the delegate stays reachable for the life of the process
        /// while native Lua holds it as a callback.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction initWithDataFunc = null;
        static XLua.LuaDLL.lua_CSFunction getChildrenFunc = null;
        static XLua.LuaDLL.lua_CSFunction getChildrenOfFunc = null;
        static XLua.LuaDLL.lua_CSFunction getGameObjectFunc = null;
        static XLua.LuaDLL.lua_CSFunction getLuaInstanceFunc = null;
        static XLua.LuaDLL.lua_CSFunction onShowFunc = null;
        static XLua.LuaDLL.lua_CSFunction checkAutoInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getIsAutoInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getImageInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getImageExInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getRawImageInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getButtonInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getTextInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getTextMeshInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getTransformInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getRectTransformInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction getTextMeshInputInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setIsAutoInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setImageInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setImageExInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setRawImageInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setButtonInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setTextInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setTextMeshInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setTransformInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setRectTransformInjectionFunc = null;
        static XLua.LuaDLL.lua_CSFunction setTextMeshInputInjectionFunc = null;
        /// <summary>
        /// Constructor callback handed to BeginClassRegister; kept like the others so repeated
        /// registrations pass the same delegate.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction createInstanceFunc = null;
        
        
        /// <summary>
        /// Requires L to be a state the translator pool already knows, since Find(L) supplies the
        /// translator used for the type. BeginObjectRegister and EndObjectRegister must stay paired
        /// around the RegisterFunc calls, because those calls address the tables by negative stack
        /// index relative to what Begin pushed.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Garvora.Lua.LuaBehaviour);
            // The counts 0, 7, 10 and 10 match what is registered below: no metamethods, 7
            // methods, 10 getters and 10 setters. They size the tables, so adding or removing a
            // member means updating the matching count here.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 10, 10, -1);
            
			
			// Every method entry uses index -3, the method table that BeginObjectRegister left on
			// the stack below the getter table at -2 and the setter table at -1. A call such as
			// obj:InitWithData(t) looks the name up in this table.
			System.IntPtr func_3 = L;
			int idx_3 = -3;
			string field_3 = "InitWithData";
            // The delegate is created only when the field is still null, so a second __Register
            // (for another Lua state) registers the very same delegate object rather than
            // allocating a new one.
            if (initWithDataFunc == null)
            {
                initWithDataFunc= new XLua.LuaDLL.lua_CSFunction(_m_InitWithData)            ;
            }
			Utils.RegisterFunc(func_3, idx_3, field_3, initWithDataFunc);
			
			System.IntPtr func_4 = L;
			int idx_4 = -3;
			string field_4 = "GetChildren";
            if (getChildrenFunc == null)
            {
                getChildrenFunc= new XLua.LuaDLL.lua_CSFunction(_m_GetChildren)            ;
            }
			Utils.RegisterFunc(func_4, idx_4, field_4, getChildrenFunc);
			
			System.IntPtr func_5 = L;
			int idx_5 = -3;
			string field_5 = "GetChildrenOf";
            if (getChildrenOfFunc == null)
            {
                getChildrenOfFunc= new XLua.LuaDLL.lua_CSFunction(_m_GetChildrenOf)            ;
            }
			Utils.RegisterFunc(func_5, idx_5, field_5, getChildrenOfFunc);
			
			System.IntPtr func_6 = L;
			int idx_6 = -3;
			string field_6 = "GetGameObject";
            if (getGameObjectFunc == null)
            {
                getGameObjectFunc= new XLua.LuaDLL.lua_CSFunction(_m_GetGameObject)            ;
            }
			Utils.RegisterFunc(func_6, idx_6, field_6, getGameObjectFunc);
			
			System.IntPtr func_7 = L;
			int idx_7 = -3;
			string field_7 = "GetLuaInstance";
            if (getLuaInstanceFunc == null)
            {
                getLuaInstanceFunc= new XLua.LuaDLL.lua_CSFunction(_m_GetLuaInstance)            ;
            }
			Utils.RegisterFunc(func_7, idx_7, field_7, getLuaInstanceFunc);
			
			System.IntPtr func_8 = L;
			int idx_8 = -3;
			string field_8 = "OnShow";
            if (onShowFunc == null)
            {
                onShowFunc= new XLua.LuaDLL.lua_CSFunction(_m_OnShow)            ;
            }
			// OnShow and CheckAutoInjection are registered like the other methods; their wrappers
			// take no arguments beyond self and return nothing to Lua.
			Utils.RegisterFunc(func_8, idx_8, field_8, onShowFunc);
			
			System.IntPtr func_9 = L;
			int idx_9 = -3;
			string field_9 = "CheckAutoInjection";
            if (checkAutoInjectionFunc == null)
            {
                checkAutoInjectionFunc= new XLua.LuaDLL.lua_CSFunction(_m_CheckAutoInjection)            ;
            }
			Utils.RegisterFunc(func_9, idx_9, field_9, checkAutoInjectionFunc);
			
			
			// Getter entries go into the table at -2. Reading obj.IsAutoInjection in Lua finds
			// this function by name and calls it with obj as argument 1.
			System.IntPtr func_11 = L;
			int idx_11 = -2;
			string field_11 = "IsAutoInjection";
            if (getIsAutoInjectionFunc == null)
            {
                getIsAutoInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_IsAutoInjection);
            }
			
			Utils.RegisterFunc(func_11, idx_11, field_11, getIsAutoInjectionFunc);
			
			// Each of the nine array properties gets a getter here and a setter under the same
			// name further down; having both entries is what lets Lua read and assign them.
			System.IntPtr func_20 = L;
			int idx_20 = -2;
			string field_20 = "ImageInjection";
            if (getImageInjectionFunc == null)
            {
                getImageInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_ImageInjection);
            }
			
			Utils.RegisterFunc(func_20, idx_20, field_20, getImageInjectionFunc);
			
			System.IntPtr func_32 = L;
			int idx_32 = -2;
			string field_32 = "ImageExInjection";
            if (getImageExInjectionFunc == null)
            {
                getImageExInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_ImageExInjection);
            }
			
			Utils.RegisterFunc(func_32, idx_32, field_32, getImageExInjectionFunc);
			
			System.IntPtr func_35 = L;
			int idx_35 = -2;
			string field_35 = "RawImageInjection";
            if (getRawImageInjectionFunc == null)
            {
                getRawImageInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_RawImageInjection);
            }
			
			Utils.RegisterFunc(func_35, idx_35, field_35, getRawImageInjectionFunc);
			
			System.IntPtr func_42 = L;
			int idx_42 = -2;
			string field_42 = "ButtonInjection";
            if (getButtonInjectionFunc == null)
            {
                getButtonInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_ButtonInjection);
            }
			
			Utils.RegisterFunc(func_42, idx_42, field_42, getButtonInjectionFunc);
			
			System.IntPtr func_44 = L;
			int idx_44 = -2;
			string field_44 = "TextInjection";
            if (getTextInjectionFunc == null)
            {
                getTextInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TextInjection);
            }
			
			Utils.RegisterFunc(func_44, idx_44, field_44, getTextInjectionFunc);
			
			System.IntPtr func_49 = L;
			int idx_49 = -2;
			string field_49 = "TextMeshInjection";
            if (getTextMeshInjectionFunc == null)
            {
                getTextMeshInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TextMeshInjection);
            }
			
			Utils.RegisterFunc(func_49, idx_49, field_49, getTextMeshInjectionFunc);
			
			System.IntPtr func_56 = L;
			int idx_56 = -2;
			string field_56 = "TransformInjection";
            if (getTransformInjectionFunc == null)
            {
                getTransformInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TransformInjection);
            }
			
			Utils.RegisterFunc(func_56, idx_56, field_56, getTransformInjectionFunc);
			
			System.IntPtr func_59 = L;
			int idx_59 = -2;
			string field_59 = "RectTransformInjection";
            if (getRectTransformInjectionFunc == null)
            {
                getRectTransformInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_RectTransformInjection);
            }
			
			Utils.RegisterFunc(func_59, idx_59, field_59, getRectTransformInjectionFunc);
			
			System.IntPtr func_66 = L;
			int idx_66 = -2;
			string field_66 = "TextMeshInputInjection";
            if (getTextMeshInputInjectionFunc == null)
            {
                getTextMeshInputInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_TextMeshInputInjection);
            }
			
			Utils.RegisterFunc(func_66, idx_66, field_66, getTextMeshInputInjectionFunc);
			
			
			// Setter entries go into the table at -1. An assignment obj.IsAutoInjection = v calls
			// the function with obj in slot 1 and v in slot 2.
			System.IntPtr func_68 = L;
			int idx_68 = -1;
			string field_68 = "IsAutoInjection";
            if (setIsAutoInjectionFunc == null)
            {
                setIsAutoInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_IsAutoInjection);
            }
			
			Utils.RegisterFunc(func_68, idx_68, field_68, setIsAutoInjectionFunc);
			
			System.IntPtr func_69 = L;
			int idx_69 = -1;
			string field_69 = "ImageInjection";
            if (setImageInjectionFunc == null)
            {
                setImageInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_ImageInjection);
            }
			
			Utils.RegisterFunc(func_69, idx_69, field_69, setImageInjectionFunc);
			
			System.IntPtr func_70 = L;
			int idx_70 = -1;
			string field_70 = "ImageExInjection";
            if (setImageExInjectionFunc == null)
            {
                setImageExInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_ImageExInjection);
            }
			
			Utils.RegisterFunc(func_70, idx_70, field_70, setImageExInjectionFunc);
			
			System.IntPtr func_71 = L;
			int idx_71 = -1;
			string field_71 = "RawImageInjection";
            if (setRawImageInjectionFunc == null)
            {
                setRawImageInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_RawImageInjection);
            }
			
			Utils.RegisterFunc(func_71, idx_71, field_71, setRawImageInjectionFunc);
			
			System.IntPtr func_72 = L;
			int idx_72 = -1;
			string field_72 = "ButtonInjection";
            if (setButtonInjectionFunc == null)
            {
                setButtonInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_ButtonInjection);
            }
			
			Utils.RegisterFunc(func_72, idx_72, field_72, setButtonInjectionFunc);
			
			System.IntPtr func_73 = L;
			int idx_73 = -1;
			string field_73 = "TextInjection";
            if (setTextInjectionFunc == null)
            {
                setTextInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TextInjection);
            }
			
			Utils.RegisterFunc(func_73, idx_73, field_73, setTextInjectionFunc);
			
			System.IntPtr func_74 = L;
			int idx_74 = -1;
			string field_74 = "TextMeshInjection";
            if (setTextMeshInjectionFunc == null)
            {
                setTextMeshInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TextMeshInjection);
            }
			
			Utils.RegisterFunc(func_74, idx_74, field_74, setTextMeshInjectionFunc);
			
			System.IntPtr func_75 = L;
			int idx_75 = -1;
			string field_75 = "TransformInjection";
            if (setTransformInjectionFunc == null)
            {
                setTransformInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TransformInjection);
            }
			
			Utils.RegisterFunc(func_75, idx_75, field_75, setTransformInjectionFunc);
			
			System.IntPtr func_76 = L;
			int idx_76 = -1;
			string field_76 = "RectTransformInjection";
            if (setRectTransformInjectionFunc == null)
            {
                setRectTransformInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_RectTransformInjection);
            }
			
			Utils.RegisterFunc(func_76, idx_76, field_76, setRectTransformInjectionFunc);
			
			System.IntPtr func_77 = L;
			int idx_77 = -1;
			string field_77 = "TextMeshInputInjection";
            if (setTextMeshInputInjectionFunc == null)
            {
                setTextMeshInputInjectionFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_TextMeshInputInjection);
            }
			
			Utils.RegisterFunc(func_77, idx_77, field_77, setTextMeshInputInjectionFunc);
			
            
			// Closes the object registration. It must come after every RegisterFunc above, because
			// once it runs the -3, -2 and -1 indices no longer refer to the method, getter and
			// setter tables.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class-level registration needs the constructor callback before
            // BeginClassRegister runs, so the delegate is ensured here rather than among the
            // member delegates.
            if (createInstanceFunc == null)
            {
                createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
			// The counts 1, 0 and 0 are sizes for the class table and its static getter and setter
			// tables. Nothing is registered between Begin and End, so the class table exposes
			// construction and no static members.
			Utils.BeginClassRegister(type, L, createInstanceFunc, 1, 0, 0);
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// The attribute marks a static method that native Lua calls back into; ahead-of-time Unity
		/// builds need it to produce a callable entry point. Every callback in this class carries
		/// it for the same reason.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua's __call passes the called class table as the first argument, so
                // LuaBehaviour() arrives with a stack top of 1, meaning zero script arguments.
                // LuaBehaviour(5) arrives with top 2 and falls through to the invalid-arguments
                // error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Garvora.Lua.LuaBehaviour gen_ret = new Garvora.Lua.LuaBehaviour();
                    // The new object is pushed through the translator, and returning 1 tells Lua
                    // one result is on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } 
            catch(System.Exception gen_e) 
            {
                // Raises the exception text, stack trace included, as a Lua error, so a failure
                // inside the C# constructor surfaces in the calling script rather than crossing
                // into native code as a C# exception.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count is not zero, because the matching branch above
            // returns on its own.
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Lua.LuaBehaviour constructor!");
            
        }
        
		
        /// <summary>
        /// Called from Lua as obj:InitWithData(t); colon syntax puts obj in slot 1 and t in slot 2.
        /// The wrapper forwards the table and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitWithData(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // FastGetCSObj reads the C# object behind slot 1. If it is not a LuaBehaviour, the
                // cast throws; if it is null, the method call throws NullReferenceException. The
                // catch below reports both as Lua errors.
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward LuaTable; a non-null result of another type
                // makes the cast throw, which is likewise caught and raised as a Lua error.
                LuaTable _data = (LuaTable)translator.GetObject(L, 2, typeof(LuaTable));
                
                
                    gen_to_be_invoked.InitWithData( _data );
                    
                    
                    
                    // Zero results because InitWithData returns void; Lua sees the call as
                    // returning nothing.
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:GetChildren() takes only self. The List&lt;Transform&gt; result is pushed through
        /// the translator as a single value, hence the result count of 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetChildren(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
            
			
                
                    System.Collections.Generic.List<UnityEngine.Transform> gen_ret = gen_to_be_invoked.GetChildren(  );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:GetChildrenOf(parent) converts slot 2 to a Transform before the call, so the parent
        /// must be a value the translator can resolve to UnityEngine.Transform or the cast fails
        /// and is raised in Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetChildrenOf(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                UnityEngine.Transform _parent = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                
                
                    System.Collections.Generic.List<UnityEngine.Transform> gen_ret = gen_to_be_invoked.GetChildrenOf( _parent );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:GetGameObject(name) returns one GameObject value to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetGameObject(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                string _str;
                // lua_tostring follows Lua's conversion rules, so a number argument is turned into
                // its string form. For example, obj:GetGameObject(12) passes "12".
                _str = LuaAPI.lua_tostring(L, 2);
                
                
                    UnityEngine.GameObject gen_ret = gen_to_be_invoked.GetGameObject( _str );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:GetLuaInstance() hands a LuaTable from C# back to Lua as one pushed value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLuaInstance(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
            
			
                
                    LuaTable gen_ret = gen_to_be_invoked.GetLuaInstance(  );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:OnShow() forwards the call with no arguments and returns no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnShow(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
            
			
                
                    gen_to_be_invoked.OnShow(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// obj:CheckAutoInjection() forwards the call with no arguments and returns no results; it
        /// is distinct from the IsAutoInjection property registered below.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckAutoInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
            
			
                
                    gen_to_be_invoked.CheckAutoInjection(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// Getter for IsAutoInjection. The value is pushed as a Lua boolean, and the return of 1
        /// sits after the try so it is reached only when the push succeeded; the failure path
        /// leaves through luaL_error instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsAutoInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsAutoInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ImageInjection. The Image[] property value is pushed through the translator;
        /// as with every getter here, slot 1 is the object being read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ImageInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ImageInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ImageExInjection, pushing the ImageEx[] value the same way.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ImageExInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ImageExInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RawImageInjection, pushing the RawImage[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RawImageInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RawImageInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for ButtonInjection, pushing the Button[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ButtonInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ButtonInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TextInjection, pushing the Text[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TextInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TextInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TextMeshInjection, pushing the TextMeshProUGUI[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TextMeshInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TextMeshInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TransformInjection, pushing the Transform[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TransformInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TransformInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for RectTransformInjection, pushing the RectTransform[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RectTransformInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RectTransformInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for TextMeshInputInjection, pushing the TMP_InputField[] value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TextMeshInputInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TextMeshInputInjection);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter for IsAutoInjection. It returns 0 because an assignment yields no values to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsAutoInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                // lua_toboolean uses Lua truthiness: only nil and false give false.
                // obj.IsAutoInjection = 0 or = "" therefore sets the property to true.
                gen_to_be_invoked.IsAutoInjection = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for ImageInjection. Slot 2 is converted to Image[] and stored directly in the
        /// property; if the conversion result cannot be cast, the exception is raised as a Lua
        /// error and the property keeps its old value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ImageInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ImageInjection = (UnityEngine.UI.Image[])translator.GetObject(L, 2, typeof(UnityEngine.UI.Image[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for ImageExInjection, converting slot 2 to ImageEx[] before the assignment.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ImageExInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ImageExInjection = (UnityEngine.UI.ImageEx[])translator.GetObject(L, 2, typeof(UnityEngine.UI.ImageEx[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for RawImageInjection, converting slot 2 to RawImage[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RawImageInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RawImageInjection = (UnityEngine.UI.RawImage[])translator.GetObject(L, 2, typeof(UnityEngine.UI.RawImage[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for ButtonInjection, converting slot 2 to Button[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ButtonInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ButtonInjection = (UnityEngine.UI.Button[])translator.GetObject(L, 2, typeof(UnityEngine.UI.Button[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for TextInjection, converting slot 2 to Text[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TextInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TextInjection = (UnityEngine.UI.Text[])translator.GetObject(L, 2, typeof(UnityEngine.UI.Text[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for TextMeshInjection. The target type is TMPro.TextMeshProUGUI[], so the value
        /// must resolve to that array type, not to UnityEngine.UI.Text[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TextMeshInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TextMeshInjection = (TMPro.TextMeshProUGUI[])translator.GetObject(L, 2, typeof(TMPro.TextMeshProUGUI[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for TransformInjection, converting slot 2 to Transform[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TransformInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TransformInjection = (UnityEngine.Transform[])translator.GetObject(L, 2, typeof(UnityEngine.Transform[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for RectTransformInjection, converting slot 2 to RectTransform[]. A Transform[]
        /// does not satisfy the cast, so the value must resolve to a RectTransform[].
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RectTransformInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RectTransformInjection = (UnityEngine.RectTransform[])translator.GetObject(L, 2, typeof(UnityEngine.RectTransform[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for TextMeshInputInjection, converting slot 2 to TMPro.TMP_InputField[]. Like
        /// every setter here, it raises a Lua error on failure and otherwise returns 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TextMeshInputInjection(System.IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Garvora.Lua.LuaBehaviour gen_to_be_invoked = (Garvora.Lua.LuaBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TextMeshInputInjection = (TMPro.TMP_InputField[])translator.GetObject(L, 2, typeof(TMPro.TMP_InputField[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
