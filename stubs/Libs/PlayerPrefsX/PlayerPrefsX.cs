// Stand-in for the community PlayerPrefsX script (longs, vectors, colors and arrays kept in PlayerPrefs).
using System;
using System.Text;
using UnityEngine;

// Each value is one PlayerPrefs string: a type tag, ':' and the value's numbers as base64 floats or
// ints; a long is decimal text, and a string array is its strings in base64 joined by '|'. Reading a
// key that is missing or holds another type gives the default, or an empty array.
public static class PlayerPrefsX
{
	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, "l:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public static long GetLong(string key, long defaultValue)
	{
		string body = Body(key, "l");
		long value;
		return body != null && long.TryParse(body, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static bool SetVector2(string key, Vector2 vector) { return PutFloats(key, "v2", vector.x, vector.y); }
	public static bool SetVector3(string key, Vector3 vector) { return PutFloats(key, "v3", vector.x, vector.y, vector.z); }
	public static bool SetQuaternion(string key, Quaternion vector) { return PutFloats(key, "q", vector.x, vector.y, vector.z, vector.w); }
	public static bool SetColor(string key, Color color) { return PutFloats(key, "c", color.r, color.g, color.b, color.a); }

	public static Vector2 GetVector2(string key, Vector2 defaultValue)
	{
		float[] f = TakeFloats(key, "v2");
		return f.Length == 2 ? new Vector2(f[0], f[1]) : defaultValue;
	}

	public static Vector3 GetVector3(string key, Vector3 defaultValue)
	{
		float[] f = TakeFloats(key, "v3");
		return f.Length == 3 ? new Vector3(f[0], f[1], f[2]) : defaultValue;
	}

	public static Quaternion GetQuaternion(string key, Quaternion defaultValue)
	{
		float[] f = TakeFloats(key, "q");
		return f.Length == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : defaultValue;
	}

	public static Color GetColor(string key, Color defaultValue)
	{
		float[] f = TakeFloats(key, "c");
		return f.Length == 4 ? new Color(f[0], f[1], f[2], f[3]) : defaultValue;
	}

	public static bool SetBoolArray(string key, bool[] boolArray)
	{
		return PutFloats(key, "b[]", Array.ConvertAll(boolArray, b => b ? 1f : 0f));
	}

	public static bool[] GetBoolArray(string key)
	{
		return Array.ConvertAll(TakeFloats(key, "b[]"), f => f != 0f);
	}

	/// <summary>
	/// As in PutFloats, this returns true even when the write fails, while PlayerPrefsX returns
	/// false.
	/// </summary>
	public static bool SetIntArray(string key, int[] intArray)
	{
		byte[] bytes = new byte[intArray.Length * 4];
		Buffer.BlockCopy(intArray, 0, bytes, 0, bytes.Length);
		PlayerPrefs.SetString(key, "i[]:" + Convert.ToBase64String(bytes));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string body = Body(key, "i[]");
		if (body == null)
			return new int[0];
		byte[] bytes = Convert.FromBase64String(body);
		int[] values = new int[bytes.Length / 4];
		Buffer.BlockCopy(bytes, 0, values, 0, values.Length * 4);
		return values;
	}

	public static bool SetFloatArray(string key, float[] floatArray) { return PutFloats(key, "f[]", floatArray); }
	public static float[] GetFloatArray(string key) { return TakeFloats(key, "f[]"); }

	/// <summary>
	/// Returns true even when the write fails; PlayerPrefsX returns false when PlayerPrefs rejects
	/// it.
	/// </summary>
	public static bool SetStringArray(string key, string[] stringArray)
	{
		string[] parts = Array.ConvertAll(stringArray, s => Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? string.Empty)));
		PlayerPrefs.SetString(key, "s[]:" + string.Join("|", parts));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string body = Body(key, "s[]");
		if (string.IsNullOrEmpty(body))
			return new string[0];
		return Array.ConvertAll(body.Split('|'), s => Encoding.UTF8.GetString(Convert.FromBase64String(s)));
	}

