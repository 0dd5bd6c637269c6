/*
 * Lets C# code call a Lua function through typed delegates. Each instance wraps one Lua function,
 * and GetDelegateByType matches the requested type exactly, picks one of the typed invoke methods
 * and binds it to this instance as a delegate of that type. Every invoke method follows the same
 * stack protocol on the environment's Lua state: push the error handler, push the function from
 * its registry reference, push the arguments in order, run lua_pcall, turn any error into an
 * exception, read the single result if there is one, then reset the stack to its height before the
 * call. Several delegate types share one invoke method when their parameter and return types
 * match.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    /// <summary>
    /// The per-instance values that each invoke method reads (luaEnv, luaReference, errorFuncRef)
    /// come from DelegateBridgeBase; this class adds only the typed invoke methods and the
    /// type-to-method mapping.
    /// </summary>
    public class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Static array shared by all instances. It starts as an empty array rather than null, so
        /// reading its Length is valid before anything is stored in it.
        /// </summary>
        internal static DelegateBridge[] DelegateBridgeList = new DelegateBridge[0];

        /// <summary>
        /// Starts false and becomes true once the static constructor below has run.
        /// </summary>
        public static bool Gen_Flag = false;

        /// <summary>
        /// The runtime runs this once, before the first instance is constructed or any static
        /// member is accessed, so any read of Gen_Flag sees true.
        /// </summary>
        static DelegateBridge()
        {
            Gen_Flag = true;
        }

        /// <summary>
        /// Passes both arguments to the base constructor unchanged. The invoke methods later push
        /// the Lua function through luaReference and work on luaEnv's state.
        /// </summary>
        public DelegateBridge(int reference, LuaEnv luaenv)
            : base(reference, luaenv)
        {
        }
        
        
        /// <summary>
        /// Bound for RestartGame, Action and UnityAction. It calls the Lua function with no
        /// arguments and discards any values it returns.
        /// </summary>
        public void __Gen_Delegate_Imp0()
        {
            
            // rawL is the native Lua state. Every stack call below works on this one state, which
            // all bridges of the same environment share.
            IntPtr L = luaEnv.rawL;
            // Pushes the error handler found through errorFuncRef and returns its stack index. For
            // example, if the stack holds 5 values, the handler lands at 6 and errFunc is 6, so
            // errFunc - 1 is the height before this call.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            // Pushes the Lua function just above the handler, at errFunc + 1. lua_pcall expects
            // the function below its arguments.
            LuaAPI.lua_getref(L, luaReference);
            
            
            
            // Runs in protected mode with 0 arguments and 0 results. Passing errFunc makes Lua run
            // the handler on an error before the stack unwinds, and any non-zero return code means
            // the call failed.
            var __gen_error = LuaAPI.lua_pcall(L, 0, 0, errFunc);
            
            
            
            // A failed call is turned into a C# exception. errFunc - 1 passes the stack height
            // from before this call.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            // Drops the handler and everything above it, which restores the stack to its height
            // before the call. Without this step, every call would leave values behind and the
            // stack would keep growing.
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for LuaClassFactory. It passes a string, a LuaBehaviour and a table, then converts
        /// the single Lua result to a LuaTable.
        /// </summary>
        public LuaTable __Gen_Delegate_Imp1(string p0, Garvora.Lua.LuaBehaviour p1, LuaTable p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            // The translator converts C# objects to Lua values and back. The string argument skips
            // it and goes through lua_pushstring directly.
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            // Arguments are pushed left to right after the function, so the Lua function receives
            // p0, p1 and p2 as its first three parameters.
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            translator.Push(L, p2);
            
            
            // With nresults 1, Lua adjusts the return list to exactly one value: a missing result
            // becomes nil and extra results are dropped. The result replaces the function at
            // errFunc + 1.
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // This read must happen before lua_settop below, because resetting the stack pops the
            // result. For example, with errFunc 6 the result sits at index 7.
            LuaTable __gen_ret = (LuaTable)translator.GetObject(L, errFunc + 1, typeof(LuaTable));
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for InitLuaProperties. It pushes a table, a string, a LuaBehaviour and a table,
        /// four arguments in all, and discards any values the Lua function returns.
        /// </summary>
        public void __Gen_Delegate_Imp2(LuaTable p0, string p1, Garvora.Lua.LuaBehaviour p2, LuaTable p3)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            translator.Push(L, p2);
            translator.Push(L, p3);
            
            
            // nargs 4 must equal the number of values pushed after the function. A mismatch would
            // shift which stack slot lua_pcall treats as the function.
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for DispatchLuaEvent. It takes a string and a table and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp3(string p0, LuaTable p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for UIManagerShowPanel. It takes the same two arguments as Imp3 but asks Lua for
        /// one result and converts it to a Transform.
        /// </summary>
        public UnityEngine.Transform __Gen_Delegate_Imp4(string p0, LuaTable p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // GetObject is given Transform as the target type, and the value is then cast. It
            // reads from errFunc + 1, where lua_pcall left the single result.
            UnityEngine.Transform __gen_ret = (UnityEngine.Transform)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Transform));
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for UIManagerShowPanelAsync. The third argument is a C# delegate that takes a
        /// Transform.
        /// </summary>
        public void __Gen_Delegate_Imp5(string p0, LuaTable p1, System.Action<UnityEngine.Transform> p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            // The Action<Transform> goes through the translator, so the Lua function receives it
            // as a single value in its third parameter.
            translator.Push(L, p2);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for UIManagerIsPanelExist. It returns the Lua result as a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp6(string p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            
            
            // One argument and one result. If the Lua function returns nothing, the result slot
            // holds nil.
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_toboolean follows Lua truthiness: false and nil give false, and any other value,
            // including 0 or an empty string, gives true. A function that returns nothing
            // therefore yields false.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for both UIManagerClosePanel and Action&lt;string&gt;, whose signatures match: one
        /// string in, nothing out.
        /// </summary>
        public void __Gen_Delegate_Imp7(string p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for DelSetLoadingCallBack. It takes two strings and an Action and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp8(string p0, string p1, System.Action p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            // The two strings use lua_pushstring, while the Action is pushed through the
            // translator as the third argument.
            translator.Push(L, p2);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Shared by Func&lt;double, double, double&gt; and LuaMax. It takes two numbers and
        /// returns one number.
        /// </summary>
        public double __Gen_Delegate_Imp9(double p0, double p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            
            
            // Two arguments and one result. The numbers are pushed in order, so p0 is the Lua
            // function's first parameter.
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_tonumber returns 0 when the value is neither a number nor a string convertible
            // to one, so a nil result reads as 0.0 rather than raising an error. For example, a
            // Lua function that returns "2.5" yields 2.5.
            double __gen_ret = LuaAPI.lua_tonumber(L, errFunc + 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for Action&lt;int&gt;.
        /// </summary>
        public void __Gen_Delegate_Imp10(int p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            // The int goes through xlua_pushinteger, while the double methods (Imp9, Imp11) use
            // lua_pushnumber.
            LuaAPI.xlua_pushinteger(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;double&gt;. The value reaches Lua as a number through
        /// lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp11(double p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;object&gt;.
        /// </summary>
        public void __Gen_Delegate_Imp12(object p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            // PushAny chooses the conversion from the runtime type of p0, because the static type
            // object gives no hint about how to push it.
            translator.PushAny(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;bool&gt;. lua_pushboolean pushes p0 as a Lua boolean.
        /// </summary>
        public void __Gen_Delegate_Imp13(bool p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushboolean(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;GameObject&gt;. The object goes to the translator, which decides how
        /// it is represented in Lua.
        /// </summary>
        public void __Gen_Delegate_Imp14(UnityEngine.GameObject p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;Transform&gt;. It follows the same flow as Imp14, with a Transform
        /// argument.
        /// </summary>
        public void __Gen_Delegate_Imp15(UnityEngine.Transform p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Shared by Action&lt;LuaTable&gt; and TutorialAction.StartAction. Each passes one table
        /// and receives nothing back.
        /// </summary>
        public void __Gen_Delegate_Imp16(LuaTable p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Shared by Action&lt;LuaTable, LuaTable&gt; and PanelConstruct_SetPanelRenderTexture,
        /// which both take two tables and return nothing.
        /// </summary>
        public void __Gen_Delegate_Imp17(LuaTable p0, LuaTable p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Action&lt;bool, string&gt;. The bool is pushed first, then the string.
        /// </summary>
        public void __Gen_Delegate_Imp18(bool p0, string p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushboolean(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for UnityAction&lt;string, int&gt;. The string is pushed first, then the int as an
        /// integer.
        /// </summary>
        public void __Gen_Delegate_Imp19(string p0, int p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for DOGetter&lt;Vector3&gt;. It calls the Lua function with no arguments and reads
        /// one Vector3 from its result.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp20()
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Vector3 is a struct, so it is read through the out overload of Get instead of
            // GetObject plus a cast. The value is copied into __gen_ret before lua_settop pops it
            // from the stack.
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for DOSetter&lt;Vector3&gt;. It takes one Vector3 and returns nothing, and it
        /// pairs with Imp20 to give getter and setter delegates of the same type.
        /// </summary>
        public void __Gen_Delegate_Imp21(UnityEngine.Vector3 p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            // PushUnityEngineVector3 is the Vector3-specific push. It replaces the general Push
            // for this struct here and in Imp30, Imp31 and Imp35.
            translator.PushUnityEngineVector3(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for Spine's TrackEntryDelegate. The track entry is passed as the only argument.
        /// </summary>
        public void __Gen_Delegate_Imp22(Spine.TrackEntry p0)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for TrackEntryEventDelegate. The entry comes first and the event second, matching
        /// the delegate's parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp23(Spine.TrackEntry p0, Spine.Event p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for TutorialAction.LuaActionFactory. It takes a string, two ints and a string
        /// array, and returns one table.
        /// </summary>
        public LuaTable __Gen_Delegate_Imp24(string p0, int p1, int p2, string[] p3)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            // The string array is pushed through the translator as a single argument, so Lua sees
            // it as one value in the fourth slot rather than as separate strings.
            translator.Push(L, p3);
            
            
            // Four arguments and one result. The result is converted to a LuaTable in the same way
            // as in Imp1 and Imp26.
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaTable __gen_ret = (LuaTable)translator.GetObject(L, errFunc + 1, typeof(LuaTable));
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Shared by LuaOnGameEvent and LuaCheckCondition. It takes a table and a GameTutorialEvent
        /// and returns a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp25(LuaTable p0, GameTutorialEvent p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Any Lua value other than false or nil counts as true here, so a function that
            // returns a number or a table produces true.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for LuaConditionFactory. It takes a string and a string array and returns one
        /// table.
        /// </summary>
        public LuaTable __Gen_Delegate_Imp26(string p0, string[] p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaTable __gen_ret = (LuaTable)translator.GetObject(L, errFunc + 1, typeof(LuaTable));
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Bound for PanelConstruct_ShowTalk. It takes five arguments: a table, a string array, a
        /// Transform, an Action and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp27(LuaTable p0, string[] p1, UnityEngine.Transform p2, System.Action p3, bool p4)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            translator.Push(L, p2);
            translator.Push(L, p3);
            // The bool goes last, into the fifth slot, and nargs 5 in the call below counts it.
            LuaAPI.lua_pushboolean(L, p4);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_ShowPersonTalk. It matches Imp27 except that the third argument
        /// is a Person pushed through the translator.
        /// </summary>
        public void __Gen_Delegate_Imp28(LuaTable p0, string[] p1, Garvora.Construct.Person p2, System.Action p3, bool p4)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            translator.Push(L, p2);
            translator.Push(L, p3);
            LuaAPI.lua_pushboolean(L, p4);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_HideTalk. It takes a table and a Transform and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp29(LuaTable p0, UnityEngine.Transform p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_ShowWarning. It takes a table, a string and a Vector3.
        /// </summary>
        public void __Gen_Delegate_Imp30(LuaTable p0, string p1, UnityEngine.Vector3 p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            translator.PushUnityEngineVector3(L, p2);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_SetArrowVisible. It takes a table, a bool and a Vector3.
        /// </summary>
        public void __Gen_Delegate_Imp31(LuaTable p0, bool p1, UnityEngine.Vector3 p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushboolean(L, p1);
            translator.PushUnityEngineVector3(L, p2);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Shared by PanelConstruct_SetScreenplayBlock and PanelConstruct_SetRtImageVisible, which
        /// both take a table and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp32(LuaTable p0, bool p1)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushboolean(L, p1);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_ShowNewQuestNotification. It takes a table, a string, an int
        /// and a bool, and each value uses the push call for its own type.
        /// </summary>
        public void __Gen_Delegate_Imp33(LuaTable p0, string p1, int p2, bool p3)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_SetRenderTexture. It takes a table and two RenderTextures,
        /// pushed in parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp34(LuaTable p0, UnityEngine.RenderTexture p1, UnityEngine.RenderTexture p2)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.Push(L, p1);
            translator.Push(L, p2);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Bound for PanelConstruct_SetLaterEffectVisible, which has the widest mix of arguments
        /// here: a table, a bool, a Vector3, a string and an Action.
        /// </summary>
        public void __Gen_Delegate_Imp35(LuaTable p0, bool p1, UnityEngine.Vector3 p2, string p3, System.Action p4)
        {
            
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.lua_pushboolean(L, p1);
            translator.PushUnityEngineVector3(L, p2);
            LuaAPI.lua_pushstring(L, p3);
            translator.Push(L, p4);
            
            
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
            
            
            
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
                
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
            
        }
        
        
        /// <summary>
        /// Returns a new delegate of the requested type bound to this instance, or null if the type
        /// is not listed. The checks compare types exactly, and each type appears only once, so the
        /// order of the checks does not change the result.
        /// </summary>
        public override Delegate GetDelegateByType(Type type)
        {
            // Each call creates a new delegate object. Two requests for the same type return two
            // distinct delegates that call the same Lua function.
            if(type == typeof(RestartGame))
            {
                return new RestartGame(__Gen_Delegate_Imp0);
            }
            
            // Action, RestartGame and UnityAction all bind Imp0, since each takes no arguments and
            // returns nothing.
            if(type == typeof(System.Action))
            {
                return new System.Action(__Gen_Delegate_Imp0);
            }
            
            if(type == typeof(UnityEngine.Events.UnityAction))
            {
                return new UnityEngine.Events.UnityAction(__Gen_Delegate_Imp0);
            }
            
            if(type == typeof(Garvora.Lua.LuaBehaviour.LuaClassFactory))
            {
                return new Garvora.Lua.LuaBehaviour.LuaClassFactory(__Gen_Delegate_Imp1);
            }
            
            if(type == typeof(Garvora.Lua.LuaBehaviourUIManager.InitLuaProperties))
            {
                return new Garvora.Lua.LuaBehaviourUIManager.InitLuaProperties(__Gen_Delegate_Imp2);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.DispatchLuaEvent))
            {
                return new Garvora.Lua.LuaManager.DispatchLuaEvent(__Gen_Delegate_Imp3);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.UIManagerShowPanel))
            {
                return new Garvora.Lua.LuaManager.UIManagerShowPanel(__Gen_Delegate_Imp4);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.UIManagerShowPanelAsync))
            {
                return new Garvora.Lua.LuaManager.UIManagerShowPanelAsync(__Gen_Delegate_Imp5);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.UIManagerIsPanelExist))
            {
                return new Garvora.Lua.LuaManager.UIManagerIsPanelExist(__Gen_Delegate_Imp6);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.UIManagerClosePanel))
            {
                return new Garvora.Lua.LuaManager.UIManagerClosePanel(__Gen_Delegate_Imp7);
            }
            
            // Action<string> reuses Imp7, the same method bound to UIManagerClosePanel just above.
            if(type == typeof(System.Action<string>))
            {
                return new System.Action<string>(__Gen_Delegate_Imp7);
            }
            
            if(type == typeof(Garvora.Lua.LuaManager.DelSetLoadingCallBack))
            {
                return new Garvora.Lua.LuaManager.DelSetLoadingCallBack(__Gen_Delegate_Imp8);
            }
            
            if(type == typeof(System.Func<double, double, double>))
            {
                return new System.Func<double, double, double>(__Gen_Delegate_Imp9);
            }
            
            // LuaMax binds the same two-double method as Func<double, double, double>.
            if(type == typeof(LuaMax))
            {
                return new LuaMax(__Gen_Delegate_Imp9);
            }
            
            if(type == typeof(System.Action<int>))
            {
                return new System.Action<int>(__Gen_Delegate_Imp10);
            }
            
            if(type == typeof(System.Action<double>))
            {
                return new System.Action<double>(__Gen_Delegate_Imp11);
            }
            
            if(type == typeof(System.Action<object>))
            {
                return new System.Action<object>(__Gen_Delegate_Imp12);
            }
            
            if(type == typeof(System.Action<bool>))
            {
                return new System.Action<bool>(__Gen_Delegate_Imp13);
            }
            
            if(type == typeof(System.Action<UnityEngine.GameObject>))
            {
                return new System.Action<UnityEngine.GameObject>(__Gen_Delegate_Imp14);
            }
            
            if(type == typeof(System.Action<UnityEngine.Transform>))
            {
                return new System.Action<UnityEngine.Transform>(__Gen_Delegate_Imp15);
            }
            
            if(type == typeof(System.Action<LuaTable>))
            {
                return new System.Action<LuaTable>(__Gen_Delegate_Imp16);
            }
            
            // StartAction shares Imp16 with Action<LuaTable>.
            if(type == typeof(TutorialAction.StartAction))
            {
                return new TutorialAction.StartAction(__Gen_Delegate_Imp16);
            }
            
            if(type == typeof(System.Action<LuaTable, LuaTable>))
            {
                return new System.Action<LuaTable, LuaTable>(__Gen_Delegate_Imp17);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_SetPanelRenderTexture))
            {
                return new Garvora.Construct.PanelConstruct_SetPanelRenderTexture(__Gen_Delegate_Imp17);
            }
            
            if(type == typeof(System.Action<bool, string>))
            {
                return new System.Action<bool, string>(__Gen_Delegate_Imp18);
            }
            
            if(type == typeof(UnityEngine.Events.UnityAction<string, int>))
            {
                return new UnityEngine.Events.UnityAction<string, int>(__Gen_Delegate_Imp19);
            }
            
            // The DOTween getter and setter for Vector3 map to Imp20 and Imp21 respectively.
            if(type == typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>))
            {
                return new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(__Gen_Delegate_Imp20);
            }
            
            if(type == typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>))
            {
                return new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(__Gen_Delegate_Imp21);
            }
            
            if(type == typeof(Spine.AnimationState.TrackEntryDelegate))
            {
                return new Spine.AnimationState.TrackEntryDelegate(__Gen_Delegate_Imp22);
            }
            
            if(type == typeof(Spine.AnimationState.TrackEntryEventDelegate))
            {
                return new Spine.AnimationState.TrackEntryEventDelegate(__Gen_Delegate_Imp23);
            }
            
            if(type == typeof(TutorialAction.LuaActionFactory))
            {
                return new TutorialAction.LuaActionFactory(__Gen_Delegate_Imp24);
            }
            
            if(type == typeof(TutorialAction.LuaOnGameEvent))
            {
                return new TutorialAction.LuaOnGameEvent(__Gen_Delegate_Imp25);
            }
            
            // LuaCheckCondition reuses Imp25, the method bound to LuaOnGameEvent.
            if(type == typeof(TutorialCondition.LuaCheckCondition))
            {
                return new TutorialCondition.LuaCheckCondition(__Gen_Delegate_Imp25);
            }
            
            if(type == typeof(TutorialCondition.LuaConditionFactory))
            {
                return new TutorialCondition.LuaConditionFactory(__Gen_Delegate_Imp26);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_ShowTalk))
            {
                return new Garvora.Construct.PanelConstruct_ShowTalk(__Gen_Delegate_Imp27);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_ShowPersonTalk))
            {
                return new Garvora.Construct.PanelConstruct_ShowPersonTalk(__Gen_Delegate_Imp28);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_HideTalk))
            {
                return new Garvora.Construct.PanelConstruct_HideTalk(__Gen_Delegate_Imp29);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_ShowWarning))
            {
                return new Garvora.Construct.PanelConstruct_ShowWarning(__Gen_Delegate_Imp30);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_SetArrowVisible))
            {
                return new Garvora.Construct.PanelConstruct_SetArrowVisible(__Gen_Delegate_Imp31);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_SetScreenplayBlock))
            {
                return new Garvora.Construct.PanelConstruct_SetScreenplayBlock(__Gen_Delegate_Imp32);
            }
            
            // SetRtImageVisible shares Imp32 with SetScreenplayBlock.
            if(type == typeof(Garvora.Construct.PanelConstruct_SetRtImageVisible))
            {
                return new Garvora.Construct.PanelConstruct_SetRtImageVisible(__Gen_Delegate_Imp32);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_ShowNewQuestNotification))
            {
                return new Garvora.Construct.PanelConstruct_ShowNewQuestNotification(__Gen_Delegate_Imp33);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_SetRenderTexture))
            {
                return new Garvora.Construct.PanelConstruct_SetRenderTexture(__Gen_Delegate_Imp34);
            }
            
            if(type == typeof(Garvora.Construct.PanelConstruct_SetLaterEffectVisible))
            {
                return new Garvora.Construct.PanelConstruct_SetLaterEffectVisible(__Gen_Delegate_Imp35);
            }
            
            // Any unlisted type ends here, including an instantiation with other type arguments
            // such as Action<float>. The null return is the only signal that no delegate was made.
            return null;
        }
        
    }
}
