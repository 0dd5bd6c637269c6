/*
 * Stores per-player values in Unity preferences under keys built from a player ID, a type tag and
 * a property name, so one property name can hold a separate value of each type. Bool, int, long,
 * float and string values go through per-type dictionaries that are filled on the first read and
 * updated on every save and delete. Objects and lists are kept as JSON strings and parsed again on
 * each read. Vectors, quaternions, colours and arrays are read through PlayerPrefsX on every call
 * with no caching.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalbeDex
{
	public static class RoninPlayerPref
	{
		/// <summary>
		/// Path pattern: the app's persistent data folder, then the player ID and property name
		/// joined by an underscore, with a .gd extension.
		/// </summary>
		private const string KEY_FILE_FORMAT = "{0}/{1}_{2}.gd";
		/// <summary>
		/// Key pattern is player ID, type tag, then property name; the double underscore sits
		/// between the type tag and the property name.
		/// </summary>
		private const string KEY_FORMAT = "{0}_{1}__{2}";
		/// <summary>
		/// Each type tag gives its value kind its own key space, so SaveInt and SaveFloat on the
		/// same property name write two separate entries.
		/// </summary>
		private const string TYPE_BOOL = "TYPE_BOOL";
		private const string TYPE_INT = "TYPE_INT";
		private const string TYPE_LONG = "TYPE_LONG";
		private const string TYPE_FLOAT = "TYPE_FLOAT";
		private const string TYPE_STRING = "TYPE_STRING";
		private const string TYPE_VECTOR2 = "TYPE_VECTOR2";
		private const string TYPE_VECTOR3 = "TYPE_VECTOR3";
		private const string TYPE_QUATERNION = "TYPE_QUATERNION";
		private const string TYPE_COLOR = "TYPE_COLOR";
		private const string TYPE_BOOL_ARRAY = "TYPE_BOOL_ARRAY";
		private const string TYPE_INT_ARRAY = "TYPE_INT_ARRAY";
		private const string TYPE_FLOAT_ARRAY = "TYPE_FLOAT_ARRAY";
		private const string TYPE_STRING_ARRAY = "TYPE_STRING_ARRAY";
		private const string TYPE_VECTOR2_ARRAY = "TYPE_VECTOR2_ARRAY";
		private const string TYPE_VECTOR3_ARRAY = "TYPE_VECTOR3_ARRAY";
		private const string TYPE_QUATERNION_ARRAY = "TYPE_QUATERNION_ARRAY";
		private const string TYPE_COLOR_ARRAY = "TYPE_COLOR_ARRAY";

		/// <summary>
		/// PlayerPrefs.Save writes pending preference changes to disk now instead of at Unity's
		/// next automatic save, such as on quit.
		/// </summary>
		public static void Flush()
		{
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Example: player "p1", property "volume" and TYPE_INT give the key "p1_TYPE_INT__volume".
		/// </summary>
		private static string GetKeyName(string playerID, string propName, string typeName)
		{
			return string.Format(KEY_FORMAT, playerID, typeName, propName);
		}

		private static string GetFilePath(string playerID, string propName)
		{
			return string.Format(KEY_FILE_FORMAT, Application.persistentDataPath, playerID, propName);
		}

		/// <summary>
		/// One cache per value kind, keyed by the full key and kept for the life of the process; it
		/// is shared by all players because the key already carries the player ID.
		/// </summary>
		private static Dictionary<string, bool> mCachedBools = new Dictionary<string, bool>();

		public static void SaveBool(string playerID, string propName, bool value)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL);
			// Bools are stored as the int 1 or 0, and the cache is set right after the write so
			// the next GetBool does not read storage.
			EncryPlayerPrefs.SetInt(key, value ? 1 : 0);
			mCachedBools[key] = value;
		}

		public static bool GetBool(string playerID, string propName, bool defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL);
			// On a cache miss the stored int is loaded, or the default as 1 or 0 when nothing is
			// stored, and any value above zero reads as true.
			if (!mCachedBools.ContainsKey(key))
			{
				mCachedBools[key] = EncryPlayerPrefs.GetInt(key, defaultValue ? 1 : 0) > 0;
			}
			return mCachedBools[key];
		}

		public static void DeleteBool(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL);
			EncryPlayerPrefs.DeleteKey(key);
			// Removing the cache entry makes the next GetBool read storage again, so it returns
			// that call's default.
			mCachedBools.Remove(key);
		}

		private static Dictionary<string, int> mCachedInts = new Dictionary<string, int>();

		public static void SaveInt(string playerID, string propName, int value)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT);
			EncryPlayerPrefs.SetInt(key, value);
			mCachedInts[key] = value;
		}

		public static int GetInt(string playerID, string propName, int defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT);
			// The default is cached on a miss: with nothing stored, GetInt(p, "lives", 3) returns
			// 3, and a later GetInt(p, "lives", 5) still returns 3 until SaveInt or DeleteInt
			// runs.
			if (!mCachedInts.ContainsKey(key))
			{
				mCachedInts[key] = EncryPlayerPrefs.GetInt(key, defaultValue);
			}
			return mCachedInts[key];
		}

		public static void DeleteInt(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT);
			EncryPlayerPrefs.DeleteKey(key);
			mCachedInts.Remove(key);
		}

		private static Dictionary<string, long> mCachedLongs = new Dictionary<string, long>();

		public static void SaveLong(string playerID, string propName, long value)
		{
			var key = GetKeyName(playerID, propName, TYPE_LONG);
			// Longs are written through PlayerPrefsX rather than EncryPlayerPrefs, but they use
			// the same cache-on-write and cache-on-first-read pattern as the other scalars.
			PlayerPrefsX.SetLong(key, value);
			mCachedLongs[key] = value;
		}

		public static long GetLong(string playerID, string propName, long defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_LONG);
			if (!mCachedLongs.ContainsKey(key))
			{
				mCachedLongs[key] = PlayerPrefsX.GetLong(key, defaultValue);
			}
			return mCachedLongs[key];
		}

		public static void DeleteLong(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_LONG);
			EncryPlayerPrefs.DeleteKey(key);
			mCachedLongs.Remove(key);
		}

		private static Dictionary<string, float> mCachedFloats = new Dictionary<string, float>();

		public static void SaveFloat(string playerID, string propName, float value)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT);
			EncryPlayerPrefs.SetFloat(key, value);
			mCachedFloats[key] = value;
		}

		public static float GetFloat(string playerID, string propName, float defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT);
			if (!mCachedFloats.ContainsKey(key))
			{
				mCachedFloats[key] = EncryPlayerPrefs.GetFloat(key, defaultValue);
			}
			return mCachedFloats[key];
		}

		public static void DeleteFloat(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT);
			EncryPlayerPrefs.DeleteKey(key);
			mCachedFloats.Remove(key);
		}

		private static Dictionary<string, string> mCachedStrings = new Dictionary<string, string>();

		public static void SaveString(string playerID, string propName, string value)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING);
			EncryPlayerPrefs.SetString(key, value);
			mCachedStrings[key] = value;
		}

		public static string GetString(string playerID, string propName, string defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING);
			if (!mCachedStrings.ContainsKey(key))
			{
				mCachedStrings[key] = EncryPlayerPrefs.GetString(key, defaultValue);
			}
			return mCachedStrings[key];
		}

		public static void DeleteString(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING);
			EncryPlayerPrefs.DeleteKey(key);
			mCachedStrings.Remove(key);
		}

		public static void SaveObjectList<T>(string playerID, string propName, List<T> value)
		{
			// Concatenating typeof(T) inserts the full type name, so a List<int> uses the tag
			// "ListSystem.Int32"; save, get and delete must use the same T to reach the same key.
			var key = GetKeyName(playerID, propName, "List" + typeof(T));
			// The whole list is serialized to one JSON string; nothing is cached, so every
			// GetObjectList parses the string again.
			var json = JsonFX.Serialize(value, false);
			EncryPlayerPrefs.SetString(key, json);
		}

		public static List<T> GetObjectList<T>(string playerID, string propName, List<T> defaultValue)
		{
			var key = GetKeyName(playerID, propName, "List" + typeof(T));
			var stringValue = EncryPlayerPrefs.GetString(key, string.Empty);
			// An empty or missing entry returns the caller's default list object itself, not a
			// copy.
			if (string.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}
			// The JSON is read back as an array and wrapped in a new List, so each successful call
			// returns a fresh list; parse exceptions are not caught here and reach the caller.
			var value = JsonFX.Deserialize<T[]>(stringValue);
			if (value == null)
			{
				return defaultValue;
			}
			return new List<T>(value);
		}

		public static void DeleteObjectList<T>(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, "List" + typeof(T));
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveObject<T>(string playerID, string propName, T value)
		{
			// The tag is the full name of T with no "List" prefix, so an object and a list of the
			// same T use different keys.
			var key = GetKeyName(playerID, propName, typeof(T).ToString());
			var json = JsonFX.Serialize(value, false);
			EncryPlayerPrefs.SetString(key, json);
		}

		/// <summary>
		/// The class constraint lets null stand for an empty or failed parse, which is then
		/// replaced by the default.
		/// </summary>
		public static T GetObject<T>(string playerID, string propName, T defaultValue) where T : class
		{
			var key = GetKeyName(playerID, propName, typeof(T).ToString());
			var stringValue = EncryPlayerPrefs.GetString(key, string.Empty);
			if (string.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}
			T value = null;
			// A parse failure is logged and handled like a missing value, so the caller gets the
			// default instead of an exception.
			try
			{
				value = JsonFX.Deserialize<T>(stringValue);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
			}
			if (value == null)
			{
				return defaultValue;
			}
			return value;
		}

		public static void DeleteObject<T>(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, typeof(T).ToString());
			EncryPlayerPrefs.DeleteKey(key);
		}

		/// <summary>
		/// Vector, quaternion and colour values are not cached; every get reads through
		/// PlayerPrefsX.
		/// </summary>
		public static void SaveVector2(string playerID, string propName, Vector2 value)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2);
			PlayerPrefsX.SetVector2(key, value);
		}

		public static Vector2 GetVector2(string playerID, string propName, Vector2 defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2);
			return PlayerPrefsX.GetVector2(key, defaultValue);
		}

		public static void DeleteVector2(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveVector3(string playerID, string propName, Vector3 value)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3);
			PlayerPrefsX.SetVector3(key, value);
		}

		public static Vector3 GetVector3(string playerID, string propName, Vector3 defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3);
			return PlayerPrefsX.GetVector3(key, defaultValue);
		}

		public static void DeleteVector3(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveQuaternion(string playerID, string propName, Quaternion value)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION);
			PlayerPrefsX.SetQuaternion(key, value);
		}

		public static Quaternion GetQuaternion(string playerID, string propName, Quaternion defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION);
			return PlayerPrefsX.GetQuaternion(key, defaultValue);
		}

		public static void DeleteQuaternion(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveColor(string playerID, string propName, Color value)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR);
			PlayerPrefsX.SetColor(key, value);
		}

		public static Color GetColor(string playerID, string propName, Color defaultValue)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR);
			return PlayerPrefsX.GetColor(key, defaultValue);
		}

		public static void DeleteColor(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveBoolArray(string playerID, string propName, bool[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL_ARRAY);
			PlayerPrefsX.SetBoolArray(key, value);
		}

		/// <summary>
		/// The array getters take no default value, unlike the scalar getters.
		/// </summary>
		public static bool[] GetBoolArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL_ARRAY);
			return PlayerPrefsX.GetBoolArray(key);
		}

		public static void DeleteBoolArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_BOOL_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveIntArray(string playerID, string propName, int[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT_ARRAY);
			PlayerPrefsX.SetIntArray(key, value);
		}

		public static int[] GetIntArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT_ARRAY);
			return PlayerPrefsX.GetIntArray(key);
		}

		public static void DeleteIntArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_INT_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveFloatArray(string playerID, string propName, float[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT_ARRAY);
			PlayerPrefsX.SetFloatArray(key, value);
		}

		public static float[] GetFloatArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT_ARRAY);
			return PlayerPrefsX.GetFloatArray(key);
		}

		public static void DeleteFloatArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_FLOAT_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveStringArray(string playerID, string propName, string[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING_ARRAY);
			PlayerPrefsX.SetStringArray(key, value);
		}

		public static string[] GetStringArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING_ARRAY);
			return PlayerPrefsX.GetStringArray(key);
		}

		public static void DeleteStringArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_STRING_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveVector2Array(string playerID, string propName, Vector2[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2_ARRAY);
			PlayerPrefsX.SetVector2Array(key, value);
		}

		public static Vector2[] GetVector2Array(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2_ARRAY);
			return PlayerPrefsX.GetVector2Array(key);
		}

		public static void DeleteVector2Array(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR2_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveVector3Array(string playerID, string propName, Vector3[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3_ARRAY);
			PlayerPrefsX.SetVector3Array(key, value);
		}

		public static Vector3[] GetVector3Array(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3_ARRAY);
			return PlayerPrefsX.GetVector3Array(key);
		}

		public static void DeleteVector3Array(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_VECTOR3_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		public static void SaveQuaternionArray(string playerID, string propName, Quaternion[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION_ARRAY);
			PlayerPrefsX.SetQuaternionArray(key, value);
		}

		public static Quaternion[] GetQuaternionArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION_ARRAY);
			return PlayerPrefsX.GetQuaternionArray(key);
		}

		public static void DeleteQuaternionArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_QUATERNION_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}

		/// <summary>
		/// This overload takes a Color array and stores it under TYPE_COLOR_ARRAY, the same key
		/// that GetColorArray and DeleteColorArray use.
		/// </summary>
		public static void SaveQuaternionArray(string playerID, string propName, Color[] value)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR_ARRAY);
			PlayerPrefsX.SetColorArray(key, value);
		}

		public static Color[] GetColorArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR_ARRAY);
			return PlayerPrefsX.GetColorArray(key);
		}

		public static void DeleteColorArray(string playerID, string propName)
		{
			var key = GetKeyName(playerID, propName, TYPE_COLOR_ARRAY);
			EncryPlayerPrefs.DeleteKey(key);
		}
	}
}
