/*
 * Exposes PortraitTextureEditor to Lua through xLua. __Register fills an instance metatable with
 * three methods and getters and setters for two Image properties, and a class table with a
 * constructor and the Confpath value. Each callback finds the ObjectTranslator for the Lua state,
 * takes the target object from stack slot 1 and any argument from slot 2, calls the C# member and
 * pushes the result. C# exceptions are caught and raised as Lua errors through luaL_error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using System;
using XLua;
namespace XLua.CSObjectWrap
{
    public class GarvoraConstructPortraitTextureEditorWrap
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Garvora.Construct.PortraitTextureEditor);
			// The counts 0, 3, 2, 2 give the number of meta-methods, methods, getters and setters
			// registered below. Keep them in step with the RegisterFunc calls when members are
			// added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 2, 2, -1);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetPortraitData", _m_GetPortraitData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetPortraitFaceOffset", _m_GetPortraitFaceOffset);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadData", _m_LoadData);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ImagePortrait", _g_get_ImagePortrait);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ImageFace", _g_get_ImageFace);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ImagePortrait", _s_set_ImagePortrait);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ImageFace", _s_set_ImageFace);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// __CreateInstance becomes the constructor, so Lua builds an instance by calling the
			// class table.
			Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
            // Confpath is read once, here, and its value is stored in the class table. Lua reads
            // that stored entry, so a later reassignment of the C# static is not seen from Lua.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Confpath", Garvora.Construct.PortraitTextureEditor.Confpath);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Calling the class table passes the table itself as the first argument, so a top
                // of 1 means Lua gave no constructor arguments. For example,
                // PortraitTextureEditor() gives top 1, while PortraitTextureEditor(x) gives 2 and
                // falls through to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Garvora.Construct.PortraitTextureEditor _gen_ret = new Garvora.Construct.PortraitTextureEditor();
                    translator.Push(L, _gen_ret);
                    return 1;
                }
            }
            catch(Exception gen_e) {
                // Concatenating the exception uses its ToString, so the Lua error carries the
                // exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.PortraitTextureEditor constructor!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPortraitData(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                // Slot 1 is the receiver supplied by Lua colon syntax (obj:GetPortraitData(name)).
                // A receiver of another type makes the cast throw, which becomes a Lua error.
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                // lua_tostring converts a Lua number to its string form. Any value that is neither
                // a string nor a number yields null, and that null is passed on to
                // GetPortraitData.
                string _resname = LuaAPI.lua_tostring(L, 2);
                    
                    PortraitData gen_ret = gen_to_be_invoked.GetPortraitData( _resname );
                    // The returned PortraitData goes back as a single result, matching the return
                    // 1 below.
                    translator.Push(L, gen_ret);
                return 1;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPortraitFaceOffset(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                string _resname = LuaAPI.lua_tostring(L, 2);
                    
                    UnityEngine.Vector3 gen_ret = gen_to_be_invoked.GetPortraitFaceOffset( _resname );
                    // The Vector3 is pushed through the translator's dedicated Vector3 routine
                    // rather than the general Push overload.
                    translator.PushUnityEngineVector3(L, gen_ret);
                return 1;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadData(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.LoadData(  );
                
                // LoadData returns nothing, so no values are left for Lua.
                return 0;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ImagePortrait(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                // The getter is reached by indexing the instance (obj.ImagePortrait). The pushed
                // Image is the one value returned after the try block.
                translator.Push(L, gen_to_be_invoked.ImagePortrait);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ImageFace(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ImageFace);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ImagePortrait(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                // Assignment in Lua (obj.ImagePortrait = v) puts v in slot 2. It is converted with
                // GetObject and cast to Image, and a failed cast becomes a Lua error.
                gen_to_be_invoked.ImagePortrait = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return no values to Lua.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ImageFace(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Garvora.Construct.PortraitTextureEditor gen_to_be_invoked = (Garvora.Construct.PortraitTextureEditor)translator.FastGetCSObj(L, 1);
                // Works like the ImagePortrait setter, but stores the converted slot 2 value into
                // ImageFace.
                gen_to_be_invoked.ImageFace = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
