/*
 * Holds game configuration tables. Each sheet class owns a serialized DataArray of row objects and
 * a private dictionary that indexes those rows by one column. InitDictionary must build the
 * dictionary before any Get...Data lookup. Until then every lookup logs an error and returns null.
 * Lookups remember a missing key by storing null under it, so the dictionary grows with misses and
 * the editor warning fires once per key. Some sheets add helpers on top: typed value parsing for
 * key/value rows, a reverse lookup from store SKUs, and text lookup switched on a language code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// One row of the key/value sheet. ValueStr is kept as text and converted on demand by the sheet's
/// GetInt, GetFloat and GetBool.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class KeyValueInfoData
{
	public string Key;
	public string ValueStr;
}

/// <summary>
/// Key/value sheet. On top of the shared lookup it offers typed getters, and each of them returns
/// null for a missing key.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class KeyValueInfoSheet : BaseJsonSheet
{
	/// <summary>
	/// Rows as deserialized. The dictionary is built from this array, so once DataDict exists,
	/// later changes to the array are not seen by lookups.
	/// </summary>
	public KeyValueInfoData[] DataArray;

	/// <summary>
	/// Index from Key to row. It stays null until InitDictionary runs, and it also caches misses as
	/// null values.
	/// </summary>
	private Dictionary<string, KeyValueInfoData> DataDict;

	/// <summary>
	/// Replaces a null array with an empty one, so InitDictionary can loop over DataArray.Length
	/// without a null check.
	/// </summary>
	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new KeyValueInfoData[0];
	}

	/// <summary>
	/// Builds the index once, and the guard makes repeat calls no-ops. Rows go in in array order,
	/// so with duplicate keys the last row wins; two rows keyed "A" leave the second. A null row
	/// throws NullReferenceException, and a null Key makes the Dictionary indexer throw
	/// ArgumentNullException.
	/// </summary>
	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, KeyValueInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			KeyValueInfoData ret = DataArray[i];
			string _key = ret.Key;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Returns the row for Key. It returns null when the index is unbuilt or when the key is
	/// absent. A null Key makes ContainsKey throw.
	/// </summary>
	public KeyValueInfoData GetKeyValueInfoData(string Key)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf KeyValueInfoSheet");
			return null;
		}
		var key = Key;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		// Caches the miss. The next call with this key takes the ContainsKey branch and returns
		// the stored null without warning again.
		DataDict[key] = null;

		// The warning is logged only when running inside the Unity editor.
		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf KeyValueInfoSheet");

		return null;
	}

	/// <summary>
	/// Does nothing for this sheet. The lookup index comes only from InitDictionary.
	/// </summary>
	public override void Init()
	{
		
	}

	/// <summary>
	/// Returns the raw ValueStr, or null when the key is missing. A row whose ValueStr is null also
	/// yields null, so the caller cannot tell the two cases apart.
	/// </summary>
	public string GetString(string key)
	{
		string result = null;

		var data = GetKeyValueInfoData(key);
		if (data != null)
			result = data.ValueStr;

		return result;
	}

	/// <summary>
	/// Parses ValueStr with int.Parse under the current culture. "42" yields 42. A parse failure
	/// such as "3.5" or an empty string is logged and yields null, the same result as a missing
	/// key.
	/// </summary>
	public int? GetInt(string key)
	{
		int? result = null;

		var data = GetKeyValueInfoData(key);
		if (data != null)
		{
			try { result = int.Parse(data.ValueStr); }
			catch (Exception ex) { Debug.LogError(ex); }
		}

		return result;
	}

	/// <summary>
	/// Parses with the invariant culture, so "3.5" yields 3.5 whatever the device locale. A failure
	/// is logged and returns null.
	/// </summary>
	public float? GetFloat(string key)
	{
		float? result = null;

		var data = GetKeyValueInfoData(key);
		if (data != null)
		{
			try { result = float.Parse(data.ValueStr, System.Globalization.CultureInfo.InvariantCulture); }
			catch (Exception ex) { Debug.LogError(ex); }
		}

		return result;
	}

	/// <summary>
	/// bool.Parse accepts "true" or "false" in any letter case, with surrounding spaces allowed.
	/// "1" or "yes" throws, is logged, and yields null.
	/// </summary>
	public bool? GetBool(string key)
	{
		bool? result = null;

		var data = GetKeyValueInfoData(key);
		if (data != null)
		{
			try { result = bool.Parse(data.ValueStr); }
			catch (Exception ex) { Debug.LogError(ex); }
		}

		return result;
	}

}

/// <summary>
/// Mail sender row, indexed by SenderId.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class MailSenderBaseInfoData
{
	public string SenderId;
	public string Name;
	public string Icon;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class MailSenderBaseInfoSheet : BaseJsonSheet
{
	public MailSenderBaseInfoData[] DataArray;

	private Dictionary<string, MailSenderBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new MailSenderBaseInfoData[0];
	}

	/// <summary>
	/// Same build as the other sheets: SenderId is the key, the last duplicate wins, and the index
	/// is built only once.
	/// </summary>
	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, MailSenderBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			MailSenderBaseInfoData ret = DataArray[i];
			string _key = ret.SenderId;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Follows the shared lookup rules. Before InitDictionary it logs an error and returns null; a
	/// missing SenderId is cached as null.
	/// </summary>
	public MailSenderBaseInfoData GetMailSenderBaseInfoData(string SenderId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf MailSenderBaseInfoSheet");
			return null;
		}
		var key = SenderId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf MailSenderBaseInfoSheet");

		return null;
	}
}

/// <summary>
/// Memory row keyed by the integer DayIndex, so lookups take an int rather than a string.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class MemoryBaseInfoData
{
	public int DayIndex;
	public string Photo;
	public string Description;
	public string Title;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class MemoryBaseInfoSheet : BaseJsonSheet
{
	public MemoryBaseInfoData[] DataArray;

	/// <summary>
	/// Int keys cannot be null, so unlike the string-keyed sheets no row can make the build throw
	/// because of its key.
	/// </summary>
	private Dictionary<int, MemoryBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new MemoryBaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<int, MemoryBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			MemoryBaseInfoData ret = DataArray[i];
			int _key = ret.DayIndex;
			DataDict[_key] = ret;
		}
	}


	public MemoryBaseInfoData GetMemoryBaseInfoData(int DayIndex)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf MemoryBaseInfoSheet");
			return null;
		}
		var key = DayIndex;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		// A missing day, such as 7 when only days 1 to 6 exist, is stored as null, so later calls
		// for 7 return null without a warning.
		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf MemoryBaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Per-character settings row keyed by PersonId. The speeds are doubles, stored as read from the
/// sheet.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonBaseInfoData
{
	public string PersonId;
	public string Name;
	public string DrawableId;
	public string ComicPrefix;
	public int TalkPopGroup;
	public double WalkSpeed;
	public double RunSpeed;
	public bool DontDestroy;
	public bool IsUseFootShadow;
	public string TemplateName;
	public int PlotLine;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonBaseInfoSheet : BaseJsonSheet
{
	public PersonBaseInfoData[] DataArray;

	private Dictionary<string, PersonBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PersonBaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PersonBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PersonBaseInfoData ret = DataArray[i];
			string _key = ret.PersonId;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Shared lookup rules apply. An unknown PersonId returns null and is remembered, so only the
	/// first miss for that id warns in the editor.
	/// </summary>
	public PersonBaseInfoData GetPersonBaseInfoData(string PersonId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PersonBaseInfoSheet");
			return null;
		}
		var key = PersonId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PersonBaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Click reaction row keyed by AnimationName, so each animation maps to at most one TalkText.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonClickReactionData
{
	public string AnimationName;
	public string TalkText;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonClickReactionSheet : BaseJsonSheet
{
	public PersonClickReactionData[] DataArray;

	private Dictionary<string, PersonClickReactionData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PersonClickReactionData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PersonClickReactionData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PersonClickReactionData ret = DataArray[i];
			string _key = ret.AnimationName;
			DataDict[_key] = ret;
		}
	}


	public PersonClickReactionData GetPersonClickReactionData(string AnimationName)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PersonClickReactionSheet");
			return null;
		}
		var key = AnimationName;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PersonClickReactionSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// The row's only column, TalkText, is also its key, so a successful lookup returns an object whose
/// TalkText equals the argument.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonDoubleClickReactionData
{
	public string TalkText;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonDoubleClickReactionSheet : BaseJsonSheet
{
	public PersonDoubleClickReactionData[] DataArray;

	private Dictionary<string, PersonDoubleClickReactionData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PersonDoubleClickReactionData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PersonDoubleClickReactionData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PersonDoubleClickReactionData ret = DataArray[i];
			string _key = ret.TalkText;
			// Two rows with the same text collapse into one entry.
			DataDict[_key] = ret;
		}
	}


	public PersonDoubleClickReactionData GetPersonDoubleClickReactionData(string TalkText)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PersonDoubleClickReactionSheet");
			return null;
		}
		var key = TalkText;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PersonDoubleClickReactionSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Same shape as the double-click row: TalkText is both the key and the only value.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonHighFreqClickReactionData
{
	public string TalkText;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonHighFreqClickReactionSheet : BaseJsonSheet
{
	public PersonHighFreqClickReactionData[] DataArray;

	private Dictionary<string, PersonHighFreqClickReactionData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PersonHighFreqClickReactionData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PersonHighFreqClickReactionData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PersonHighFreqClickReactionData ret = DataArray[i];
			string _key = ret.TalkText;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// A hit returns the row for this text, and a miss stores null under the text.
	/// </summary>
	public PersonHighFreqClickReactionData GetPersonHighFreqClickReactionData(string TalkText)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PersonHighFreqClickReactionSheet");
			return null;
		}
		var key = TalkText;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PersonHighFreqClickReactionSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Row keyed by LinkId. Its arrays are returned as stored, and this file does not check their
/// lengths or whether they are null.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonLinkObjectInfoData
{
	public string LinkId;
	public string[] ObjectName;
	public string[] AnimationReplaceArray;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PersonLinkObjectInfoSheet : BaseJsonSheet
{
	public PersonLinkObjectInfoData[] DataArray;

	private Dictionary<string, PersonLinkObjectInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PersonLinkObjectInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PersonLinkObjectInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PersonLinkObjectInfoData ret = DataArray[i];
			string _key = ret.LinkId;
			DataDict[_key] = ret;
		}
	}


	public PersonLinkObjectInfoData GetPersonLinkObjectInfoData(string LinkId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PersonLinkObjectInfoSheet");
			return null;
		}
		var key = LinkId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PersonLinkObjectInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Purchase row. Type, GoldCost and BonusId are kept in private TssSdtInt fields and exposed as int
/// through properties.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PurchaseInfoData
{
	public string PurchaseId;
	public string Name;
	public string Desc;
	/// <summary>
	/// Backing store for Type. The getter converts TssSdtInt to int implicitly and the setter casts
	/// the int explicitly, so every read and write goes through these conversions.
	/// </summary>
	private TssSdtInt _Type;
	public int Type
	{
		get { return _Type; }
		set { _Type = (TssSdtInt)value; }
	}
	private TssSdtInt _GoldCost;
	public int GoldCost
	{
		get { return _GoldCost; }
		set { _GoldCost = (TssSdtInt)value; }
	}
	private TssSdtInt _BonusId;
	public int BonusId
	{
		get { return _BonusId; }
		set { _BonusId = (TssSdtInt)value; }
	}
	public string Icon;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class PurchaseInfoSheet : BaseJsonSheet
{
	public PurchaseInfoData[] DataArray;

	private Dictionary<string, PurchaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new PurchaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, PurchaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			PurchaseInfoData ret = DataArray[i];
			// PurchaseId is the only key. A later row with the same id replaces the earlier one in
			// the index, but both stay in DataArray.
			string _key = ret.PurchaseId;
			DataDict[_key] = ret;
		}
	}


	public PurchaseInfoData GetPurchaseInfoData(string PurchaseId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf PurchaseInfoSheet");
			return null;
		}
		var key = PurchaseId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf PurchaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Quest row keyed by QuestId. StarCount, Progress and MemoryPiece use the same TssSdtInt-backed
/// int properties as the purchase row.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class QuestBaseInfoData
{
	public string QuestId;
	public string[] RequireQuestID;
	public string Title;
	public string Icon;
	public string BtnTitle;
	private TssSdtInt _StarCount;
	public int StarCount
	{
		get { return _StarCount; }
		set { _StarCount = (TssSdtInt)value; }
	}
	private TssSdtInt _Progress;
	public int Progress
	{
		get { return _Progress; }
		set { _Progress = (TssSdtInt)value; }
	}
	public string ChainId;
	public string NewQuestDesc;
	public string StartScreenplay;
	public string FinishScreenplay;
	private TssSdtInt _MemoryPiece;
	public int MemoryPiece
	{
		get { return _MemoryPiece; }
		set { _MemoryPiece = (TssSdtInt)value; }
	}
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class QuestBaseInfoSheet : BaseJsonSheet
{
	public QuestBaseInfoData[] DataArray;

	private Dictionary<string, QuestBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new QuestBaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, QuestBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			QuestBaseInfoData ret = DataArray[i];
			string _key = ret.QuestId;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Returns the quest row or null. A null result can also come from a cached earlier miss, which
	/// logs nothing.
	/// </summary>
	public QuestBaseInfoData GetQuestBaseInfoData(string QuestId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf QuestBaseInfoSheet");
			return null;
		}
		var key = QuestId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf QuestBaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Reaction row keyed by its Condition string. Probability and ScreenplayCount are stored as read
/// and are not checked here.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ReactionBaseInfoData
{
	public string Condition;
	public double Probability;
	public string ScreenplayPrefix;
	public int ScreenplayCount;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ReactionBaseInfoSheet : BaseJsonSheet
{
	public ReactionBaseInfoData[] DataArray;

	private Dictionary<string, ReactionBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new ReactionBaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, ReactionBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			ReactionBaseInfoData ret = DataArray[i];
			string _key = ret.Condition;
			DataDict[_key] = ret;
		}
	}


	public ReactionBaseInfoData GetReactionBaseInfoData(string Condition)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf ReactionBaseInfoSheet");
			return null;
		}
		var key = Condition;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf ReactionBaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Repair row keyed by RepairId. SelectCount and the two arrays are not checked against each other
/// here.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class RepairBaseInfoData
{
	public string RepairId;
	public string IconPrefix;
	public int SelectCount;
	public string[] SelectNameArray;
	public int[] SelectCostArray;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class RepairBaseInfoSheet : BaseJsonSheet
{
	public RepairBaseInfoData[] DataArray;

	private Dictionary<string, RepairBaseInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new RepairBaseInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, RepairBaseInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			RepairBaseInfoData ret = DataArray[i];
			string _key = ret.RepairId;
			DataDict[_key] = ret;
		}
	}


	public RepairBaseInfoData GetRepairBaseInfoData(string RepairId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf RepairBaseInfoSheet");
			return null;
		}
		var key = RepairId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf RepairBaseInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// Shop row keyed by BuyId, with separate store ids per platform. GoldCount and BonusId use
/// TssSdtInt backing fields like the purchase row.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ShopInfoData
{
	public string BuyId;
	public string BuyIdIOS;
	public string BuyIdIOSRel;
	public string BuyIdAndroid;
	public string BuyIdAndroidRel;
	public string Name;
	public string Desc;
	private TssSdtInt _GoldCount;
	public int GoldCount
	{
		get { return _GoldCount; }
		set { _GoldCount = (TssSdtInt)value; }
	}
	public string Price;
	public bool OnSale;
	public string Icon;
	private TssSdtInt _BonusId;
	public int BonusId
	{
		get { return _BonusId; }
		set { _BonusId = (TssSdtInt)value; }
	}
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ShopInfoSheet : BaseJsonSheet
{
	public ShopInfoData[] DataArray;

	private Dictionary<string, ShopInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new ShopInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, ShopInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			ShopInfoData ret = DataArray[i];
			// Rows are indexed by BuyId only. The platform ids are reached through
			// GetBuyIdBySdkSku.
			string _key = ret.BuyId;
			DataDict[_key] = ret;
		}
	}


	public ShopInfoData GetShopInfoData(string BuyId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf ShopInfoSheet");
			return null;
		}
		var key = BuyId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf ShopInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}

	/// <summary>
	/// Maps a store SKU back to BuyId by scanning DataArray in order, so it works even before
	/// InitDictionary runs. It compares only BuyIdAndroid and BuyIdAndroidRel, and the first
	/// matching row wins. With a row {BuyId "b1", BuyIdAndroidRel "sku.x"}, "sku.x" returns "b1",
	/// and no match returns null. String == treats two nulls as equal, so a null sku matches the
	/// first row whose Android id is null.
	/// </summary>
	public string GetBuyIdBySdkSku(string sku)
	{
		for(int i=0; i<DataArray.Length; ++i)
		{
			ShopInfoData info = DataArray[i];

			if(info.BuyIdAndroid == sku) return info.BuyId;

			if(info.BuyIdAndroidRel == sku) return info.BuyId;
		}

		return null;
	}

}

/// <summary>
/// Row keyed by the integer ItemId, with a TssSdtInt-backed BonusId.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class SuperItemInfoData
{
	public int ItemId;
	private TssSdtInt _BonusId;
	public int BonusId
	{
		get { return _BonusId; }
		set { _BonusId = (TssSdtInt)value; }
	}
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class SuperItemInfoSheet : BaseJsonSheet
{
	public SuperItemInfoData[] DataArray;

	private Dictionary<int, SuperItemInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new SuperItemInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<int, SuperItemInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			SuperItemInfoData ret = DataArray[i];
			int _key = ret.ItemId;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Same lookup rules with an int key. A missing ItemId is cached as null.
	/// </summary>
	public SuperItemInfoData GetSuperItemInfoData(int ItemId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf SuperItemInfoSheet");
			return null;
		}
		var key = ItemId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf SuperItemInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
}

/// <summary>
/// One translation row keyed by TextId, holding a single Translation string.
/// </summary>
[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TextTranslateInfoData
{
	public string TextId;
	public string Translation;
}

[Serializable]
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TextTranslateInfoSheet : BaseJsonSheet
{
	public TextTranslateInfoData[] DataArray;

	private Dictionary<string, TextTranslateInfoData> DataDict;

	void OnEnable()
	{
		if (DataArray == null) 
			DataArray = new TextTranslateInfoData[0];
	}

	public override void InitDictionary()
	{
		if (DataDict != null)
			return;

		DataDict = new Dictionary<string, TextTranslateInfoData>();

		for(int i=0; i<DataArray.Length; ++i)
		{
			TextTranslateInfoData ret = DataArray[i];
			string _key = ret.TextId;
			DataDict[_key] = ret;
		}
	}


	/// <summary>
	/// Used by GetTextTranslate. Each unknown TextId warns once in the editor and is then cached as
	/// null.
	/// </summary>
	public TextTranslateInfoData GetTextTranslateInfoData(string TextId)
	{
		if (DataDict == null)
		{
			Debug.LogError("Dictionary Is NOT Initialized In Conf TextTranslateInfoSheet");
			return null;
		}
		var key = TextId;

		if (DataDict.ContainsKey(key))
			return DataDict[key];


		DataDict[key] = null;

		if (Application.isEditor) 
			Debug.LogWarning("Can NOT Find Value By Key : " + key + $" In Conf TextTranslateInfoSheet");

		return null;
	}

	public override void Init()
	{
		
	}
	
	/// <summary>
	/// Returns the Translation for TextId when language is "en" or "cn", and both codes read the
	/// same field. Any other code, a null language, or a missing TextId gives string.Empty rather
	/// than null; ("T1", "fr") returns "". The lookup runs before the language check, so an unknown
	/// id is logged and cached even when the language matches no case.
	/// </summary>
	public string GetTextTranslate(string TextId, string language)
	{
		string result = string.Empty;
		TextTranslateInfoData data = GetTextTranslateInfoData(TextId);
		if (data != null && language != null)
		{
			switch (language)
			{
				case "en":
					result = data.Translation;
					break;
				case "cn":
					result = data.Translation;
				    break;
			}
		}
	    return result;
	}
}
