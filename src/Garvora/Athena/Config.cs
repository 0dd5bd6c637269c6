/*
 * Holds the names and fixed values used for BA analytics events sent through the Athena SDK.
 * EventFieldMap is built once in the static constructor. It lists, for each event name, the field
 * names that event carries, using the same strings as BAEventName and BAField. OpGameId and OpId
 * come from the SDK on first read, while ServerId and ServerName come from GameSetting by the
 * current address index. Each of these four is cached in a static field. The ROLE_ and
 * PAY_CURRENCY constants supply fixed field values.
 */
namespace Garvora.Athena
{
    using AthenaSDKV4;
    using PelviRio;
    using System.Collections.Generic;
    using UnityEngine;

    public static class Config
    {
        /// <summary>
        /// null means not fetched yet. Each getter fills its field on first read and returns the
        /// cached value after that.
        /// </summary>
        private static string _opGameId = null;
        private static string _opId = null;
        private static string _serverId = null;
        private static string _serverName = null;
        /// <summary>
        /// Maps event name to its list of field names. exitGame has no entry, unlike every other
        /// BAEventName value.
        /// </summary>
        public static Dictionary<string, List<string>> EventFieldMap;
        public const int ROLE_CAREER = 0;
        public const string ROLE_UNION_ID = "G0";
        public const int ROLE_TYPE = 1;
        public const int ROLE_VIP = 0;
        public const int ROLE_LEVEL = 1;
        public const int ROLE_PAID = 0;
        public const int ROLE_EXP = 0;
        public const string PAY_CURRENCY = "USD";

        /// <summary>
        /// Runs before the first use of Config, so EventFieldMap is filled before any getter or
        /// lookup.
        /// </summary>
        static Config()
        {
            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            // enterGame carries the widest role snapshot: identity, level, VIP, union ID,
            // registration time, paid state, experience, energy, and the diamond, blackdiamond and
            // money fields.
            dictionary["enterGame"] = new List<string> { 
                "osdk_user_id", "opgame_id", "server_id", "role_id", "role_type", "role_name", "role_career", "level", "role_vip", "role_unionid",
                "op_id", "role_regtime", "role_paid", "role_exp", "role_energy", "diamond", "blackdiamond", "money"
             };
            dictionary["logout"] = new List<string> { "osdk_user_id", "online_time", "op_id" };
            dictionary["missionBegin"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "mission_id", "op_id" };
            dictionary["missionEnd"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "mission_id", "b_value", "cause", "duration", "op_id" };
            // pay lists 23 fields. It mixes order fields (order_id, source, pay_money, currency,
            // pay_type, pay_discount, pay_itemid, pay_diamond) with role fields. pay_itemid
            // matches the value the pay-status handler stores in AthenaVariable.pay_itemid.
            dictionary["pay"] = new List<string> { 
                "osdk_user_id", "server_id", "role_id", "level", "order_id", "source", "pay_money", "currency", "money", "pay_type",
                "opgame_id", "role_type", "role_name", "role_career", "role_vip", "role_regtime", "role_paid", "diamond", "blackdiamond", "pay_discount",
                "pay_itemid", "pay_diamond", "op_id"
             };
            // payConsume, goodsConsume and rewards share item, price and number. goodsConsume adds
            // rs_behavior, and rewards adds both rs_behavior and trigger.
            dictionary["payConsume"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "item", "price", "number", "op_id" };
            dictionary["goodsConsume"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "item", "price", "number", "rs_behavior", "op_id" };
            dictionary["rewards"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "item", "price", "number", "rs_behavior", "trigger", "op_id" };
            // levelUp records start_level and end_level in place of level.
            dictionary["levelUp"] = new List<string> { "osdk_user_id", "server_id", "role_id", "end_level", "start_level", "op_id" };
            // custom pairs an event_id with an event_map.
            dictionary["custom"] = new List<string> { "osdk_user_id", "server_id", "role_id", "level", "event_id", "event_map", "op_id" };
            EventFieldMap = dictionary;
        }

        public static string OpGameId
        {
            get
            {
                // A value is cached only when the SDK returns non-null. A null result means the
                // next read asks the SDK again.
                if (_opGameId == null)
                {
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    map.Add("key", "opgameid");
                    // Asks the SDK's quareno module for the value stored under key opgameid.
                    _opGameId = AthenaSDK.getInstance().InvokeString("quareno", "getValue", map);
                }
                Debug.Log("OpGameId: " + _opGameId);
                return _opGameId;
            }
        }

