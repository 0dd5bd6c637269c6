/*
 * Makes AudioType readable from Lua through the keys Bgm, Se, Voice, UI and Se_3D, and convertible
 * through __CastFrom. The converter accepts either a number, which it casts as is, or one of those
 * exact names, and raises a Lua error for any other input.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class AudioTypeWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // No instance members are registered, so from Lua an AudioType value is only a value
            // to pass back into C#.
            Utils.BeginObjectRegister(typeof(AudioType), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(AudioType), L, translator, null, null, null, null, null);
            // Opens the class table that the five member entries and the converter are added to
            // before EndClassRegister closes it.
            Utils.BeginClassRegister(typeof(AudioType), L, null, 6, 0, 0);
            Utils.RegisterObject(L, translator, -4, "Bgm", AudioType.Bgm);
            Utils.RegisterObject(L, translator, -4, "Se", AudioType.Se);
            Utils.RegisterObject(L, translator, -4, "Voice", AudioType.Voice);
            Utils.RegisterObject(L, translator, -4, "UI", AudioType.UI);
            Utils.RegisterObject(L, translator, -4, "Se_3D", AudioType.Se_3D);
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(AudioType), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes types = LuaDLL.Lua.lua_type(L, 1);
            // The integer is cast straight to AudioType, so any number gives back a value even
            // when no member has it.
            if (types == LuaTypes.LUA_TNUMBER)
            {
                translator.PushAudioType(L, (AudioType) LuaDLL.Lua.xlua_tointeger(L, 1));
                return 1;
            }
            // Other Lua types such as nil or a table raise an error naming the type received.
            if (types != LuaTypes.LUA_TSTRING)
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for AudioType! Expect number or string, got + " + types);
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Bgm"))
            {
                translator.PushAudioType(L, AudioType.Bgm);
                return 1;
            }
            // "Se" and "Se_3D" are compared as whole strings, so "Se_3D" passes this test and
            // reaches its own branch below.
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Se"))
            {
                translator.PushAudioType(L, AudioType.Se);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Voice"))
            {
                translator.PushAudioType(L, AudioType.Voice);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "UI"))
            {
                translator.PushAudioType(L, AudioType.UI);
                return 1;
            }
            if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Se_3D"))
            {
                translator.PushAudioType(L, AudioType.Se_3D);
                return 1;
            }
            // A string that matches none of the five names raises a Lua error.
            return LuaDLL.Lua.luaL_error(L, "invalid string for AudioType!");
        }
    }
}
