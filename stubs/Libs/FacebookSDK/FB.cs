// Stand-in for the Facebook SDK for Unity (Facebook.Unity: FB, AccessToken, IResult, ILoginResult).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public string UserId { get; private set; }

		internal AccessToken(string userId)
		{
			UserId = userId;
		}
	}

	// Sign-in logs in the local test user named by the setting GAME_FB_USER_ID and fails when none is
	// set. Answers come back on the next frame of the player loop, as the SDK's do.
	public static class FB
	{
		public const string UserIdSetting = "GAME_FB_USER_ID";

		private static readonly List<Action> _pending = new List<Action>();

		static FB()
		{
			EngineLoop.Resetting += () => _pending.Clear();
		}

		public static void Init(InitDelegate onInitComplete = null)
		{
			Answer(() =>
			{
				if (onInitComplete != null)
					onInitComplete();
			});
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			string userId = Environment.GetEnvironmentVariable(UserIdSetting);
			LoginResult result;
			if (string.IsNullOrEmpty(userId))
			{
				string error = "No test user: the setting " + UserIdSetting + " is not set";
				result = new LoginResult(error, JsonSerializer.Serialize(new { error }), null);
			}
			else
			{
				string raw = JsonSerializer.Serialize(new { user_id = userId, permissions = string.Join(",", permissions ?? new string[0]) });
				result = new LoginResult(null, raw, new AccessToken(userId));
			}
			Answer(() =>
			{
				if (callback != null)
					callback(result);
			});
		}

		// The test user's session is held nowhere, so there is nothing to end.
		public static void LogOut()
		{
		}

		private static void Answer(Action answer)
		{
			_pending.Add(answer);
			EngineLoop.Updating -= Deliver;
			EngineLoop.Updating += Deliver;
		}

		private static void Deliver()
		{
			Action[] answers = _pending.ToArray();
			_pending.Clear();
			EngineLoop.Updating -= Deliver;
			foreach (Action a in answers)
				a();
		}

		private class LoginResult : ILoginResult
		{
			public string Error { get; private set; }
			public bool Cancelled { get { return false; } }
			public string RawResult { get; private set; }
			public AccessToken AccessToken { get; private set; }

			public LoginResult(string error, string rawResult, AccessToken token)
			{
				Error = error;
				RawResult = rawResult;
				AccessToken = token;
			}
		}
	}
}
