/*
 * Builds analytics events from shared static dictionaries and hands them to the AthenaSDK
 * singleton under the "ba" module. Callers first store fields with SetEventData, then call a named
 * tracker. TrackEvent looks up that event's key list in Config.EventFieldMap, copies only those
 * fields out of EventData, turns non-null values into strings and sends the copy. Custom events
 * put their own string-converted map into EventData as event_map and go out as the "custom" event.
 * EventData lasts for the whole session, so a field keeps its last value across events until
 * something overwrites it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalbeDex;
using AthenaSDKV4;
using Garvora;
using Garvora.Construct;

namespace Garvora.Athena
{
	public class AthenaVariable
	{
		public static string osdk_game_id;
		public static string osdk_user_id = string.Empty;
		public static string user_id;
		public static string role_id;
		public static string role_name;
		public static string role_reg_time = "2018-01-01 00:00:00";
		public static int paid = 0;
		public static int pay_type = 1;
		public static int energy = 0;
		public static int diamond = 0;
		public static int blackdiamond = 0;
		public static int money = 0;
		public static int pay_discount = 1;
		public static string pay_itemid = string.Empty;
		public static int pay_diamond = 10;
	}

	public static class BAHelper
	{


		/// <summary>
		/// Fills defaults once. Values read here from AthenaVariable and Config are not read again,
		/// so later changes to them reach events only through SetEventData.
		/// </summary>
		private static void Init()
		{
			if (IsInited)
			{
				return;
			}

			// Looked up under the current osdk_user_id, so Init must first run after that id is
			// set. A missing or empty stored time falls back to role_reg_time.
			string userRegTime = RoninPlayerPref.GetString(AthenaVariable.osdk_user_id, "USER_REG_TIME", string.Empty);
			if (string.IsNullOrEmpty(userRegTime))
			{
				userRegTime = AthenaVariable.role_reg_time;
			}

			EventData["opgame_id"] = Config.OpGameId;
			EventData["server_id"] = Config.ServerId;
			EventData["role_type"] = 1;
			EventData["role_career"] = 0;
			EventData["level"] = 1;
			EventData["role_vip"] = 0;
			EventData["role_unionid"] = "G0";

			EventData["op_id"] = Config.OpId;
			EventData["role_regtime"] = userRegTime;
			EventData["role_paid"] = AthenaVariable.paid;
			EventData["role_exp"] = 0;
			EventData["role_energy"] = AthenaVariable.energy;
			EventData["diamond"] = AthenaVariable.diamond;
			EventData["blackdiamond"] = AthenaVariable.blackdiamond;
			EventData["money"] = AthenaVariable.money;
			EventData["currency"] = "USD";

			IsInited = true;
		}

		public static void SetEventData(string key, object value)
		{
			// Init runs before the write so a default can never later overwrite a value the caller
			// has just set.
			Init();
			EventData[key] = value;
		}

		public static void SetCustomEventData(string key, object value)
		{
			CustomEventData[key] = value;
		}

		private static Dictionary<string, object> FilterEventData(List<string> keys)
		{
			Dictionary<string, object> outDict = new Dictionary<string, object>();

			keys.MapList((key) =>
					{
						if (EventData.ContainsKey(key))
						{
							outDict[key] = EventData[key];
						}
					});

			return outDict;
		}

		private static Dictionary<string, object> FilterCustomEventData(List<string> keys)
		{
			Dictionary<string, object> outDict = new Dictionary<string, object>();

			keys.MapList((key) =>
					{
						if (CustomEventData.ContainsKey(key))
						{
							outDict[key] = CustomEventData[key];
						}
					});

			return outDict;
		}

		/// <summary>
		/// Converts values in place in the dictionary it is given. Copying the keys to an array
		/// first lets the loop assign to entries without modifying the collection it is
		/// enumerating.
		/// </summary>
		private static void TrackEvent(string eventName, Dictionary<string, object> eventData)
		{
			Init();



			if (eventData != null)
			{
				string[] allKeys = new string[eventData.Count];
				eventData.Keys.CopyTo(allKeys, 0);
				foreach (string key in allKeys)
				{
					// The nested custom map stays a dictionary so it is serialized as an object
					// rather than turned into its type name by ToString.
					if (key == "event_map")
					{
						continue;
					}

					object value = eventData[key];
					if (value != null)
					{
						eventData[key] = value.ToString();
					}
				}
			}

			Debug.Log("---------------------------------------------");
			Debug.Log(eventName);
			Debug.Log(TalbeDex.JsonFX.Serialize(eventData, true));
			Debug.Log("+++++++++++++++++++++++++++++++++++++++++++++");

			AthenaSDK.getInstance().Invoke("ba", eventName, eventData);
		}

		private static void TrackEvent(string eventName)
		{
			Init();

			List<string> keys = null;
			// An event name missing from the map leaves keys null.
			Config.EventFieldMap.TryGetValue(eventName, out keys);

			Dictionary<string, object> eventData = FilterEventData(keys);
			TrackEvent(eventName, eventData);
		}


		/// <summary>
		/// A passed-in dictionary has its values replaced by strings in place. That same object is
		/// then kept in EventData as event_map until the next custom event replaces it.
		/// </summary>
		public static void TrackCustomEvent(string eventId, Dictionary<string, object> eventData = null)
		{
			if (eventData == null)
			{
				eventData = CustomEventData;
			}
			Init();

			SetEventData("event_id", eventId);

			string[] allKeys = new string[eventData.Count];
			eventData.Keys.CopyTo(allKeys, 0);
			foreach (string key in allKeys)
			{
				object value = eventData[key];
				if (value != null)
				{
					eventData[key] = value.ToString();
				}
			}

			SetEventData("event_map", eventData);
			TrackEvent("custom");
		}

		public static void EnterGame()
		{
			TrackEvent("enterGame");
		}

		public static void Logout()
		{
			TrackEvent("logout");
		}

		public static void MissionBegin()
		{
			TrackEvent("missionBegin");
		}

		public static void MissionEnd()
		{
			TrackEvent("missionEnd");
		}

		public static void Pay()
		{
			TrackEvent("pay");
		}

		public static void VCoinConsume()
		{
			TrackEvent("payConsume");
		}

		public static void GoodsConsume()
		{
			TrackEvent("goodsConsume");
		}

		public static void Reward()
		{
			TrackEvent("rewards");
		}

		public static void LevelUp()
		{
			TrackEvent("levelUp");
		}

		/// <summary>
		/// Sends a null payload, bypassing Config.EventFieldMap and all stored fields.
		/// </summary>
		public static void ExitGame()
		{
			TrackEvent("exitGame", null);
		}

		public static void SendCustomEvent(string eventID, Dictionary<string, object> map)
		{
			CustomEventData.Clear();
			// A null map throws NullReferenceException here. The caller's map is left unchanged
			// because only CustomEventData is converted.
			foreach (KeyValuePair<string, object> valuePair in map)
			{
				SetCustomEventData(valuePair.Key, map[valuePair.Key]);
			}
			TrackCustomEvent(eventID, CustomEventData);
		}

		private static Dictionary<string, object> EventData = new Dictionary<string, object>();
		private static Dictionary<string, object> CustomEventData = new Dictionary<string, object>();

		private static bool IsInited = false;
	}
}
