/*
 * Reads and writes JSON for config sheets and saved values: public fields and public settable
 * properties, arrays, lists and string-keyed dictionaries. TssSdtInt is written and read as a
 * plain int. Built on System.Text.Json's reader and writer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace TalbeDex
{
	public static class JsonFX
	{
		public static string Serialize(object value, bool pretty)
		{
			using (var stream = new MemoryStream())
			{
				var options = new JsonWriterOptions { Indented = pretty, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
				using (var writer = new Utf8JsonWriter(stream, options))
				{
					Write(writer, value);
				}
				// The bytes are taken only after the writer's using block disposes it, which
				// flushes its buffered output into the stream; taken inside that block, the text
				// could come out cut short.
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T Deserialize<T>(string json)
		{
			using (var doc = JsonDocument.Parse(json))
			{
				return (T)Read(doc.RootElement, typeof(T));
			}
		}

		private static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			// These cases must come before the checks below, which would write a string as an
			// array of one-letter strings, a char as its code ('A' as 65) and a float as a rounded
			// whole number (1.5 as 2).
			switch (value)
			{
				case string s: writer.WriteStringValue(s); return;
				case bool b: writer.WriteBooleanValue(b); return;
				case Enum e: writer.WriteStringValue(e.ToString()); return;
				case TssSdtInt t: writer.WriteNumberValue((int)t); return;
				case float f: writer.WriteNumberValue(f); return;
				case double d: writer.WriteNumberValue(d); return;
				case decimal m: writer.WriteNumberValue(m); return;
				// ulong gets its own case because Convert.ToInt64 below throws for values above
				// long.MaxValue.
				case ulong ul: writer.WriteNumberValue(ul); return;
				case char c: writer.WriteStringValue(c.ToString()); return;
			}

			Type type = value.GetType();
			if (type.IsPrimitive)
			{
				writer.WriteNumberValue(Convert.ToInt64(value));
				return;
			}

			// Dictionaries are tested before IEnumerable, which they also implement; each key
			// becomes a property name through ToString, so an int key 5 is written as "5".
			if (value is IDictionary dict)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
				return;
			}

			if (value is IEnumerable list)
			{
				writer.WriteStartArray();
				foreach (object item in list)
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
				return;
			}

			// Any other object becomes a JSON object: public instance fields first, then the
			// properties that pass IsDataProperty, which are the same members Read can set.
			writer.WriteStartObject();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				writer.WritePropertyName(field.Name);
				Write(writer, field.GetValue(value));
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!IsDataProperty(property))
				{
					continue;
				}
				writer.WritePropertyName(property.Name);
				Write(writer, property.GetValue(value));
			}
			writer.WriteEndObject();
		}

		/// <summary>
		/// CanRead and CanWrite are also true for non-public accessors, so the public accessor
		/// checks are what skip a property like int X { get; private set; }; indexers are skipped
		/// as well.
		/// </summary>
		private static bool IsDataProperty(PropertyInfo property)
		{
			return property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
				&& property.GetGetMethod() != null && property.GetSetMethod() != null;
		}

		private static object Read(JsonElement element, Type type)
		{
			// JSON null gives the default for value types (0, false, or null for a Nullable) and
			// null for reference types.
			if (element.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}

			if (type == typeof(object))
			{
				return ReadUntyped(element);
			}
			if (type == typeof(string))
			{
				// Non-string JSON read into a string keeps its raw text, so 12 becomes "12" and an
				// object its JSON source.
				return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
			}
			if (type == typeof(TssSdtInt))
			{
				return (TssSdtInt)(int)ReadNumber(element, typeof(int));
			}

			Type nullable = Nullable.GetUnderlyingType(type);
			if (nullable != null)
			{
				return Read(element, nullable);
			}

			if (type.IsEnum)
			{
				if (element.ValueKind == JsonValueKind.String)
				{
					// Names match ignoring case; a number goes through Enum.ToObject, which
					// accepts values the enum does not declare.
					return Enum.Parse(type, element.GetString(), true);
				}
				return Enum.ToObject(type, element.GetInt64());
			}
			if (type == typeof(bool))
			{
				if (element.ValueKind == JsonValueKind.String)
				{
					return bool.Parse(element.GetString());
				}
				return element.GetBoolean();
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return ReadNumber(element, type);
			}

			if (type.IsArray)
			{
				Type itemType = type.GetElementType();
				Array array = Array.CreateInstance(itemType, element.GetArrayLength());
				int index = 0;
				foreach (JsonElement item in element.EnumerateArray())
				{
					array.SetValue(Read(item, itemType), index++);
				}
				return array;
			}

			// Only generic dictionaries; keys of other types are converted from the property name,
			// e.g. "5" to 5 for Dictionary<int, T>, and a repeated name overwrites the earlier
			// value.
			if (type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type))
			{
				Type[] args = type.GetGenericArguments();
				var dict = (IDictionary)Activator.CreateInstance(type);
				foreach (JsonProperty property in element.EnumerateObject())
				{
					object key = args[0] == typeof(string) ? property.Name : Convert.ChangeType(property.Name, args[0]);
					dict[key] = Read(property.Value, args[1]);
				}
				return dict;
			}

			if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				Type itemType = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Read(item, itemType));
				}
				return list;
			}

			// The true argument allows a non-public parameterless constructor. JSON names with no
			// matching field or data property are ignored, and members absent from the JSON keep
			// what the constructor gave them; fields win over properties of the same name.
			object result = Activator.CreateInstance(type, true);
			foreach (JsonProperty property in element.EnumerateObject())
			{
				FieldInfo field = FindMember(type.GetFields(BindingFlags.Public | BindingFlags.Instance), property.Name);
				if (field != null)
				{
					field.SetValue(result, Read(property.Value, field.FieldType));
					continue;
				}
				PropertyInfo setter = FindMember(type.GetProperties(BindingFlags.Public | BindingFlags.Instance), property.Name);
				if (setter != null && IsDataProperty(setter))
				{
					setter.SetValue(result, Read(property.Value, setter.PropertyType));
				}
			}
			return result;
		}

		/// <summary>
		/// An exact-case match wins wherever it is; otherwise the first case-insensitive one in the
		/// array is used. With members id and Id, "Id" gets Id and "ID" gets id.
		/// </summary>
		private static T FindMember<T>(T[] members, string name) where T : MemberInfo
		{
			T ignoreCase = null;
			foreach (T member in members)
			{
				if (member.Name == name)
				{
					return member;
				}
				if (ignoreCase == null && string.Equals(member.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					ignoreCase = member;
				}
			}
			return ignoreCase;
		}

		private static object ReadNumber(JsonElement element, Type type)
		{
			// Quoted numbers are parsed with the invariant culture, so "1.5" reads the same
			// whatever the device's locale.
			if (element.ValueKind == JsonValueKind.String)
			{
				return Convert.ChangeType(element.GetString(), type, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (type == typeof(float))
			{
				return (float)element.GetDouble();
			}
			if (type == typeof(double))
			{
				return element.GetDouble();
			}
			if (type == typeof(decimal))
			{
				return element.GetDecimal();
			}
			if (type == typeof(ulong))
			{
				return element.GetUInt64();
			}
			// Whole numbers convert with range checks, so 300 into a byte throws
			// OverflowException; fractions take the double path, where Convert rounds to nearest
			// even: 2.7 gives 3 and 2.5 gives 2.
			if (element.TryGetInt64(out long whole))
			{
				return Convert.ChangeType(whole, type);
			}
			return Convert.ChangeType(element.GetDouble(), type);
		}

		private static object ReadUntyped(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				// A number becomes the first of int, long and double that holds it: 5 is an int,
				// 5000000000 a long, 1.5 a double.
				case JsonValueKind.Number:
					if (element.TryGetInt32(out int i))
					{
						return i;
					}
					if (element.TryGetInt64(out long l))
					{
						return l;
					}
					return element.GetDouble();
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ReadUntyped(item));
					}
					// Arrays come back as object[] and objects as Dictionary<string, object>; null
					// and any other kind give null.
					return list.ToArray();
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dict[property.Name] = ReadUntyped(property.Value);
					}
					return dict;
			}
			return null;
		}
	}
}
