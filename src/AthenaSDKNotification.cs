/*
 * Holds string constants for a notification module: the module name and the function names for
 * registering remote push, binding a user, adding, fetching and deleting local notifications, and
 * receiving local or remote notifications. The class has no behaviour of its own.
 */
using UnityEngine;
using AthenaSDKV4;
using LitJson;

public class AthenaSDKNotification {

	// 模块名
	public const string MODULE_NAME = "push";

	// 初始化推送
	public const string FUNC_REGISTER_REMOTE_NOTIFICATION = "registerPush";
	// 绑定userId
	public const string FUNC_BIND_USER = "bindUser";

	// 注册本地通知
	public const string FUNC_ADD_LOCAL_NOTIFICATION = "addLocalNotifcation";
	// 获取本地通知
	public const string FUNC_FETCH_LOCAL_NOTIFICATION = "fetchLocalNotification";
	// 删除某个本地通知
	public const string FUNC_DELETE_LOCAL_NOTIFICATION = "deleteLocalNotification";
	// 删除所有本地通知
	public const string FUNC_DELETE_ALL_LOCAL_NOTIFICATION = "deleteAllLocalNotifications";
	// 应用接收本地通知回调消息
	public const string FUNC_RECEIVE_LOCAL_NOTIFICATION = "receiveLocalNotification";
	// 应用接收远端通知回调消息
	public const string FUNC_RECEIVE_REMOTE_NOTIFICATION = "receiveRemoteNotification";
}
