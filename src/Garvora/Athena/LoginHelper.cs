/*
 * Wraps platform calls on the AthenaSDK singleton for login, role reporting, logout, the home and
 * login pages, and exiting. CreateRole, EnterGame and LevelUp send the same role fields.
 * CreateRole fixes level at 1 and uses role_reg_time, while the other two read the current level
 * from UserInfoManager and the stored USER_REG_TIME for osdk_user_id, falling back to
 * role_reg_time. The remaining calls pass no payload, and HasLogout returns the SDK's boolean
 * reply.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using Garvora.UI;
using LitJson;
using AthenaSDKV4;
using PelviRio;

namespace Garvora.Athena
{
	public static class LoginHelper
	{
		public static bool ShouldExit = false;

		public static void Login()
		{
			AthenaSDK.getInstance().Invoke("platform", "login", null);
		}

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds to nearest, so 90.6
        /// elapsed seconds gives "91".
        /// </summary>
        private static string getTimeSpan()
        {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        public static void CreateRole()
        {
			// Dictionary.Add throws on a repeated key, so each field name must appear only once in
			// these payloads.
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("role_id", AthenaVariable.role_id);
			dict.Add("role_name", AthenaVariable.role_name);
			dict.Add("level", 1);
			dict.Add("vip_grade", 0);
			dict.Add("server_id", Config.ServerId);
			// opSid carries the same value as server_id.
			dict.Add("opSid", Config.ServerId);
			dict.Add("server_name", Config.ServerName);
			dict.Add("roleCreateTime", AthenaVariable.role_reg_time);
			AthenaSDK.getInstance().Invoke("platform", "createRole", dict);
        }

        public static void EnterGame()
        {
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("role_id", AthenaVariable.role_id);
			dict.Add("role_name", AthenaVariable.role_name);
			// Needs UserInfoManager.Instance.Info to exist when called.
			dict.Add("level", UserInfoManager.Instance.Info.Level);
			dict.Add("vip_grade", 0);
			dict.Add("server_id", Config.ServerId);
			dict.Add("opSid", Config.ServerId);
			dict.Add("server_name", Config.ServerName);
            dict.Add("roleCreateTime", TalbeDex.RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "USER_REG_TIME", AthenaVariable.role_reg_time));
			AthenaSDK.getInstance().Invoke("platform", "enterGame", dict);
        }

        public static void LevelUp()
        {
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("role_id", AthenaVariable.role_id);
			dict.Add("role_name", AthenaVariable.role_name);
			dict.Add("level", UserInfoManager.Instance.Info.Level);
			dict.Add("vip_grade", 0);
			dict.Add("server_id", Config.ServerId);
			dict.Add("opSid", Config.ServerId);
			dict.Add("server_name", Config.ServerName);
            dict.Add("roleCreateTime", TalbeDex.RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "USER_REG_TIME", AthenaVariable.role_reg_time));
			AthenaSDK.getInstance().Invoke("platform", "levelUp", dict);
        }

        public static void Logout()
        {
			AthenaSDK.getInstance().Invoke("platform", "logout", null);
        }

        public static bool HasLogout()
        {
			return AthenaSDK.getInstance().InvokeBool("platform", "hasLogout", null);
        }

        public static void OpenLoginPage()
        {
			AthenaSDK.getInstance().Invoke("platform", "openLoginPage", null);
        }

        public static void OpenHomePage()
        {
			AthenaSDK.getInstance().Invoke("platform", "openHomePage", null);
        }

        /// <summary>
        /// Calls the platform function "exit", while ExitGame calls "exitGame".
        /// </summary>
        public static void TryExit()
        {
			AthenaSDK.getInstance().Invoke("platform", "exit", null);
        }

        public static void ExitGame()
        {
			AthenaSDK.getInstance().Invoke("platform", "exitGame", null);
        }

		/// <summary>
		/// Event object carrying whether login succeeded.
		/// </summary>
		public class LoginEndEvent : CitrusGameEvent
		{
			public bool isSuccess;
			public LoginEndEvent (bool success)
			{
				isSuccess = success;
			}
		}
	}
}
