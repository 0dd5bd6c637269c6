/*
 * Sends ad-attribution events to the Athena SDK's advert module under "track". ReportEvent refills
 * one shared dictionary with event_id and any extra pairs, logs the ID, then hands that dictionary
 * to the SDK.
 */
using System.Collections.Generic;
using AthenaSDKV4;
using UnityEngine;

public static class AdHelper
{
	public static readonly int[] LevelIds = new int[]
	{
		5, 10, 15, 20, 25, 30, 70
	};

	/// <summary>
	/// Retention day counts checked at login. A stored day count equal to an entry reports
	/// ad_{N}retention.
	/// </summary>
	public static readonly int[] Days = new int[]
	{
		2, 7, 15, 30
	};

	private static Dictionary<string, object> configDic = new Dictionary<string, object>();

	public static void ReportEvent(string eventID, params KeyValuePair<string, string>[] extraParams)
	{
		// Reused on every call. An extra key of event_id, or the same key given twice, makes Add
		// throw.
		AdHelper.configDic.Clear();
		AdHelper.configDic.Add("event_id", eventID);
		if (extraParams != null)
		{
			for (int i = 0; i < extraParams.Length; i++)
			{
				AdHelper.configDic.Add(extraParams[i].Key, extraParams[i].Value);
			}
		}
		UnityEngine.Debug.LogWarning("AD打点: " + eventID);
		AthenaSDK.getInstance().Invoke("advert", "track", AdHelper.configDic);
	}
}
