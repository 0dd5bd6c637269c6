/*
 * Exposes PurchaseInfoSheet to Lua through xLua: three instance methods, a readable and writable
 * DataArray, and a no-argument constructor on the class table. Method wrappers take the sheet from
 * stack slot 1, read any further arguments from the slots after it, call the C# method and return
 * the number of results they pushed. Whether Init or InitDictionary has to run before
 * GetPurchaseInfoData is decided by PurchaseInfoSheet itself, because these wrappers pass calls
 * through in whatever order Lua makes them.
 */
using System;
using ConfigData;
using UnityEngine;

namespace XLua.CSObjectWrap
{
	using LuaDLL = XLua.LuaDLL.Lua;
	using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

	public class PurchaseInfoSheetWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			Type typeFromHandle = typeof(PurchaseInfoSheet);
			// The counts 0, 3, 1, 1 size the metamethod, method, getter and setter tables for the
			// three methods and the single DataArray getter and setter. Offset -3 below addresses
			// the method table.
			Utils.BeginObjectRegister(typeFromHandle, L, objectTranslator, 0, 3, 1, 1, -1);
			Utils.RegisterFunc(L, -3, "InitDictionary", PurchaseInfoSheetWrap._m_InitDictionary);
			Utils.RegisterFunc(L, -3, "GetPurchaseInfoData", PurchaseInfoSheetWrap._m_GetPurchaseInfoData);
			Utils.RegisterFunc(L, -3, "Init", PurchaseInfoSheetWrap._m_Init);
			Utils.RegisterFunc(L, -2, "DataArray", PurchaseInfoSheetWrap._g_get_DataArray);
			Utils.RegisterFunc(L, -1, "DataArray", PurchaseInfoSheetWrap._s_set_DataArray);
			Utils.EndObjectRegister(typeFromHandle, L, objectTranslator, null, null, null, null, null);
			Utils.BeginClassRegister(typeFromHandle, L, new LuaCSFunction(PurchaseInfoSheetWrap.__CreateInstance), 1, 0, 0);
			Utils.EndClassRegister(typeFromHandle, L, objectTranslator);
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				// Only the class table itself may be on the stack, as with PurchaseInfoSheet(), so
				// passing any argument makes construction fail.
				if (LuaDLL.lua_gettop(L) != 1)
				{
					result = LuaDLL.luaL_error(L, "invalid arguments to PurchaseInfoSheet constructor!");
				}
				else
				{
					PurchaseInfoSheet obj = new PurchaseInfoSheet();
					objectTranslator.Push(L, obj);
					result = 1;
				}
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _m_InitDictionary(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				// Lua has to use colon syntax, sheet:InitDictionary(), so that the sheet lands in
				// slot 1. A dot call without the object ends in a Lua error through the catch.
				PurchaseInfoSheet purchaseInfoSheet = (PurchaseInfoSheet)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoSheet.InitDictionary();
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _m_GetPurchaseInfoData(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoSheet purchaseInfoSheet = (PurchaseInfoSheet)objectTranslator.FastGetCSObj(L, 1);
				// With sheet:GetPurchaseInfoData(id), the id sits in slot 2.
				string purchaseId = LuaDLL.lua_tostring(L, 2);
				PurchaseInfoData purchaseInfoData = purchaseInfoSheet.GetPurchaseInfoData(purchaseId);
				// Push turns a null result into nil, so Lua should test the returned value before
				// reading fields from it.
				objectTranslator.Push(L, purchaseInfoData);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _m_Init(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoSheet purchaseInfoSheet = (PurchaseInfoSheet)objectTranslator.FastGetCSObj(L, 1);
				purchaseInfoSheet.Init();
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_DataArray(IntPtr L)
		{
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoSheet purchaseInfoSheet = (PurchaseInfoSheet)objectTranslator.FastGetCSObj(L, 1);
				objectTranslator.Push(L, purchaseInfoSheet.DataArray);
			}
			catch (Exception ex)
			{
				// The catch returns early, so the return of 1 after the block is reached only when
				// the push succeeded.
				return LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_DataArray(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PurchaseInfoSheet purchaseInfoSheet = (PurchaseInfoSheet)objectTranslator.FastGetCSObj(L, 1);
				// The translator converts slot 2 to PurchaseInfoData[] before the cast. The whole
				// array is replaced rather than merged element by element.
				purchaseInfoSheet.DataArray = (PurchaseInfoData[])objectTranslator.GetObject(L, 2, typeof(PurchaseInfoData[]));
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
