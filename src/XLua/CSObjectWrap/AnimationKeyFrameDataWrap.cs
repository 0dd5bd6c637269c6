#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;


namespace XLua.CSObjectWrap
{
    public class AnimationKeyFrameDataWrap 
    {
        
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(AnimationKeyFrameData);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 4, 4, -1);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "AnimationName", _g_get_AnimationName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "KeyName", _g_get_KeyName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FrameIndex", _g_get_FrameIndex);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ParamArray", _g_get_ParamArray);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "AnimationName", _s_set_AnimationName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "KeyName", _s_set_KeyName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FrameIndex", _s_set_FrameIndex);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ParamArray", _s_set_ParamArray);
            
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    AnimationKeyFrameData __cl_gen_ret = new AnimationKeyFrameData();
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to AnimationKeyFrameData constructor!");
        }
        
		
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_AnimationName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.AnimationName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_KeyName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.KeyName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_FrameIndex(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.FrameIndex);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_ParamArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ParamArray);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_AnimationName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AnimationName = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_KeyName(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.KeyName = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_FrameIndex(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FrameIndex = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_ParamArray(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    AnimationKeyFrameData gen_to_be_invoked = (AnimationKeyFrameData)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ParamArray = (string[])translator.GetObject(L, 2, typeof(string[]));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
    }
}
