/*
 * Exposes PurchaseInfoData to Lua through xLua. __Register fills the per-type tables that the
 * runtime consults when Lua reads or writes a field on a pushed instance, and it installs a
 * no-argument constructor on the class table. Each getter takes the C# object from stack slot 1,
 * pushes one Lua value and returns 1. Each setter reads the new value from slot 2, assigns it and
 * returns 0. Every callback follows the same pattern: it finds the translator for this Lua state,
 * does its work inside try, and turns any .NET exception into a Lua error raised to the caller.
 */
using ConfigData;
using System;
using UnityEngine;

namespace XLua.CSObjectWrap
{
	using LuaDLL = XLua.LuaDLL.Lua;
	using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

	public class PurchaseInfoDataWrap
	{
		/// <summary>
		/// Each Begin/End pair pushes and then pops its own tables on the Lua stack. For that
		/// reason the object part has to be finished before the class part begins.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			Type typeFromHandle = typeof(PurchaseInfoData);
			// The arguments 0, 0, 7, 7 are the metamethod, method, getter and setter counts. They
			// match the seven getters and seven setters registered below, so adding or removing a
			// property means changing both the RegisterFunc calls and these numbers.
			Utils.BeginObjectRegister(typeFromHandle, L, objectTranslator, 0, 0, 7, 7, -1);
			// Offset -2 addresses the getter table and -1 the setter table that
			// BeginObjectRegister left on the stack. A name registered only at -2 would be
			// read-only from Lua.
			Utils.RegisterFunc(L, -2, "Type", PurchaseInfoDataWrap._g_get_Type);
			Utils.RegisterFunc(L, -2, "GoldCost", PurchaseInfoDataWrap._g_get_GoldCost);
			Utils.RegisterFunc(L, -2, "BonusId", PurchaseInfoDataWrap._g_get_BonusId);
			Utils.RegisterFunc(L, -2, "PurchaseId", PurchaseInfoDataWrap._g_get_PurchaseId);
			Utils.RegisterFunc(L, -2, "Name", PurchaseInfoDataWrap._g_get_Name);
			Utils.RegisterFunc(L, -2, "Desc", PurchaseInfoDataWrap._g_get_Desc);
			Utils.RegisterFunc(L, -2, "Icon", PurchaseInfoDataWrap._g_get_Icon);
			Utils.RegisterFunc(L, -1, "Type", PurchaseInfoDataWrap._s_set_Type);
			Utils.RegisterFunc(L, -1, "GoldCost", PurchaseInfoDataWrap._s_set_GoldCost);
			Utils.RegisterFunc(L, -1, "BonusId", PurchaseInfoDataWrap._s_set_BonusId);
			Utils.RegisterFunc(L, -1, "PurchaseId", PurchaseInfoDataWrap._s_set_PurchaseId);
			Utils.RegisterFunc(L, -1, "Name", PurchaseInfoDataWrap._s_set_Name);
			Utils.RegisterFunc(L, -1, "Desc", PurchaseInfoDataWrap._s_set_Desc);
			Utils.RegisterFunc(L, -1, "Icon", PurchaseInfoDataWrap._s_set_Icon);
			Utils.EndObjectRegister(typeFromHandle, L, objectTranslator, null, null, null, null, null);
			// The constructor goes on the class table. The values 1, 0, 0 are the class-field,
			// static-getter and static-setter counts, and no static members are registered for
			// this type.
			Utils.BeginClassRegister(typeFromHandle, L, new LuaCSFunction(PurchaseInfoDataWrap.__CreateInstance), 1, 0, 0);
			Utils.EndClassRegister(typeFromHandle, L, objectTranslator);
		}

		/// <summary>
		/// The attribute lets ahead-of-time compiled builds such as IL2CPP hand this static method
		/// to native Lua as a C function pointer.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				// A call like PurchaseInfoData() arrives through the class table's __call
				// metamethod, which passes that table as argument 1. A top of exactly 1 therefore
				// means no constructor arguments, while PurchaseInfoData(5) gives a top of 2 and
				// raises the error.
				if (LuaDLL.lua_gettop(L) != 1)
				{
					result = LuaDLL.luaL_error(L, "invalid arguments to PurchaseInfoData constructor!");
				}
				else
				{
					PurchaseInfoData obj = new PurchaseInfoData();
					// The new instance reaches Lua as userdata, and the result 1 tells Lua that
					// one value was pushed.
					objectTranslator.Push(L, obj);
					result = 1;
				}
			}
			catch (Exception ex)
			{
				// An exception thrown by the constructor also lands here. The message embeds
				// ex.ToString(), so Lua sees the exception type, its text and its stack trace.
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_Type(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				// Slot 1 holds the object the field was read on. If a wrong value sits there, the
				// cast or the member access throws, and the catch turns that into a Lua error.
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.xlua_pushinteger(L, purchaseInfoData.Type);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_GoldCost(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.xlua_pushinteger(L, purchaseInfoData.GoldCost);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_BonusId(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.xlua_pushinteger(L, purchaseInfoData.BonusId);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_PurchaseId(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				// The four text properties (PurchaseId, Name, Desc and Icon) go through
				// lua_pushstring, while Type, GoldCost and BonusId use the integer push.
				LuaDLL.lua_pushstring(L, purchaseInfoData.PurchaseId);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_Name(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.lua_pushstring(L, purchaseInfoData.Name);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_Desc(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.lua_pushstring(L, purchaseInfoData.Desc);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_Icon(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.lua_pushstring(L, purchaseInfoData.Icon);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_Type(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				// The value comes from slot 2 because an assignment obj.Type = v reaches the
				// setter with obj in slot 1 and v in slot 2.
				purchaseInfoData.Type = LuaDLL.xlua_tointeger(L, 2);
				// Returning 0 tells Lua that the setter pushes nothing back.
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_GoldCost(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoData.GoldCost = LuaDLL.xlua_tointeger(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_BonusId(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoData.BonusId = LuaDLL.xlua_tointeger(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_PurchaseId(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				// lua_tostring also accepts a Lua number in slot 2, since the Lua C API converts
				// numbers to their text form.
				purchaseInfoData.PurchaseId = LuaDLL.lua_tostring(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_Name(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoData.Name = LuaDLL.lua_tostring(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_Desc(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoData.Desc = LuaDLL.lua_tostring(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_Icon(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoData purchaseInfoData = (PurchaseInfoData)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoData.Icon = LuaDLL.lua_tostring(L, 2);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}
	}
}
