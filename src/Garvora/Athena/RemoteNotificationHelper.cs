/*
 * Two calls into the Athena SDK's notification module. Registering passes null as its argument
 * dictionary, and binding sends one entry, the user ID under "userId".
 */
using System.Collections.Generic;
using AthenaSDKV4;

namespace Garvora.Athena
{
	/// <summary>
	/// 远端推送：初始化成功后注册，登录后绑定用户
	/// </summary>
	public static class RemoteNotificationHelper
	{
		public static void RegisterRemoteNotificatin()
		{
			AthenaSDK.getInstance().Invoke(AthenaSDKNotification.MODULE_NAME, AthenaSDKNotification.FUNC_REGISTER_REMOTE_NOTIFICATION, null);
		}

		public static void BindUser(string userId)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("userId", userId);
			AthenaSDK.getInstance().Invoke(AthenaSDKNotification.MODULE_NAME, AthenaSDKNotification.FUNC_BIND_USER, dict);
		}
	}
}
