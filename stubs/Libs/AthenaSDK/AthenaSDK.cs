// Stand-in for the Athena SDK V4 (AthenaSDKV4: AthenaSDK, ICallBackManager; AthenaSDKV4.Classes.AndroidCallAthenaSDK):
// the platform's init, sign-in, exit, pay, push, ads and analytics calls.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace AthenaSDKV4
{
	public interface ICallBackManager
	{
		void OnCallBack(string moduleName, string funcName, string result);
		void OnException(int code, string msg);
	}

	// Every Invoke is recorded in Calls and in the log. Answers go, as the native SDK sends them, as a
	// message to the GameObject named at Init ("CallBack"), on the next frame; the game hands them to
	// AndroidCallAthenaSDK, which calls the ICallBackManager given at Init.
	//  - init succeeds, or fails when the setting GAME_ATHENA_INIT_FAIL is set (other than "0"/"false");
	//  - platform.login logs in the local test user GAME_ATHENA_USER_ID; it fails when none is set or
	//    init did not succeed;
	//  - platform.pay answers that nothing was paid; platform.exit answers that the game shows its own
	//    exit dialog (code 105), as on a channel without one; logout and exitGame succeed;
	//  - quareno.getValue answers the setting GAME_ATHENA_<KEY> (empty when unset);
	//  - everything else (ads, analytics, role reports, push) is only recorded.
	public class AthenaSDK
	{
		public const string InitFailSetting = "GAME_ATHENA_INIT_FAIL";
		public const string UserIdSetting = "GAME_ATHENA_USER_ID";

		public class Call
		{
			public string Module;
			public string Func;
			public Dictionary<string, object> Args;
		}

		public static readonly List<Call> Calls = new List<Call>();

		private static AthenaSDK _instance;

		internal ICallBackManager callBackManager;
		private string _gameObjectName;
		private bool _initSucceeded;
		private readonly List<string> _pending = new List<string>();

		static AthenaSDK()
		{
			EngineLoop.Resetting += () =>
			{
				Calls.Clear();
				if (_instance != null)
					EngineLoop.Updating -= _instance.Deliver;
				_instance = null;
			};
		}

		public static AthenaSDK getInstance()
		{
			if (_instance == null)
				_instance = new AthenaSDK();
			return _instance;
		}

		public void Init(string gameObjectName, ICallBackManager callBackManager)
		{
			_gameObjectName = gameObjectName;
			this.callBackManager = callBackManager;
			string fail = Environment.GetEnvironmentVariable(InitFailSetting);
			_initSucceeded = string.IsNullOrEmpty(fail) || fail == "0" || fail.Equals("false", StringComparison.OrdinalIgnoreCase);
			if (_initSucceeded)
				Answer("platform", "init", new { code = 1, msg = "init success" });
			else
				Answer("platform", "init", new { code = 0, msg = "init failed: " + InitFailSetting + " is set" });
		}

		public void Invoke(string module, string func, Dictionary<string, object> args)
		{
			Record(module, func, args);
			if (module != "platform")
				return;
			switch (func)
			{
				case "login":
					Login();
					break;
				case "logout":
					Answer(module, func, new { code = 1, msg = "logout success" });
					break;
				case "exit":
					Answer(module, func, new { code = 105, msg = "no channel exit dialog" });
					break;
				case "exitGame":
					Answer(module, func, new { code = 1, msg = "exit game" });
					break;
				case "pay":
					Answer(module, func, new { code = 0, msg = "not paid: there is no payment here" });
					break;
			}
		}

		public bool InvokeBool(string module, string func, Dictionary<string, object> args)
		{
			Record(module, func, args);
			// The test platform has a logout, answered by Invoke("platform", "logout").
			return module == "platform" && func == "hasLogout";
		}

		public string InvokeString(string module, string func, Dictionary<string, object> args)
		{
			Record(module, func, args);
			if (module == "quareno" && func == "getValue" && args != null && args.ContainsKey("key"))
				return Environment.GetEnvironmentVariable("GAME_ATHENA_" + args["key"].ToString().ToUpperInvariant()) ?? string.Empty;
			return string.Empty;
		}

		private void Login()
		{
			string userId = Environment.GetEnvironmentVariable(UserIdSetting);
			if (!_initSucceeded)
			{
				Answer("platform", "login", new { code = 0, msg = "login failed: the SDK is not initialized" });
				return;
			}
			if (string.IsNullOrEmpty(userId))
			{
				Answer("platform", "login", new { code = 0, msg = "login failed: no test user, " + UserIdSetting + " is not set" });
				return;
			}
			string ticket = JsonSerializer.Serialize(new
			{
				osdk_game_id = Environment.GetEnvironmentVariable("GAME_ATHENA_OPGAMEID") ?? string.Empty,
				user_id = userId,
				osdk_user_id = userId,
			});
			Answer("platform", "login", new
			{
				code = 1,
				msg = "login success",
				data = new { osdk_ticket = Convert.ToBase64String(Encoding.UTF8.GetBytes(ticket)) },
			});
		}

		private static void Record(string module, string func, Dictionary<string, object> args)
		{
			Dictionary<string, object> copy = args == null ? null : new Dictionary<string, object>(args);
			Calls.Add(new Call { Module = module, Func = func, Args = copy });
			StringBuilder sb = new StringBuilder("[Athena] " + module + "." + func);
			if (copy != null)
			{
				foreach (var pair in copy)
					sb.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
			}
			Debug.Log(sb.ToString());
		}

		private void Answer(string module, string func, object result)
		{
			_pending.Add(JsonSerializer.Serialize(new { module, func, result = JsonSerializer.Serialize(result) }));
			EngineLoop.Updating -= Deliver;
			EngineLoop.Updating += Deliver;
		}

		// The native side's UnitySendMessage.
		private void Deliver()
		{
			string[] messages = _pending.ToArray();
			_pending.Clear();
			EngineLoop.Updating -= Deliver;
			foreach (string message in messages)
			{
				GameObject go = GameObject.Find(_gameObjectName);
				if (go == null)
				{
					Debug.LogWarning("SendMessage: object " + _gameObjectName + " not found!");
					continue;
				}
				go.SendMessage("CallBack", message);
			}
		}
	}
}

namespace AthenaSDKV4.Classes
{
	public class AndroidCallAthenaSDK
	{
		private static readonly AndroidCallAthenaSDK _instance = new AndroidCallAthenaSDK();

		public static AndroidCallAthenaSDK getInstance()
		{
			return _instance;
		}

		public void CallBack(string msg)
		{
			ICallBackManager manager = AthenaSDK.getInstance().callBackManager;
			using (JsonDocument doc = JsonDocument.Parse(msg))
			{
				JsonElement root = doc.RootElement;
				manager.OnCallBack(root.GetProperty("module").GetString(), root.GetProperty("func").GetString(), root.GetProperty("result").GetString());
			}
		}
	}
}
