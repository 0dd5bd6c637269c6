/*
 * Packs notification settings into a string-keyed dictionary and passes it to the Athena SDK's
 * notification module, naming the function to call. Adding and deleting refer to the same
 * notification by its integer identifier.
 */
using System.Collections.Generic;
using AthenaSDKV4;

namespace Garvora.Athena
{
	/// <summary>
	/// 本地通知：按编号添加或删除
	/// </summary>
	public static class LocalNotificationHelper
	{
		public static void AddLocalNotifcation(int identifier, string title, string body, int badge, int delaySeconds, int repeatInterval, int priority)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			// The keys are the names the SDK call receives. The body goes under "alertBody" and
			// delaySeconds under "delay".
			dict.Add("identifier", identifier);
			dict.Add("title", title);
			dict.Add("alertBody", body);
			dict.Add("badge", badge);
			dict.Add("delay", delaySeconds);
			dict.Add("repeatInterval", repeatInterval);
			dict.Add("priority", priority);
			AthenaSDK.getInstance().Invoke(AthenaSDKNotification.MODULE_NAME, AthenaSDKNotification.FUNC_ADD_LOCAL_NOTIFICATION, dict);
		}

		public static void DeleteLocalNotification(int identifier)
		{
			// Deleting sends only the identifier given to AddLocalNotifcation.
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("identifier", identifier);
			AthenaSDK.getInstance().Invoke(AthenaSDKNotification.MODULE_NAME, AthenaSDKNotification.FUNC_DELETE_LOCAL_NOTIFICATION, dict);
		}
	}
}
