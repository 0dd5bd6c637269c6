/*
 * Registers DOTween's AxisConstraint for Lua as a class table with None, X, Y, Z and W plus a
 * __CastFrom converter. __Register builds the table for one Lua state, and __CastFrom turns a Lua
 * number or one of those exact names into an AxisConstraint pushed back to the script. Any other
 * input raises a Lua error.
 */
namespace XLua.CSObjectWrap
{
    using DG.Tweening;
    using System;
    using XLua;

    public class DGTweeningAxisConstraintWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The per-value part is opened and closed empty, so AxisConstraint values carry no
            // methods into Lua.
            Utils.BeginObjectRegister(typeof(AxisConstraint), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(AxisConstraint), L, translator, null, null, null, null, null);
            // Every RegisterObject line and the converter must sit between this call and
            // EndClassRegister to land in the table.
            Utils.BeginClassRegister(typeof(AxisConstraint), L, null, 6, 0, 0);
            Utils.RegisterObject(L, translator, -4, "None", AxisConstraint.None);
            Utils.RegisterObject(L, translator, -4, "X", AxisConstraint.X);
            Utils.RegisterObject(L, translator, -4, "Y", AxisConstraint.Y);
            Utils.RegisterObject(L, translator, -4, "Z", AxisConstraint.Z);
            Utils.RegisterObject(L, translator, -4, "W", AxisConstraint.W);
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(AxisConstraint), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes types = LuaDLL.Lua.lua_type(L, 1);
            // A number is cast with no check, so a Lua number that matches no member is passed
            // through as an AxisConstraint rather than rejected.
            if (types == LuaTypes.LUA_TNUMBER)
            {
                translator.PushDGTweeningAxisConstraint(L, (AxisConstraint) LuaDLL.Lua.xlua_tointeger(L, 1));
                return 1;
            }
            // Any Lua type other than number or string stops the script with an error naming that
            // type.
            if (types != LuaTypes.LUA_TSTRING)
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for DG.Tweening.AxisConstraint! Expect number or string, got + " + types);
            }
            // Each one-letter axis name is matched exactly and returns 1 after pushing its value.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
            {
                translator.PushDGTweeningAxisConstraint(L, AxisConstraint.None);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "X"))
            {
                translator.PushDGTweeningAxisConstraint(L, AxisConstraint.X);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Y"))
            {
                translator.PushDGTweeningAxisConstraint(L, AxisConstraint.Y);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Z"))
            {
                translator.PushDGTweeningAxisConstraint(L, AxisConstraint.Z);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "W"))
            {
                translator.PushDGTweeningAxisConstraint(L, AxisConstraint.W);
                return 1;
            }
            // A string outside these five names, such as a lowercase "x", raises a Lua error.
            return LuaDLL.Lua.luaL_error(L, "invalid string for DG.Tweening.AxisConstraint!");
        }
    }
}