	public static bool SetVector2Array(string key, Vector2[] vector2Array)
	{
		float[] f = new float[vector2Array.Length * 2];
		for (int i = 0; i < vector2Array.Length; i++)
		{
			f[i * 2] = vector2Array[i].x;
			f[i * 2 + 1] = vector2Array[i].y;
		}
		return PutFloats(key, "v2[]", f);
	}

	public static Vector2[] GetVector2Array(string key)
	{
		float[] f = TakeFloats(key, "v2[]");
		Vector2[] values = new Vector2[f.Length / 2];
		for (int i = 0; i < values.Length; i++)
			values[i] = new Vector2(f[i * 2], f[i * 2 + 1]);
		return values;
	}

	public static bool SetVector3Array(string key, Vector3[] vector3Array)
	{
		float[] f = new float[vector3Array.Length * 3];
		for (int i = 0; i < vector3Array.Length; i++)
		{
			f[i * 3] = vector3Array[i].x;
			f[i * 3 + 1] = vector3Array[i].y;
			f[i * 3 + 2] = vector3Array[i].z;
		}
		return PutFloats(key, "v3[]", f);
	}

	public static Vector3[] GetVector3Array(string key)
	{
		float[] f = TakeFloats(key, "v3[]");
		Vector3[] values = new Vector3[f.Length / 3];
		for (int i = 0; i < values.Length; i++)
			values[i] = new Vector3(f[i * 3], f[i * 3 + 1], f[i * 3 + 2]);
		return values;
	}

	public static bool SetQuaternionArray(string key, Quaternion[] quaternionArray)
	{
		float[] f = new float[quaternionArray.Length * 4];
		for (int i = 0; i < quaternionArray.Length; i++)
		{
			f[i * 4] = quaternionArray[i].x;
			f[i * 4 + 1] = quaternionArray[i].y;
			f[i * 4 + 2] = quaternionArray[i].z;
			f[i * 4 + 3] = quaternionArray[i].w;
		}
		return PutFloats(key, "q[]", f);
	}

	public static Quaternion[] GetQuaternionArray(string key)
	{
		float[] f = TakeFloats(key, "q[]");
		Quaternion[] values = new Quaternion[f.Length / 4];
		for (int i = 0; i < values.Length; i++)
			values[i] = new Quaternion(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
		return values;
	}

	public static bool SetColorArray(string key, Color[] colorArray)
	{
		float[] f = new float[colorArray.Length * 4];
		for (int i = 0; i < colorArray.Length; i++)
		{
			f[i * 4] = colorArray[i].r;
			f[i * 4 + 1] = colorArray[i].g;
			f[i * 4 + 2] = colorArray[i].b;
			f[i * 4 + 3] = colorArray[i].a;
		}
		return PutFloats(key, "c[]", f);
	}

	public static Color[] GetColorArray(string key)
	{
		float[] f = TakeFloats(key, "c[]");
		Color[] values = new Color[f.Length / 4];
		for (int i = 0; i < values.Length; i++)
			values[i] = new Color(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
		return values;
	}

	/// <summary>
	/// Always returns true in this stub; the community PlayerPrefsX catches an error from
	/// PlayerPrefs.SetString, such as a full store, and returns false.
	/// </summary>
	private static bool PutFloats(string key, string tag, params float[] values)
	{
		byte[] bytes = new byte[values.Length * 4];
		Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
		PlayerPrefs.SetString(key, tag + ":" + Convert.ToBase64String(bytes));
		return true;
	}

	private static float[] TakeFloats(string key, string tag)
	{
		string body = Body(key, tag);
		if (body == null)
			return new float[0];
		byte[] bytes = Convert.FromBase64String(body);
		float[] values = new float[bytes.Length / 4];
		Buffer.BlockCopy(bytes, 0, values, 0, values.Length * 4);
		return values;
	}

	// The stored text after "tag:", or null when the key is missing or holds another type.
	private static string Body(string key, string tag)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		return stored.StartsWith(tag + ":", StringComparison.Ordinal) ? stored.Substring(tag.Length + 1) : null;
	}
}
