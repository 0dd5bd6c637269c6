/*
 * Adds four transition hooks to the Lua-backed component: after base setup it caches OnEnterStart,
 * OnEnterComplete, OnExitStart and OnExitComplete from the Lua instance, and the public methods
 * forward to them, doing nothing when Lua lacks one.
 */
using System;
using XLua;
using UnityEngine;
using UnityEngine.Scripting;

namespace Garvora.Lua
{
	[LuaCallCSharp(XLua.GenFlag.No)]
	[AddComponentMenu("Lua/LuaBehaviourPanel")]
	public class LuaBehaviourPanel : LuaBehaviour
	{
		private Action<LuaTable> luaInsOnEnterStart;
		private Action<LuaTable> luaInsOnEnterComplete;
		private Action<LuaTable> luaInsOnExitStart;
		private Action<LuaTable> luaInsOnExitComplete;
		

		protected override void InitLocalLuaEnv()
		{
			// Must come first because it creates luaIns.
			base.InitLocalLuaEnv();

			luaIns.Get("OnEnterStart", out luaInsOnEnterStart);
			luaIns.Get("OnEnterComplete", out luaInsOnEnterComplete);
			luaIns.Get("OnExitStart", out luaInsOnExitStart);
			luaIns.Get("OnExitComplete", out luaInsOnExitComplete);
		}

		public void OnEnterStart()
		{
			if (luaInsOnEnterStart == null)
				return;
			luaInsOnEnterStart(luaIns);
		}

		public void OnEnterComplete()
		{
			if (luaInsOnEnterComplete == null)
				return;
			luaInsOnEnterComplete(luaIns);
		}

		public void OnExitStart()
		{
			if (luaInsOnExitStart == null)
				return;
			luaInsOnExitStart(luaIns);
		}

		public void OnExitComplete()
		{
			if (luaInsOnExitComplete == null)
				return;
			luaInsOnExitComplete(luaIns);
		}

		protected override void SetActionsNull()
		{
			// Base OnDestroy calls this before disposing the instance, so the panel hooks are
			// cleared along with the base ones.
			base.SetActionsNull();

			luaInsOnEnterStart = null;
			luaInsOnEnterComplete = null;
			luaInsOnExitStart = null;
			luaInsOnExitComplete = null;
		}
	}
}
