/*
 * Exposes Garvora.Construct.FxManager to Lua through xLua. __Register installs ten instance
 * methods and a static Instance getter. Each static callback reads its arguments from the Lua
 * stack, calls the matching FxManager member, pushes any result and returns how many values it
 * pushed. The instance callbacks take their target from stack slot 1, the Lua self, so Lua must
 * call them with colon syntax. Any exception thrown during a call is turned into a Lua error by
 * luaL_error instead of crossing the native boundary.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
	public class GarvoraConstructFxManagerWrap
	{
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Type type = typeof(Garvora.Construct.FxManager);

			// The fifth argument, 10, is the method count and matches the ten RegisterFunc calls
			// below. If a method is added or removed here, this count has to be changed with it.
			Utils.BeginObjectRegister(type, L, translator, 0, 10, 0, 0, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Preload", _m_Preload);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowFx", _m_ShowFx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowUIFx", _m_ShowUIFx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateInstance", _m_CreateInstance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ConnectGameObjectToPrefab", _m_ConnectGameObjectToPrefab);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DisposeFx", _m_DisposeFx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "QuickDisposeFx", _m_QuickDisposeFx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateLogic", _m_UpdateLogic);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnloadAll", _m_UnloadAll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPrefab", _m_LoadPrefab);
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// __CreateInstance is passed as the creator, so Lua constructs an FxManager by calling
			// the class table. Instance is the single static getter.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 0);
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "Instance", _g_get_Instance);
			Utils.EndClassRegister(type, L, translator);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int __CreateInstance(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

				// A top of 1 means the stack holds only the class table that was called, so no
				// constructor arguments were given. Any extra argument skips this branch and
				// reaches the invalid-arguments error below.
				if (LuaAPI.lua_gettop(L) == 1)
				{
					Garvora.Construct.FxManager obj = new Garvora.Construct.FxManager();
					translator.Push(L, obj);
					return 1;
				}
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.FxManager constructor!");
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_Preload(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// FastGetCSObj reads the userdata in slot 1. If Lua used dot syntax, slot 1 holds
				// something else, the cast throws, and the catch reports it as a Lua error.
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				string arg0 = LuaAPI.lua_tostring(L, 2);
				int arg1 = LuaAPI.xlua_tointeger(L, 3);
				obj.Preload(arg0, arg1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_ShowFx(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				string arg0 = LuaAPI.lua_tostring(L, 2);
				UnityEngine.Vector3 arg1;
				// Vector3 is a struct, so it is read into an out variable instead of through
				// GetObject with a cast.
				translator.Get(L, 3, out arg1);
				Garvora.Construct.FxObject o = obj.ShowFx(arg0, arg1);
				translator.Push(L, o);
				return 1;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_ShowUIFx(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				// The stack count picks the overload: self plus four arguments, or self plus
				// three.
				int count = LuaAPI.lua_gettop(L);

				// All types are checked before anything is read, so a mismatch falls through to
				// the error at the end rather than throwing part-way. Slot 2 may be nil or a
				// string, and slot 5 must be a Lua number.
				if (count == 5 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<UnityEngine.Canvas>(L, 4) && LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER)
				{
					string arg0 = LuaAPI.lua_tostring(L, 2);
					UnityEngine.Vector3 arg1;
					translator.Get(L, 3, out arg1);
					UnityEngine.Canvas arg2 = (UnityEngine.Canvas)translator.GetObject(L, 4, typeof(UnityEngine.Canvas));
					int arg3 = LuaAPI.xlua_tointeger(L, 5);
					Garvora.Construct.FxObject o = obj.ShowUIFx(arg0, arg1, arg2, arg3);
					translator.Push(L, o);
					return 1;
				}
				// The five-value form is tested first. When the last argument is left out, 1 is
				// passed in its place, so fx:ShowUIFx(name, pos, canvas) behaves like
				// fx:ShowUIFx(name, pos, canvas, 1).
				if (count == 4 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<UnityEngine.Canvas>(L, 4))
				{
					string arg0 = LuaAPI.lua_tostring(L, 2);
					UnityEngine.Vector3 arg1;
					translator.Get(L, 3, out arg1);
					UnityEngine.Canvas arg2 = (UnityEngine.Canvas)translator.GetObject(L, 4, typeof(UnityEngine.Canvas));
					Garvora.Construct.FxObject o = obj.ShowUIFx(arg0, arg1, arg2, 1);
					translator.Push(L, o);
					return 1;
				}
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			// Reached when the count is neither 4 nor 5 or a type check fails. For example, a
			// number in slot 4 instead of a Canvas ends here.
			return LuaAPI.luaL_error(L, "invalid arguments to Garvora.Construct.FxManager.ShowUIFx!");
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_CreateInstance(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				string arg0 = LuaAPI.lua_tostring(L, 2);
				UnityEngine.Vector3 arg1;
				translator.Get(L, 3, out arg1);
				// The FxObject returned here, like those from ShowFx and ShowUIFx, is what Lua
				// later hands back to DisposeFx or QuickDisposeFx.
				Garvora.Construct.FxObject o = obj.CreateInstance(arg0, arg1);
				translator.Push(L, o);
				return 1;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_ConnectGameObjectToPrefab(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				// GetObject converts slot 2 to the requested GameObject type before the cast.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
				string arg1 = LuaAPI.lua_tostring(L, 3);
				obj.ConnectGameObjectToPrefab(arg0, arg1);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_DisposeFx(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				// Slot 2 must hold an FxObject that was earlier pushed to Lua by one of the show
				// or create calls.
				Garvora.Construct.FxObject arg0 = (Garvora.Construct.FxObject)translator.GetObject(L, 2, typeof(Garvora.Construct.FxObject));
				obj.DisposeFx(arg0);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_QuickDisposeFx(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				Garvora.Construct.FxObject arg0 = (Garvora.Construct.FxObject)translator.GetObject(L, 2, typeof(Garvora.Construct.FxObject));
				obj.QuickDisposeFx(arg0);
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_UpdateLogic(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Only slot 1 is read, so any extra arguments from Lua are ignored.
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				obj.UpdateLogic();
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_UnloadAll(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				obj.UnloadAll();
				return 0;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _m_LoadPrefab(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Garvora.Construct.FxManager obj = (Garvora.Construct.FxManager)translator.FastGetCSObj(L, 1);
				string arg0 = LuaAPI.lua_tostring(L, 2);
				UnityEngine.GameObject o = obj.LoadPrefab(arg0);
				// The loaded GameObject goes back to Lua as one return value.
				translator.Push(L, o);
				return 1;
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		static int _g_get_Instance(RealStatePtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// As a static getter it reads nothing from the stack. It pushes the current
				// Instance, and the 1 returned after the try tells Lua that one value was pushed.
				translator.Push(L, Garvora.Construct.FxManager.Instance);
			}
			catch(Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}
	}
}
