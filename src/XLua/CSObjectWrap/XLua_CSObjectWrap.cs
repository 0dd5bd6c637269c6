/*
 * Lets Lua scripts create and drive two C# UI types through xLua. Each wrapper's __Register runs
 * against one Lua state: it publishes instance methods on the object's metatable and a
 * constructor, plus a static Instance getter for the manager, on the class table. Each registered
 * entry is a static callback that reads its arguments from the Lua stack, calls the real C# member
 * and reports how many values it pushed back. A C# exception inside a callback is caught and
 * re-raised as a Lua error carrying the exception text, so it never unwinds through native Lua
 * frames.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using UnityEngine;
    using XLua.LuaDLL;
    
    
    /// <summary>
    /// Bridges Garvora.Lua.LuaBehaviourPanel: four parameterless lifecycle methods plus a
    /// no-argument constructor.
    /// </summary>
    public class GarvoraLuaLuaBehaviourPanelWrap
    {
        /// <summary>
        /// The delegate is created once and kept in a static field, so later registrations, even on
        /// another Lua state, reuse it, and a managed reference stays alive while native Lua holds
        /// the function pointer.
        /// </summary>
        private static LuaDLL.lua_CSFunction onEnterStartFunc;
        
        private static LuaDLL.lua_CSFunction onEnterCompleteFunc;
        
        private static LuaDLL.lua_CSFunction onExitStartFunc;
        
        private static LuaDLL.lua_CSFunction onExitCompleteFunc;
        
        private static LuaDLL.lua_CSFunction createInstanceFunc;
        
        public GarvoraLuaLuaBehaviourPanelWrap()
        {
        }
        
        /// <summary>
        /// Object registration must be finished before class registration starts: each Begin call
        /// pushes its own set of tables, and the negative indexes used by RegisterFunc are relative
        /// to whatever the latest Begin pushed. The 4 passed to BeginObjectRegister matches the
        /// four methods registered after it.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Garvora.Lua.LuaBehaviourPanel);
            Utils.BeginObjectRegister(type, L, objectTranslator, 0, 4, 0, 0, -1);
            // Index -3 addresses the instance-method table pushed by BeginObjectRegister, so Lua
            // calls this as panel:OnEnterStart().
            Utils.RegisterFunc(L, (-3), "OnEnterStart", GarvoraLuaLuaBehaviourPanelWrap.onEnterStartFunc ?? (GarvoraLuaLuaBehaviourPanelWrap.onEnterStartFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourPanelWrap._m_OnEnterStart)));
            Utils.RegisterFunc(L, (-3), "OnEnterComplete", GarvoraLuaLuaBehaviourPanelWrap.onEnterCompleteFunc ?? (GarvoraLuaLuaBehaviourPanelWrap.onEnterCompleteFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourPanelWrap._m_OnEnterComplete)));
            Utils.RegisterFunc(L, (-3), "OnExitStart", GarvoraLuaLuaBehaviourPanelWrap.onExitStartFunc ?? (GarvoraLuaLuaBehaviourPanelWrap.onExitStartFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourPanelWrap._m_OnExitStart)));
            Utils.RegisterFunc(L, (-3), "OnExitComplete", GarvoraLuaLuaBehaviourPanelWrap.onExitCompleteFunc ?? (GarvoraLuaLuaBehaviourPanelWrap.onExitCompleteFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourPanelWrap._m_OnExitComplete)));
            Utils.EndObjectRegister(type, L, objectTranslator, null, null, null, null, null);
            // The constructor delegate becomes the class table's call handler; the 1, 0, 0 counts
            // say one class field, no static getters and no static setters.
            Utils.BeginClassRegister(type, L, GarvoraLuaLuaBehaviourPanelWrap.createInstanceFunc ?? (GarvoraLuaLuaBehaviourPanelWrap.createInstanceFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourPanelWrap.__CreateInstance)), 1, 0, 0);
            Utils.EndClassRegister(type, L, objectTranslator);
        }

        /// <summary>
        /// Runs when Lua calls the class table as a function, for example LuaBehaviourPanel().
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The class table itself fills stack slot 1, so a top of exactly 1 means Lua
                // passed no arguments; a call such as LuaBehaviourPanel(5) has a top of 2 and
                // reaches the invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    Garvora.Lua.LuaBehaviourPanel _gen_ret = new Garvora.Lua.LuaBehaviourPanel();
                    translator.Push(L, _gen_ret);
                    // Returning 1 tells Lua that one value, the new wrapped object, was left on
                    // the stack.
                    return 1;
                }
            }
            catch (System.Exception _gen_e)
            {
                // luaL_error raises a Lua error; its return value is only returned to satisfy the
                // C function signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Garvora.Lua.LuaBehaviourPanel constructor!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnEnterStart(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver from a colon call. If that slot holds some other C# type
                // the cast throws, and if it yields null the call below throws; either way the
                // catch turns it into a Lua error.
                Garvora.Lua.LuaBehaviourPanel _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourPanel)translator.FastGetCSObj(L, 1);
                _gen_to_be_invoked.OnEnterStart(  );
                // Zero results: the C# method returns void, so nothing is pushed.
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnEnterComplete(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourPanel _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourPanel)translator.FastGetCSObj(L, 1);
                _gen_to_be_invoked.OnEnterComplete(  );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnExitStart(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourPanel _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourPanel)translator.FastGetCSObj(L, 1);
                _gen_to_be_invoked.OnExitStart(  );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnExitComplete(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourPanel _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourPanel)translator.FastGetCSObj(L, 1);
                _gen_to_be_invoked.OnExitComplete(  );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
    }
    /// <summary>
    /// Bridges Garvora.Lua.LuaBehaviourUIManager: four instance methods, a no-argument constructor
    /// and a read-only static Instance property.
    /// </summary>
    public class GarvoraLuaLuaBehaviourUIManagerWrap
    {
        private static LuaDLL.lua_CSFunction destroyPreSceneNodeFunc;
        
        private static LuaDLL.lua_CSFunction loadAndAddUIObjectWithPathFunc;
        
        private static LuaDLL.lua_CSFunction loadAndAddUIObjectWithGameObjectFunc;
        
        private static LuaDLL.lua_CSFunction loadAndAddUIObjectFunc;
        
        private static LuaDLL.lua_CSFunction createInstanceFunc;
        
        private static LuaDLL.lua_CSFunction getInstanceFunc;
        
        public GarvoraLuaLuaBehaviourUIManagerWrap()
        {
        }
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Garvora.Lua.LuaBehaviourUIManager);
            Utils.BeginObjectRegister(type, L, objectTranslator, 0, 4, 0, 0, -1);
            Utils.RegisterFunc(L, (-3), "DestroyPreSceneNode", GarvoraLuaLuaBehaviourUIManagerWrap.destroyPreSceneNodeFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.destroyPreSceneNodeFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap._m_DestroyPreSceneNode)));
            Utils.RegisterFunc(L, (-3), "LoadAndAddUIObjectWithPath", GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectWithPathFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectWithPathFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap._m_LoadAndAddUIObjectWithPath)));
            Utils.RegisterFunc(L, (-3), "LoadAndAddUIObjectWithGameObject", GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectWithGameObjectFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectWithGameObjectFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap._m_LoadAndAddUIObjectWithGameObject)));
            Utils.RegisterFunc(L, (-3), "LoadAndAddUIObject", GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.loadAndAddUIObjectFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap._m_LoadAndAddUIObject)));
            Utils.EndObjectRegister(type, L, objectTranslator, null, null, null, null, null);
            // The 1, 1, 0 counts reserve room for one class field, one static getter and no
            // setters; the single getter is Instance, registered next.
            Utils.BeginClassRegister(type, L, GarvoraLuaLuaBehaviourUIManagerWrap.createInstanceFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.createInstanceFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap.__CreateInstance)), 1, 1, 0);
            // Index -2 addresses the class getter table, so Lua reads this as a property,
            // LuaBehaviourUIManager.Instance, not as a function call.
            Utils.RegisterFunc(L, (-2), "Instance", GarvoraLuaLuaBehaviourUIManagerWrap.getInstanceFunc ?? (GarvoraLuaLuaBehaviourUIManagerWrap.getInstanceFunc = new LuaDLL.lua_CSFunction(GarvoraLuaLuaBehaviourUIManagerWrap._g_get_Instance)));
            Utils.EndClassRegister(type, L, objectTranslator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Same rule as the panel constructor: only a bare call with no arguments builds an
                // object.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    Garvora.Lua.LuaBehaviourUIManager _gen_ret = new Garvora.Lua.LuaBehaviourUIManager();
                    translator.Push(L, _gen_ret);
                    return 1;
                }
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Garvora.Lua.LuaBehaviourUIManager constructor!");
        }
        
        /// <summary>
        /// No arguments beyond the receiver in slot 1; anything else Lua passes is ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_DestroyPreSceneNode(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourUIManager _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourUIManager)translator.FastGetCSObj(L, 1);
                _gen_to_be_invoked.DestroyPreSceneNode(  );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        /// <summary>
        /// Expects mgr:LoadAndAddUIObjectWithPath(path, parent, behaviourTable, id). For
        /// mgr:LoadAndAddUIObjectWithPath("UI/Main", root, tbl, 7), slot 1 is mgr, slot 2
        /// "UI/Main", slot 3 root, slot 4 tbl and slot 5 is 7. The argument count is not checked
        /// here, unlike in the constructor.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_LoadAndAddUIObjectWithPath(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourUIManager _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourUIManager)translator.FastGetCSObj(L, 1);
                string _prefabPath = LuaDLL.Lua.lua_tostring(L, 2);
                // GetObject converts the Lua value in slot 3 to the requested type; a value it
                // converts to a different object type makes the cast throw, and that becomes a Lua
                // error.
                UnityEngine.Transform _parent = (UnityEngine.Transform)translator.GetObject(L, 3, typeof(UnityEngine.Transform));
                // The Lua table is passed to C# as a LuaTable reference; the table itself is not
                // copied into C#.
                XLua.LuaTable _panelBehaviour = (XLua.LuaTable)translator.GetObject(L, 4, typeof(XLua.LuaTable));
                // Slot 5 is read as a Lua integer and handed to C# as an int.
                int _respond_id = LuaDLL.Lua.xlua_tointeger(L, 5);
                _gen_to_be_invoked.LoadAndAddUIObjectWithPath( _prefabPath, _parent, _panelBehaviour, _respond_id );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as the path version, except that slot 2 carries an existing GameObject from
        /// Lua instead of a prefab path string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_LoadAndAddUIObjectWithGameObject(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourUIManager _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourUIManager)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject _objPack = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                UnityEngine.Transform _parent = (UnityEngine.Transform)translator.GetObject(L, 3, typeof(UnityEngine.Transform));
                XLua.LuaTable _panelBehaviour = (XLua.LuaTable)translator.GetObject(L, 4, typeof(XLua.LuaTable));
                int _respond_id = LuaDLL.Lua.xlua_tointeger(L, 5);
                _gen_to_be_invoked.LoadAndAddUIObjectWithGameObject( _objPack, _parent, _panelBehaviour, _respond_id );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        /// <summary>
        /// Takes only the path in slot 2; there is no parent, behaviour table or id in this form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_LoadAndAddUIObject(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Lua.LuaBehaviourUIManager _gen_to_be_invoked = (Garvora.Lua.LuaBehaviourUIManager)translator.FastGetCSObj(L, 1);
                string _prefabPath = LuaDLL.Lua.lua_tostring(L, 2);
                _gen_to_be_invoked.LoadAndAddUIObject( _prefabPath );
                return 0;
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
        }
        
        /// <summary>
        /// Static getter: there is no receiver slot, and the current Instance value is read again
        /// on every access, so Lua always sees what the property returns at that moment.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_Instance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Push wraps the returned object for Lua.
                translator.Push(L, Garvora.Lua.LuaBehaviourUIManager.Instance);
            }
            catch (System.Exception _gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + _gen_e);
            }
            // Reached only when no exception was thrown, and reports the single pushed value.
            return 1;
        }
    }
}