        public static string OpId
        {
            get
            {
                if (_opId == null)
                {
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    map.Add("key", "opid");
                    // Same lookup as OpGameId, using key opid.
                    _opId = AthenaSDK.getInstance().InvokeString("quareno", "getValue", map);
                }
                Debug.Log("OpId: " + _opId);
                return _opId;
            }
        }

        public static string ServerId
        {
            get
            {
                if (_serverId == null)
                {
                    // Takes column 0 of the row for the current address index. It is cached after
                    // the first read, so a later change of address index does not change the
                    // reported server ID.
                    int addressIndex = Singleton<GameSetting>.Instance.GetAddressIndex();
                    _serverId = GameSetting.ServerID[addressIndex, 0];
                }
                Debug.Log("ServerId: " + _serverId);
                return _serverId;
            }
        }

        public static string ServerName
        {
            get
            {
                if (_serverName == null)
                {
                    int addressIndex = Singleton<GameSetting>.Instance.GetAddressIndex();
                    // Read the same way as ServerId, but from the ServerName table. Unlike the
                    // other three getters, it logs nothing.
                    _serverName = GameSetting.ServerName[addressIndex, 0];
                }
                return _serverName;
            }
        }

        /// <summary>
        /// Event name strings. Each has a field list in EventFieldMap except EXIT_GAME.
        /// </summary>
        public static class BAEventName
        {
            public const string CUSTOM = "custom";
            public const string ENTER_GAME = "enterGame";
            public const string EXIT_GAME = "exitGame";
            public const string GOODS_COMSUME = "goodsConsume";
            public const string LEVEL_UP = "levelUp";
            public const string LOGOUT = "logout";
            public const string MISSION_BEGIN = "missionBegin";
            public const string MISSION_END = "missionEnd";
            public const string PAY = "pay";
            public const string PAY_CONSUME = "payConsume";
            public const string REWARDS = "rewards";
        }

        /// <summary>
        /// Field name strings as they appear in EventFieldMap's lists. The constant names differ
        /// from their strings, e.g. USER_ID is role_id, USER_GOLD is money and PAID is role_paid.
        /// </summary>
        public static class BAField
        {
            public const string BONUS_TRIGGER = "trigger";
            public const string BVALUE = "b_value";
            public const string CURRENCY = "currency";
            public const string END_LEVEL = "end_level";
            public const string EVENT_DATA = "event_map";
            public const string EVENT_ID = "event_id";
            public const string FAILED_REASON = "cause";
            public const string ITEM_AMOUNT = "number";
            public const string ITEM_ID = "item";
            public const string ITEM_PRICE = "price";
            public const string MISSION_DURATION = "duration";
            public const string MISSION_ID = "mission_id";
            public const string OP_GAME_ID = "opgame_id";
            public const string OP_ID = "op_id";
            public const string ORDER_ID = "order_id";
            public const string ORDER_SOURCE = "source";
            public const string ONLINE_TIME = "online_time";
            public const string OSDK_USER_ID = "osdk_user_id";
            public const string PAID = "role_paid";
            public const string PAY_DIAMOND = "pay_diamond";
            public const string PAY_DISCOUNT = "pay_discount";
            public const string PAY_ITEM_ID = "pay_itemid";
            public const string PAY_MONEY = "pay_money";
            public const string PAY_TYPE = "pay_type";
            public const string RS_BEHAVIOUR = "rs_behavior";
            public const string SERVER_ID = "server_id";
            public const string START_LEVEL = "start_level";
            public const string USER_BLACKDIAMOND = "blackdiamond";
            public const string USER_CAREER = "role_career";
            public const string USER_DIAMOND = "diamond";
            public const string USER_ENERGY = "role_energy";
            public const string USER_EXP = "role_exp";
            public const string USER_GOLD = "money";
            public const string USER_ID = "role_id";
            public const string USER_LEVEL = "level";
            public const string USER_NAME = "role_name";
            public const string USER_REG_TIME = "role_regtime";
            public const string USER_TYPE = "role_type";
            public const string USER_UNIONID = "role_unionid";
            public const string USER_VIP = "role_vip";
        }

        /// <summary>
        /// Module name for BA calls.
        /// </summary>
        public static class Module
        {
            public const string BA = "ba";
        }
    }
}
