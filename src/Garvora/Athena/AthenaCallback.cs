/*
 * Receives Athena SDK results as a module name, a function name and a JSON string, and dispatches
 * them through a lazily built two-level table of platform and push handlers. Login handling
 * decodes the SDK ticket into AthenaVariable, seeds per-user preferences on first login, and
 * reports ad and BA events for first open, retention days and entering the game. Payment handling
 * saves the order ID as the user's unhandled order, then polls the server's getPayStatus every 0.5
 * seconds until a final code arrives or 11 requests have gone out. The times counter and the last
 * request are shared across these calls. The outcome reaches Lua as an OnPayResult event. A
 * ReQueryPayStatusEvent restarts polling for the saved order.
 */
namespace Garvora.Athena
{
    using AthenaSDKV4;
    using Garvora.Construct;
    using Garvora.Lua;
    using PelviRio;
    using LitJson;
    using Protocol;
    using TalbeDex;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class AthenaCallback : ICallBackManager
    {
        /// <summary>
        /// Maps module name to function name to handler. It stays null until the first OnCallBack,
        /// when InitHandlers fills it.
        /// </summary>
        private Dictionary<string, Dictionary<string, Action<string>>> handlers;
        /// <summary>
        /// GetPayStatus compares times against the literal 11, which matches this value.
        /// </summary>
        private const int maxQueryTimes = 11;
        /// <summary>
        /// Order ID of the last accepted pay callback. OnPay ignores a later callback that carries
        /// the same ID.
        /// </summary>
        private string _orderId = string.Empty;
        /// <summary>
        /// Number of getPayStatus requests posted in the current polling round. It is reset to 0
        /// when a round ends with a final code, a failure or a timeout, and when a re-query starts.
        /// </summary>
        private int times;
        /// <summary>
        /// Last request passed to GetPayStatus. The 0.5-second retry in GetPayStatusHandler sends
        /// this same object again.
        /// </summary>
        private AthenaPayResult athenaPayResult;

        public AthenaCallback()
        {
            // Subscribes at construction so a re-query event can resume polling the saved
            // unhandled order at any time.
            CitrusEventManager.instance.AddListener<ReQueryPayStatusEvent>(new CitrusEventManager.EventDelegate<ReQueryPayStatusEvent>(this.OnReQueryPayStatusEvent), false);
        }

        private void GetPayStatus(AthenaPayResult apr)
        {
            Debug.Log((object) "GetPayStatus");
            Debug.Log((object) apr.OrderInfo.OrderId);
            this.athenaPayResult = apr;
            // times counts requests already posted. Starting from 0, calls post while times is 0
            // through 10, which is 11 requests. The next call finds 11, sends Lua a
            // PayQueryTimeout failure and resets the count. The saved unhandled order is kept, so
            // a later re-query can try again.
            if (this.times >= 11)
            {
                LuaTable table = LuaManager.Instance.NewTable(false);
                table.Set<string, bool>("Success", false);
                table.Set<string, string>("Message", TranslateManager.Instance.Translate("PayQueryTimeout"));
                LuaManager.FireLuaEvent("OnPayResult", table);
                LuaManager.SafeDisposeLuaTable(ref table);
                this.times = 0;
            }
            else
            {
                this.times++;
                // GetPayStatusHandler receives the reply and decides whether to schedule another
                // call of this method.
                NetworkManager.Instance.PostMessage(apr, "getPayStatus", new NetworkManager.OnReceiveData(this.GetPayStatusHandler), true);
            }
        }

        private void GetPayStatusHandler(PostResponseType responseType, byte[] data)
        {
            // flag means poll again. It stays true for any non-OK transport response and for any
            // return code outside the final list below.
            bool flag = true;
            Debug.LogWarning("GetPayStatusHandler " + responseType);
            if (responseType == PostResponseType.ResponseOK)
            {
                ResponseAPayResult result = ResponseAPayResult.Parser.ParseFrom(data);
                // A success code that comes without order details is rewritten as PayInvalid. It
                // therefore ends polling with the PayOrderInvalid message instead of reading a
                // missing order.
                if ((result.OrderInfo == null) && (result.ReturnCode == Code.Ok))
                {
                    result.ReturnCode = Code.PayInvalid;
                }
                // A reply about a different order than the saved unhandled one stops polling, and
                // Lua is not told anything.
                if ((result.OrderInfo != null) && (result.OrderInfo.OrderId != SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId))
                {
                    flag = false;
                }
                else
                {
                    LuaTable table = LuaManager.Instance.NewTable(false);
                    // Ok, PayArchieved and PayInvalid are final: they clear the saved order,
                    // notify Lua and end polling. Any other code keeps flag true, and the table is
                    // disposed without being fired.
                    List<Code> list = new List<Code> {
                        Code.Ok,
                        Code.PayArchieved,
                        Code.PayInvalid
                    };
                    if (list.Contains(result.ReturnCode))
                    {
                        flag = false;
                        SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId = string.Empty;
                        SimpleSingleton<UserInfoManager>.Instance.SaveData();
                        if (result.ReturnCode != Code.Ok)
                        {
                            table.Set<string, bool>("Success", false);
                            if (result.ReturnCode == Code.PayArchieved)
                            {
                                table.Set<string, string>("Message", TranslateManager.Instance.Translate("PayOrderAlreadyHandled"));
                            }
                            else
                            {
                                table.Set<string, string>("Message", TranslateManager.Instance.Translate("PayOrderInvalid"));
                            }
                        }
                        else
                        {
                            table.Set<string, bool>("Success", true);
                            table.Set<string, string>("OrderId", result.OrderInfo.OrderId);
                            // The SDK product ID is mapped back to the game's buy ID through the
                            // shop sheet. That buy ID goes to Lua and to
                            // AthenaVariable.pay_itemid, which the BA pay event uses.
                            string buyIdBySdkSku = SimpleSingleton<ConfManager>.Instance.LoadShopInfoSheet().GetBuyIdBySdkSku(result.OrderInfo.ProductId);
                            table.Set<string, string>("ProductId", buyIdBySdkSku);
                            table.Set<string, int>("Amount", result.OrderInfo.Amount);
                            // PAID is read before it is set below. SendEventPay and the first-pay
                            // check therefore both see the state from before this payment.
                            bool flag2 = RoninPlayerPref.GetBool(AthenaVariable.osdk_user_id, "PAID", false);
                            string str2 = RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "USER_REG_TIME", string.Empty);
                            AthenaVariable.pay_itemid = buyIdBySdkSku;
                            GarvoraBAHelper.SendEventPay(result, flag2, str2);
                            AdHelper.ReportEvent("ad_pay", new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("event_value", result.OrderInfo.Amount.ToString()) });
                            // ad_firstpay is reported once per osdk_user_id, guarded by the saved
                            // PAID flag.
                            if (!flag2)
                            {
                                AdHelper.ReportEvent("ad_firstpay", new KeyValuePair<string, string>[0]);
                                RoninPlayerPref.SaveBool(AthenaVariable.osdk_user_id, "PAID", true);
                            }
                        }
                        LuaManager.FireLuaEvent("OnPayResult", table);
                        // Resetting here gives the next purchase a full round of 11 requests.
                        this.times = 0;
                    }
                    LuaManager.SafeDisposeLuaTable(ref table);
                }
            }
            if (flag)
            {
                // Retries after 0.5 seconds with the last stored request. GetPayStatus then either
                // posts again or reports the timeout.
                UnityTimer.Start(null, 0.5f, new Callback(() => this.GetPayStatus(this.athenaPayResult)));
            }
        }

        private void InitHandlers()
        {
            // Built once; later calls do nothing. Every registration passes overwrite false, so if
            // a name were registered twice, the first handler would be kept.
            if (this.handlers == null)
            {
                this.handlers = new Dictionary<string, Dictionary<string, Action<string>>>();
                this.RegisterHandler("platform", "init", new Action<string>(this.OnInit), false);
                this.RegisterHandler("platform", "login", new Action<string>(this.OnLogin), false);
                this.RegisterHandler("platform", "logout", new Action<string>(this.OnLogout), false);
                this.RegisterHandler("platform", "exit", new Action<string>(this.OnExit), false);
                this.RegisterHandler("platform", "exitGame", new Action<string>(this.OnExitGame), false);
                this.RegisterHandler("platform", "pay", new Action<string>(this.OnPay), false);
                this.RegisterHandler("platform", "payOrderId", new Action<string>(this.OnPayOrderId), false);
                this.RegisterHandler("platform", "otherFunction", new Action<string>(this.OnCallSpecial), false);
                this.RegisterHandler("push", "receiveRemoteNotification", new Action<string>(this.OnRecReomoteNotification), false);
                this.RegisterHandler("push", "receiveLocalNotification", new Action<string>(this.OnRecLocalNotification), false);
                this.RegisterHandler("push", "addLocalNotifcation", new Action<string>(this.OnAddLocalNotification), false);
                this.RegisterHandler("push", "fetchLocalNotification", new Action<string>(this.OnFetchLocalNotification), false);
            }
        }

        public void OnCallBack(string moduleName, string funcName, string result)
        {
            this.InitHandlers();
            Debug.Log((object) "---------------Athena CallBack ---------------------");
            Debug.Log((object) ("moduleName:" + moduleName));
            Debug.Log((object) ("funcName:" + funcName));
            Debug.Log((object) ("result:" + result));
            // A call for an unregistered module or function, or one with a null handler, is
            // dropped without error.
            if (this.handlers.ContainsKey(moduleName) && this.handlers[moduleName].ContainsKey(funcName))
            {
                Action<string> action = this.handlers[moduleName][funcName];
                if (action != null)
                {
                    action(result);
                }
            }
        }

        public void OnException(int code, string msg)
        {
            Debug.Log((object) "---------------Athena execptionCallBack ---------------------");
            Debug.Log((object) ("execption code:" + code));
            Debug.Log((object) ("execption msg:" + msg));
        }

        private void OnExit(string result)
        {
            Debug.Log((object) "---------------Athena exitCallBack ---------------------");
            // Result code 0x69 opens the game's exit prompt through KeypadManager. Any other code
            // sends the BA exit event and sets LoginHelper.ShouldExit; nothing quits here
            // directly.
            if (((int) JsonMapper.ToObject(result)["code"]) == 0x69)
            {
                Singleton<KeypadManager>.Instance.ShowExit();
            }
            else
            {
                Debug.Log((object) "Calling Application.Quit()");
                GarvoraBAHelper.SendEventExitGame();
                LoginHelper.ShouldExit = true;
            }
        }

        private void OnExitGame(string result)
        {
            Debug.Log((object) "---------------Athena exitCallBack ---------------------");
            int num = (int) JsonMapper.ToObject(result)["code"];
        }

        private void OnFakePay(FakePayEvent fakePayEvent)
        {
            // Runs a prepared result string through the same parsing, duplicate check and polling
            // as a real SDK pay callback.
            this.OnPay(fakePayEvent.payResult);
        }

        private void OnFetchLocalNotification(string result)
        {
            Debug.Log((object) "---------------Athena fetchLocalNotificationCallBack ---------------------");
            JsonData data = JsonMapper.ToObject(result);
            // Code 1 means a notification was found. Its data object is serialized and parsed
            // again before identifier and alertBody are read; other codes log the SDK message.
            if (((int) data["code"]) == 1)
            {
                JsonData data2 = JsonMapper.ToObject(JsonMapper.ToJson((JsonData) data["data"]));
                Debug.Log((object) ("data exist, identifier: " + data2["identifier"].ToString() + " content: " + data2["alertBody"].ToString()));
            }
            else
            {
                Debug.Log((object) ("Fetch Failed, Error:" + data["msg"]));
            }
        }

        private void OnInit(string result)
        {
            Debug.Log((object) "--------------- Athena initCallBack ---------------------");
            int num = (int) JsonMapper.ToObject(result)["code"];
            // isInited is set for any result so waiting code can continue. Only code 1 marks
            // success and registers for remote notifications.
            InitHelper.isInited = true;
            if (num == 1)
            {
                InitHelper.isInitedSuccess = true;
                RemoteNotificationHelper.RegisterRemoteNotificatin();
            }
            else
            {
                InitHelper.isInitedSuccess = false;
            }
        }

        private void OnLogin(string result)
        {
            Debug.Log((object) "---------------Athena loginCallBack ---------------------");
            JsonData data = JsonMapper.ToObject(result);
            Debug.Log(data.ToString());
            int num = (int) data["code"];
            string str = data["msg"].ToString();
            // A code other than 1, or a ticket that reads as null, raises LoginEndEvent(false) and
            // leaves saved preferences and AthenaVariable untouched.
            if (num == 1)
            {
                JsonData data2 = JsonMapper.ToObject(JsonMapper.ToJson((JsonData) data["data"]));
                if (data2["osdk_ticket"] != null)
                {
                    // The ticket is Base64 text of a JSON object holding osdk_game_id, user_id and
                    // osdk_user_id. Role ID and role name are both set to osdk_user_id.
                    string str3 = StringUtil.Base64ToCommonString(data2["osdk_ticket"].ToString());
                    Debug.Log("base64 to common:" + str3);
                    AthenaVariable.osdk_game_id = JsonMapper.ToObject(str3)["osdk_game_id"].ToString();
                    AthenaVariable.user_id = JsonMapper.ToObject(str3)["user_id"].ToString();
                    AthenaVariable.osdk_user_id = JsonMapper.ToObject(str3)["osdk_user_id"].ToString();
                    AthenaVariable.role_id = AthenaVariable.osdk_user_id;
                    AthenaVariable.role_name = AthenaVariable.osdk_user_id;
                    string str4 = RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "USER_REG_TIME", string.Empty);
                    // No saved registration time marks the first login seen for this osdk_user_id.
                    // It seeds the preferences with PAID false, RETENTION_DAYS 1 and today's date,
                    // and reports ad_open, ad_login and ad_createrole once.
                    if (string.IsNullOrEmpty(str4))
                    {
                        DateTime now = DateTime.Now;
                        str4 = now.ToString("yyyy-MM-dd HH:mm:ss");
                        RoninPlayerPref.SaveString(AthenaVariable.osdk_user_id, "USER_REG_TIME", str4);
                        RoninPlayerPref.SaveBool(AthenaVariable.osdk_user_id, "PAID", false);
                        RoninPlayerPref.SaveInt(AthenaVariable.osdk_user_id, "RETENTION_DAYS", 1);
                        RoninPlayerPref.SaveString(AthenaVariable.osdk_user_id, "LAST_LOGIN_GAME_TIME", DateTime.Today.ToString("yyyy-MM-dd"));
                        AdHelper.ReportEvent("ad_open", new KeyValuePair<string, string>[0]);
                        AdHelper.ReportEvent("ad_login", new KeyValuePair<string, string>[0]);
                        AdHelper.ReportEvent("ad_createrole", new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("event_value", AthenaVariable.osdk_user_id) });
                    }
                    string str5 = RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "LAST_LOGIN_GAME_TIME", string.Empty);
                    DateTime date = new DateTime();
                    // RETENTION_DAYS counts distinct login days, not days since registration. For
                    // example, a first login saves 1 and today's date. Signing in again the same
                    // day gives a difference of 0 and adds nothing, while any later day makes it 2
                    // and reports ad_2retention. An unparsable saved date skips the increment.
                    if (DateTime.TryParse(str5, out date) && ((DateTime.Today - date).Days > 0))
                    {
                        int num2 = RoninPlayerPref.GetInt(AthenaVariable.osdk_user_id, "RETENTION_DAYS", 1);
                        num2++;
                        RoninPlayerPref.SaveInt(AthenaVariable.osdk_user_id, "RETENTION_DAYS", num2);
                        for (int i = 0; i < AdHelper.Days.Length; i++)
                        {
                            if (AdHelper.Days[i] == num2)
                            {
                                AdHelper.ReportEvent($"ad_{AdHelper.Days[i]}retention", new KeyValuePair<string, string>[0]);
                            }
                        }
                    }
                    // Saved after the check, so only the first login of each calendar day counts.
                    RoninPlayerPref.SaveString(AthenaVariable.osdk_user_id, "LAST_LOGIN_GAME_TIME", DateTime.Today.ToString("yyyy-MM-dd"));
                    bool flag = RoninPlayerPref.GetBool(AthenaVariable.osdk_user_id, "PAID", false);
                    // The role and enter-game calls and notification binding run before
                    // LoginEndEvent(true) is raised. Its listeners therefore see AthenaVariable
                    // already filled.
                    LoginHelper.CreateRole();
                    LoginHelper.EnterGame();
                    LoginHelper.LevelUp();
                    GarvoraBAHelper.SetEnterGameInfo(str4, flag);
                    RemoteNotificationHelper.BindUser(AthenaVariable.osdk_user_id);
                    CitrusEventManager.instance.Raise<LoginHelper.LoginEndEvent>(new LoginHelper.LoginEndEvent(true));
                }
                else
                {
                    CitrusEventManager.instance.Raise<LoginHelper.LoginEndEvent>(new LoginHelper.LoginEndEvent(false));
                }
            }
            else
            {
                CitrusEventManager.instance.Raise<LoginHelper.LoginEndEvent>(new LoginHelper.LoginEndEvent(false));
            }
        }

        private void OnLogout(string result)
        {
            Debug.Log((object) "---------------Athena logoutCallBack ---------------------");
            if (((int) JsonMapper.ToObject(result)["code"]) == 1)
            {
            }
        }

        private void OnPay(string result)
        {
            Debug.Log((object) "---------------Athena payCallBack ---------------------");
            JsonData data = JsonMapper.ToObject(result);
            int num = (int) data["code"];
            data["msg"].ToString();
            if (num == 1)
            {
                JsonData data2 = JsonMapper.ToObject(JsonMapper.ToJson((JsonData) data["data"]));
                string str = data2["orderId"].ToString();
                string str2 = data2["productId"].ToString();
                string str3 = data2["amount"].ToString();
                AthenaPayResult result2 = new AthenaPayResult();
                PayOrder order = new PayOrder();
                string orderId = str;
                // The same order ID as the last accepted callback is logged and ignored, so one
                // purchase starts only one polling round.
                if (this._orderId == orderId)
                {
                    Debug.LogWarning("订单成功回调重复！");
                }
                else
                {
                    this._orderId = orderId;
                    order.OrderId = this._orderId;
                    // The order is saved as unhandled before polling starts. A
                    // ReQueryPayStatusEvent after a timeout can then query it again.
                    SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId = this._orderId;
                    SimpleSingleton<UserInfoManager>.Instance.SaveData();
                    order.ProductId = str2;
                    // int.Parse throws if amount is not an integer string, and this happens before
                    // any request is sent.
                    order.Amount = int.Parse(str3);
                    result2.OrderInfo = order;
                    this.GetPayStatus(result2);
                }
            }
            else
            {
                Debug.Log("AthenaSDKConstants.FAILED");
                // A failed or cancelled payment sends Lua PayFailedOrCanceled, resets the query
                // counter and clears the saved order.
                LuaTable table = LuaManager.Instance.NewTable(false);
                table.Set<string, bool>("Success", false);
                table.Set<string, string>("Message", TranslateManager.Instance.Translate("PayFailedOrCanceled"));
                LuaManager.FireLuaEvent("OnPayResult", table);
                LuaManager.SafeDisposeLuaTable(ref table);
                this.times = 0;
                SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId = string.Empty;
                SimpleSingleton<UserInfoManager>.Instance.SaveData();
            }
        }

        private void OnPayOrderId(string result)
        {
            Debug.Log((object) "---------------Athena payOrderIdCallBack ---------------------");
            JsonData data = JsonMapper.ToObject(result);
            int num = (int) data["code"];
            data["msg"].ToString();
            if (num == 1)
            {
                JsonData data2 = JsonMapper.ToObject(JsonMapper.ToJson((JsonData) data["data"]));
                string str = data2["orderId"].ToString();
                // Saves the reported order ID as unhandled without starting a status query.
                SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId = str;
                SimpleSingleton<UserInfoManager>.Instance.SaveData();
            }
        }

        private void OnReQueryPayStatusEvent(ReQueryPayStatusEvent e)
        {
            // Resetting gives the re-query a full round of 11 requests, even after an earlier
            // timeout.
            this.times = 0;
            string unhandledOrderId = SimpleSingleton<UserInfoManager>.Instance.Info.UnhandledOrderId;
            // With no saved order, Lua gets a PayOrderInvalid failure and no request is sent.
            if (string.IsNullOrEmpty(unhandledOrderId))
            {
                LuaTable table = LuaManager.Instance.NewTable(false);
                table.Set<string, string>("Message", TranslateManager.Instance.Translate("PayOrderInvalid"));
                table.Set<string, bool>("Success", false);
                LuaManager.FireLuaEvent("OnPayResult", table);
                LuaManager.SafeDisposeLuaTable(ref table);
            }
            else
            {
                // The request carries only the order ID; product and amount stay unset.
                AthenaPayResult apr = new AthenaPayResult {
                    OrderInfo = new PayOrder()
                };
                apr.OrderInfo.OrderId = unhandledOrderId;
                this.GetPayStatus(apr);
            }
        }

        private void OnRecLocalNotification(string result)
        {
            Debug.Log((object) "---------------Athena receiveLocalNotificationCallBack ---------------------");
            Debug.Log((object) ("receive local notification: " + result));
        }

        private void OnRecReomoteNotification(string result)
        {
            Debug.Log((object) "---------------Athena recRemoteNotificationCallBack ---------------------");
            Debug.Log((object) ("receive remote notification: " + result));
        }

        private void OnAddLocalNotification(string result)
        {
            Debug.Log((object) "---------------Athena addLocalNotificationCallBack ---------------------");
            JsonData data = JsonMapper.ToObject(result);
            int num = (int) data["code"];
            if (num == 1)
            {
                Debug.Log((object) "Add Local Notification Success");
            }
            else
            {
                // Code -2 means a notification with that identifier already exists, and the
                // identifier is logged. Other failure codes log the SDK message.
                if (num != -2)
                {
                    Debug.Log((object) ("Add Local Notification Failed, Error:" + data["msg"].ToString()));
                }
                else
                {
                    JsonData data2 = JsonMapper.ToObject(JsonMapper.ToJson((JsonData) data["data"]));
                    string str = data2["identifier"].ToString();
                    Debug.Log((object) ("exist identifier: " + str));
                }
                return;
            }
        }

        private void OnCallSpecial(string result)
        {
            Debug.Log((object) "---------------Athena callSpecialCallBack ---------------------");
            if (((int) JsonMapper.ToObject(result)["code"]) == 1)
            {
            }
        }

        /// <summary>
        /// Creates the module's inner table on first use. A function name that is already present
        /// keeps its handler unless overwrite is true.
        /// </summary>
        private void RegisterHandler(string moduleName, string funcName, Action<string> handler, bool overwrite = false)
        {
            if (!this.handlers.ContainsKey(moduleName))
            {
                this.handlers.Add(moduleName, new Dictionary<string, Action<string>>());
            }
            Dictionary<string, Action<string>> dictionary = this.handlers[moduleName];
            if (!dictionary.ContainsKey(funcName))
            {
                dictionary.Add(funcName, handler);
            }
            else if (overwrite)
            {
                dictionary[funcName] = handler;
            }
        }
    }

    /// <summary>
    /// Carries no data; the handler reads the order ID from UserInfoManager.
    /// </summary>
    public class ReQueryPayStatusEvent : CitrusGameEvent
    {
    }
}
