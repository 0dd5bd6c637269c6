/*
 * Exposes PuzzleBoostManager to Lua through xLua: three instance methods, the IsDoublePlane flag,
 * and two static members on the class table. Lua functions passed to PrepareBoost and
 * ReplaceNormalNodeWithItem are wrapped as Action delegates, and node-key arguments are converted
 * to List<NodeKey>. ReplaceNormalNodeWithItem hands its IEnumerator to Lua without iterating it.
 * The static sBoost is read and written through accessor functions on each access, whereas
 * sBoostValues is stored into the class table once, when __Register runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ConfigData;
using UnityEngine;

namespace XLua.CSObjectWrap
{
	using LuaDLL = XLua.LuaDLL.Lua;
	using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

	public class PuzzleBoostManagerWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
			Type typeFromHandle = typeof(PuzzleBoostManager);
			Utils.BeginObjectRegister(typeFromHandle, L, objectTranslator, 0, 3, 1, 1, -1);
			Utils.RegisterFunc(L, -3, "PrepareBoost", PuzzleBoostManagerWrap._m_PrepareBoost);
			Utils.RegisterFunc(L, -3, "ReplaceNormalNodeWithItem", PuzzleBoostManagerWrap._m_ReplaceNormalNodeWithItem);
			Utils.RegisterFunc(L, -3, "GenerateBoostNode", PuzzleBoostManagerWrap._m_GenerateBoostNode);
			Utils.RegisterFunc(L, -2, "IsDoublePlane", PuzzleBoostManagerWrap._g_get_IsDoublePlane);
			Utils.RegisterFunc(L, -1, "IsDoublePlane", PuzzleBoostManagerWrap._s_set_IsDoublePlane);
			Utils.EndObjectRegister(typeFromHandle, L, objectTranslator, null, null, null, null, null);
			// The values 2, 1, 1 size the class-field, static-getter and static-setter tables used
			// by the registrations that follow.
			Utils.BeginClassRegister(typeFromHandle, L, new LuaCSFunction(PuzzleBoostManagerWrap.__CreateInstance), 2, 1, 1);
			// PuzzleBoostManager.sBoostValues is evaluated here only once. If the C# member is
			// later given a new object, Lua keeps seeing the one stored now. Offset -4 addresses
			// the class table itself.
			Utils.RegisterObject(L, objectTranslator, -4, "sBoostValues", PuzzleBoostManager.sBoostValues);
			Utils.RegisterFunc(L, -2, "sBoost", PuzzleBoostManagerWrap._g_get_sBoost);
			Utils.RegisterFunc(L, -1, "sBoost", PuzzleBoostManagerWrap._s_set_sBoost);
			Utils.EndClassRegister(typeFromHandle, L, objectTranslator);
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				if (LuaDLL.lua_gettop(L) != 1)
				{
					result = LuaDLL.luaL_error(L, "invalid arguments to PuzzleBoostManager constructor!");
				}
				else
				{
					PuzzleBoostManager obj = new PuzzleBoostManager();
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
		private static int _m_PrepareBoost(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PuzzleBoostManager puzzleBoostManager = (PuzzleBoostManager)objectTranslator.FastGetCSObj(L, 1);
				// The Lua function in slot 2 is wrapped as an Action and handed to PrepareBoost as
				// onComplete. The wrapper itself returns nothing to Lua.
				Action onComplete = objectTranslator.GetDelegate<Action>(L, 2);
				puzzleBoostManager.PrepareBoost(onComplete);
				result = 0;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _m_ReplaceNormalNodeWithItem(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PuzzleBoostManager puzzleBoostManager = (PuzzleBoostManager)objectTranslator.FastGetCSObj(L, 1);
				// Slot 2 must convert to List<NodeKey>, and slot 3 holds the completion callback.
				List<NodeKey> generatedNodeKeyList = (List<NodeKey>)objectTranslator.GetObject(L, 2, typeof(List<NodeKey>));
				Action onCompleted = objectTranslator.GetDelegate<Action>(L, 3);
				IEnumerator o = puzzleBoostManager.ReplaceNormalNodeWithItem(generatedNodeKeyList, onCompleted);
				// PushAny picks how to push by the enumerator's runtime type. This wrapper only
				// obtains the enumerator and does not advance it.
				objectTranslator.PushAny(L, o);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _m_GenerateBoostNode(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PuzzleBoostManager puzzleBoostManager = (PuzzleBoostManager)objectTranslator.FastGetCSObj(L, 1);
				List<NodeKey> generatedNodeKeyList = (List<NodeKey>)objectTranslator.GetObject(L, 2, typeof(List<NodeKey>));
				// The list is passed by ref, so GenerateBoostNode may fill it or swap in another
				// list, and pushing the variable afterwards returns whichever list it ends up
				// holding. Lua should use this return value, especially when it passed a Lua
				// table, which is converted into a separate C# list.
				puzzleBoostManager.GenerateBoostNode(ref generatedNodeKeyList);
				objectTranslator.Push(L, generatedNodeKeyList);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_sBoost(IntPtr L)
		{
			try
			{
				// This static getter fetches no instance and reads the current value of sBoost on
				// each Lua access.
				LuaDLL.xlua_pushinteger(L, PuzzleBoostManager.sBoost);
			}
			catch (Exception ex)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _g_get_IsDoublePlane(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PuzzleBoostManager puzzleBoostManager = (PuzzleBoostManager)objectTranslator.FastGetCSObj(L, 1);
				LuaDLL.lua_pushboolean(L, puzzleBoostManager.IsDoublePlane);
				result = 1;
			}
			catch (Exception ex)
			{
				result = LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return result;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_sBoost(IntPtr L)
		{
			try
			{
				// Static setters get the new value in slot 1 because no object comes before it,
				// unlike the instance setters, which read slot 2.
				PuzzleBoostManager.sBoost = LuaDLL.xlua_tointeger(L, 1);
			}
			catch (Exception ex)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + ex);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _s_set_IsDoublePlane(IntPtr L)
		{
			int result;
			try
			{
				ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
				PuzzleBoostManager puzzleBoostManager = (PuzzleBoostManager)objectTranslator.FastGetCSObj(L, 1);
				// lua_toboolean follows Lua truthiness, where only nil and false give false.
				// Assigning 0 from Lua therefore sets IsDoublePlane to true.
				puzzleBoostManager.IsDoublePlane = LuaDLL.lua_toboolean(L, 2);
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
