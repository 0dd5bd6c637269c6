/*
 * Exposes the static curve helpers of CurveUtility to Lua. __Register builds the Lua class table
 * for the type and binds four static functions through cached delegates. Each callback reads its
 * arguments from the Lua stack, converts them to C# values, calls the matching CurveUtility method
 * and pushes any result back. Overloaded C# methods are chosen by stack size and argument types,
 * and any C# exception becomes a Lua error carrying the exception text. No instance members are
 * exposed, and Lua cannot construct the type.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class CurveUtilityWrap
    {
        /// <summary>
        /// Each callback delegate is created once and kept in a static field, so later
        /// registrations reuse it and the delegate stays referenced while native Lua code holds a
        /// pointer to it.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction bif;
        static XLua.LuaDLL.lua_CSFunction big;
        static XLua.LuaDLL.lua_CSFunction bih;
        static XLua.LuaDLL.lua_CSFunction bii;
        static XLua.LuaDLL.lua_CSFunction bij;
        /// <summary>
        /// The object part is opened and closed empty because no instance methods, getters or
        /// setters are exposed; only the class part receives functions.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator__ = ObjectTranslatorPool.Instance.Find(L);
            System.Type type__ = typeof(CurveUtility);
            Utils.BeginObjectRegister(type__, L, translator__, 0, 0, 0, 0);
            Utils.EndObjectRegister(type__, L, translator__, null, null, null, null, null);

            {
                // This constructor callback is what Lua reaches when it calls the class as a
                // function; for this type it only raises an error.
                if (bif == null) bif = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
                Utils.BeginClassRegister(type__, L, bif, 5, 0, 0);
                if (big == null) big = new XLua.LuaDLL.lua_CSFunction(_m_GetDistance_xlua_st_);
                // Registering under the class index makes each name a static function on the class
                // table, e.g. CurveUtility.GetDistance(a, b, c, d) from Lua.
                Utils.RegisterFunc(L, Utils.CLS_IDX, "GetDistance", big);

                if (bih == null) bih = new XLua.LuaDLL.lua_CSFunction(_m_GetPointsInCurve_xlua_st_);
                Utils.RegisterFunc(L, Utils.CLS_IDX, "GetPointsInCurve", bih);

                if (bii == null) bii = new XLua.LuaDLL.lua_CSFunction(_m_GetBezierPoints_xlua_st_);
                Utils.RegisterFunc(L, Utils.CLS_IDX, "GetBezierPoints", bii);

                if (bij == null) bij = new XLua.LuaDLL.lua_CSFunction(_m_DoParabolaMove_xlua_st_);
                Utils.RegisterFunc(L, Utils.CLS_IDX, "DoParabolaMove", bij);

                Utils.EndClassRegister(type__, L, translator__);
            }
        }

        /// <summary>
        /// The attribute marks these static methods as callable from native code, which
        /// ahead-of-time compiled platforms require for Lua callbacks.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            return XLua.LuaDLL.Lua.luaL_error(L, "CurveUtility does not have a constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetDistance_xlua_st_(RealStatePtr L)
        {
            try
            {

                {
                    // The four arguments at stack positions 1 to 4 are read as Lua numbers with no
                    // overload check and narrowed from double to float.
                    float start = (float)LuaAPI.lua_tonumber(L, 1);
                    float end = (float)LuaAPI.lua_tonumber(L, 2);
                    float ctrl1 = (float)LuaAPI.lua_tonumber(L, 3);
                    float ctrl2 = (float)LuaAPI.lua_tonumber(L, 4);

                    float __cl_gen_ret = CurveUtility.GetDistance(start, end, ctrl1, ctrl2);
                    LuaAPI.lua_pushnumber(L, __cl_gen_ret);

                    // The return value tells Lua how many results were pushed, here one.
                    return 1;
                }

            }
            catch (System.Exception __gen_e) { return LuaAPI.luaL_error(L, "c# exception:" + __gen_e); }
        }

        /// <summary>
        /// Two Lua call forms map to one C# method: with four arguments the caller supplies the
        /// array at position 4, and with three the C# call receives null in its place.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPointsInCurve_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int __gen_param_count = LuaAPI.lua_gettop(L);

                // Every argument is type-checked before any conversion, so a call whose types do
                // not match falls through to the next form and finally to the invalid-arguments
                // error.
                if (__gen_param_count == 4 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 1) 
                    && translator.Assignable<UnityEngine.AnimationCurve>(L, 2) 
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 4)) 
                {
                    UnityEngine.Vector3[] ctrlPoints = (UnityEngine.Vector3[])translator.GetObject(L, 1, typeof(UnityEngine.Vector3[]));
                    UnityEngine.AnimationCurve spdCurve = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
                    int pointCount = LuaAPI.xlua_tointeger(L, 3);
                    UnityEngine.Vector3[] inCurvePoints = (UnityEngine.Vector3[])translator.GetObject(L, 4, typeof(UnityEngine.Vector3[]));

                    UnityEngine.Vector3[] __cl_gen_ret = CurveUtility.GetPointsInCurve(ctrlPoints, spdCurve, pointCount, inCurvePoints);
                    translator.Push(L, __cl_gen_ret);

                    return 1;
                }
                if (__gen_param_count == 3 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 1) 
                    && translator.Assignable<UnityEngine.AnimationCurve>(L, 2) 
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) 
                {
                    UnityEngine.Vector3[] ctrlPoints = (UnityEngine.Vector3[])translator.GetObject(L, 1, typeof(UnityEngine.Vector3[]));
                    UnityEngine.AnimationCurve spdCurve = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
                    int pointCount = LuaAPI.xlua_tointeger(L, 3);

                    UnityEngine.Vector3[] __cl_gen_ret = CurveUtility.GetPointsInCurve(ctrlPoints, spdCurve, pointCount, null);
                    translator.Push(L, __cl_gen_ret);

                    return 1;
                }

            }
            catch (System.Exception __gen_e) { return LuaAPI.luaL_error(L, "c# exception:" + __gen_e); }

            // Reached only when the argument count or types match neither form; an exception
            // inside a matching form returns from the catch instead.
            return LuaAPI.luaL_error(L, "invalid arguments to CurveUtility.GetPointsInCurve!");
        }

        /// <summary>
        /// Three call forms are accepted: (ctrlPoints, pointCount, paths), (ctrlPoints, pointCount)
        /// with paths passed as null, and (ctrlPoints) alone.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetBezierPoints_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int __gen_param_count = LuaAPI.lua_gettop(L);

                if (__gen_param_count == 3 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 1) 
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2) 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 3)) 
                {
                    UnityEngine.Vector3[] ctrlPoints = (UnityEngine.Vector3[])translator.GetObject(L, 1, typeof(UnityEngine.Vector3[]));
                    int pointCount = LuaAPI.xlua_tointeger(L, 2);
                    UnityEngine.Vector3[] paths = (UnityEngine.Vector3[])translator.GetObject(L, 3, typeof(UnityEngine.Vector3[]));

                    UnityEngine.Vector3[] __cl_gen_ret = CurveUtility.GetBezierPoints(ctrlPoints, pointCount, paths);
                    translator.Push(L, __cl_gen_ret);

                    return 1;
                }
                if (__gen_param_count == 2 
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 1) 
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    UnityEngine.Vector3[] ctrlPoints = (UnityEngine.Vector3[])translator.GetObject(L, 1, typeof(UnityEngine.Vector3[]));
                    int pointCount = LuaAPI.xlua_tointeger(L, 2);

                    UnityEngine.Vector3[] __cl_gen_ret = CurveUtility.GetBezierPoints(ctrlPoints, pointCount, null);
                    translator.Push(L, __cl_gen_ret);

                    return 1;
                }
                if (__gen_param_count == 1
                    && translator.Assignable<UnityEngine.Vector3[]>(L, 1)) 
                {
                    UnityEngine.Vector3[] ctrlPoints = (UnityEngine.Vector3[])translator.GetObject(L, 1, typeof(UnityEngine.Vector3[]));

                    // With only the control points given, the point count defaults to 100, e.g.
                    // GetBezierPoints(pts) from Lua runs as GetBezierPoints(pts, 100, null).
                    UnityEngine.Vector3[] __cl_gen_ret = CurveUtility.GetBezierPoints(ctrlPoints, 100, null);
                    translator.Push(L, __cl_gen_ret);

                    return 1;
                }

            }
            catch (System.Exception __gen_e) { return LuaAPI.luaL_error(L, "c# exception:" + __gen_e); }

            return LuaAPI.luaL_error(L, "invalid arguments to CurveUtility.GetBezierPoints!");
        }

        /// <summary>
        /// Six arguments are read in order: a Transform, two Vector3 positions, two numbers and a
        /// callback. Nothing is pushed, so the Lua call yields no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DoParabolaMove_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    UnityEngine.Transform trans = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
                    // Vector3 is a struct, so it is read into a local through an out parameter
                    // rather than cast from GetObject like the Transform.
                    UnityEngine.Vector3 from;translator.Get(L, 2, out from);
                    UnityEngine.Vector3 to;translator.Get(L, 3, out to);
                    float height = (float)LuaAPI.lua_tonumber(L, 4);
                    float duration = (float)LuaAPI.lua_tonumber(L, 5);
                    // The Lua function at position 6 is wrapped as the delegate type that
                    // DoParabolaMove takes.
                    PelviRio.Callback callback = translator.GetDelegate<PelviRio.Callback>(L, 6);
                    
                    CurveUtility.DoParabolaMove(trans, from, to, height, duration, callback);

                    return 0;
                }

            }
            catch (System.Exception __gen_e) { return LuaAPI.luaL_error(L, "c# exception:" + __gen_e); }
        }



    }
}
