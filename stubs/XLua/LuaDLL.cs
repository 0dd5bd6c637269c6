// Stand-in for xLua's XLua.LuaDLL.Lua (its P/Invoke surface over the Lua C library), mapped onto KeraLua's Lua 5.4.
// C# functions reach Lua through one native trampoline that never lets an exception or a Lua error
// cross .NET frames: a failure becomes an error marker that a small Lua wrapper raises with error().
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KLua = KeraLua.Lua;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public class Lua
    {
        internal static readonly IntPtr ErrorMarker = Marshal.AllocHGlobal(1);
        static readonly KeraLua.LuaFunction trampoline = Trampoline;
        static readonly List<lua_CSFunction> functions = new List<lua_CSFunction>();
        static readonly Dictionary<lua_CSFunction, int> functionIds = new Dictionary<lua_CSFunction, int>();
        [ThreadStatic] static string pendingError;
        [ThreadStatic] static IntPtr lastPtr;
        [ThreadStatic] static KLua lastState;

        internal static KLua S(IntPtr L)
        {
            if (L != lastPtr || lastState == null)
            {
                lastState = KLua.FromIntPtr(L);
                lastPtr = L;
            }
            return lastState;
        }

        internal static void ForgetStates()
        {
            lastPtr = IntPtr.Zero;
            lastState = null;
        }

        // Pushes f as a bare C closure; only the Lua wrapper made by ObjectTranslator.PushFunction may call it.
        internal static void PushTrampoline(IntPtr L, lua_CSFunction f)
        {
            if (!functionIds.TryGetValue(f, out int id))
            {
                id = functions.Count;
                functions.Add(f);
                functionIds[f] = id;
            }
            KLua s = S(L);
            s.PushInteger(id);
            s.PushCClosure(trampoline, 1);
        }

        static int Trampoline(IntPtr L)
        {
            int n;
            try
            {
                n = functions[(int)S(L).ToInteger(KLua.UpValueIndex(1))](L);
            }
            catch (Exception e)
            {
                pendingError = "c# exception:" + e;
                n = 0;
            }
            if (pendingError == null)
                return n;
            string msg = pendingError;
            pendingError = null;
            KLua s = S(L);
            s.SetTop(0);
            s.PushLightUserData(ErrorMarker);
            s.PushString(msg);
            return 2;
        }

        public static int lua_gettop(IntPtr L) => S(L).GetTop();
        public static void lua_settop(IntPtr L, int newTop) => S(L).SetTop(newTop);
        public static void lua_pop(IntPtr L, int n) => S(L).Pop(n);
        public static void lua_pushvalue(IntPtr L, int idx) => S(L).PushCopy(idx);
        public static void lua_remove(IntPtr L, int idx) => S(L).Remove(idx);
        public static LuaTypes lua_type(IntPtr L, int idx) => (LuaTypes)(int)S(L).Type(idx);
        public static bool lua_isnil(IntPtr L, int idx) => S(L).IsNil(idx);
        public static bool lua_isfunction(IntPtr L, int idx) => S(L).IsFunction(idx);
        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc) => (int)S(L).PCall(nArgs, nResults, errfunc);
        public static double lua_tonumber(IntPtr L, int idx) => S(L).ToNumber(idx);
        public static bool lua_toboolean(IntPtr L, int idx) => S(L).ToBoolean(idx);
        public static string lua_tostring(IntPtr L, int idx) => S(L).ToString(idx, false);
        public static void lua_pushnumber(IntPtr L, double n) => S(L).PushNumber(n);
        public static void lua_pushboolean(IntPtr L, bool b) => S(L).PushBoolean(b);
        public static void xlua_pushinteger(IntPtr L, int n) => S(L).PushInteger(n);
        public static void xlua_pushasciistring(IntPtr L, string s) => lua_pushstring(L, s);
        public static void lua_getref(IntPtr L, int reference) => S(L).RawGetInteger(KeraLua.LuaRegistry.Index, reference);

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            KLua s = S(L);
            return s.IsInteger(idx) ? (int)s.ToInteger(idx) : (int)s.ToNumber(idx);
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
                S(L).PushNil();
            else
                S(L).PushString(s);
        }

        public static bool xlua_is_eq_str(IntPtr L, int idx, string s)
        {
            return S(L).Type(idx) == KeraLua.LuaType.String && S(L).ToString(idx, false) == s;
        }

        // Pushes registry[reference] (the error handler) and returns its stack index.
        public static int load_error_func(IntPtr L, int reference)
        {
            lua_getref(L, reference);
            return S(L).GetTop();
        }

        // t[k] under pcall, t at idx and k on top: pops k, pushes t[k]; on error the message is on top.
        public static int xlua_pgettable(IntPtr L, int idx)
        {
            KLua s = S(L);
            idx = s.AbsIndex(idx);
            lua_getref(L, ObjectTranslatorPool.Instance.Find(L).luaEnv.getRef);
            s.PushCopy(idx);
            s.PushCopy(-3);
            int status = (int)s.PCall(2, 1, 0);
            s.Remove(-2);
            return status;
        }

        // t[k] = v under pcall, t at idx, k and v on top: pops both; on error the message is on top.
        public static int xlua_psettable(IntPtr L, int idx)
        {
            KLua s = S(L);
            idx = s.AbsIndex(idx);
            lua_getref(L, ObjectTranslatorPool.Instance.Find(L).luaEnv.setRef);
            s.PushCopy(idx);
            s.PushCopy(-4);
            s.PushCopy(-4);
            int status = (int)s.PCall(3, 0, 0);
            if (status == 0)
            {
                s.Pop(2);
                return 0;
            }
            s.Remove(-2);
            s.Remove(-2);
            return status;
        }

        // Records the message; the trampoline hands it to the Lua wrapper, which raises it.
        public static int luaL_error(IntPtr L, string msg)
        {
            pendingError = msg ?? "";
            return 0;
        }
    }
}
