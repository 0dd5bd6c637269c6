// Stand-in for Unity's UnityEngine.JsonUtility: public and [SerializeField] fields, nested [Serializable] types, arrays, lists, enums as numbers (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            // Activator builds any type here, including types derived from UnityEngine.Object;
            // Unity's FromJson throws for those, such as MonoBehaviour or ScriptableObject, and
            // only FromJsonOverwrite accepts them.
            var obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrWhiteSpace(json)) return;
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            Overwrite(doc.RootElement, objectToOverwrite, 0);
        }

        static bool Skipped(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType) t = t.GetGenericArguments()[0];
            // Fields whose type, or array or list element type, derives from the engine Object are
            // left out both when writing and when reading, so they keep their current values;
            // Unity's JsonUtility instead writes such references as instance IDs.
            return typeof(Object).IsAssignableFrom(t);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (var f in Cloning.SerializedFields(obj.GetType()))
            {
                if (Skipped(f.FieldType)) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type type, int depth)
        {
            if (type.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (type == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (type == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (type == typeof(float)) w.WriteNumberValue((float)v);
            else if (type == typeof(double)) w.WriteNumberValue((double)v);
            else if (type == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (type.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (type.IsArray || type.IsGenericType)
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null)
                    foreach (var item in (IList)v) WriteValue(w, item, element, depth + 1);
                w.WriteEndArray();
            }
            else if (depth < 10) WriteObject(w, v ?? Activator.CreateInstance(type, true), depth + 1);
            else w.WriteNullValue();
        }

        static void Overwrite(JsonElement e, object obj, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Cloning.SerializedFields(obj.GetType()))
                if (!Skipped(f.FieldType) && e.TryGetProperty(f.Name, out var p))
                    f.SetValue(obj, Read(p, f.FieldType, f.GetValue(obj), depth));
        }

        static object Read(JsonElement e, Type type, object existing, int depth)
        {
            if (type.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            if (type == typeof(float)) return (float)e.GetDouble();
            if (type == typeof(double)) return e.GetDouble();
            if (type.IsPrimitive) return Convert.ChangeType(e.TryGetInt64(out var l) ? l : (long)e.GetDouble(), type);
            if (type.IsArray || type.IsGenericType)
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array)
                    foreach (var item in e.EnumerateArray()) items.Add(Read(item, element, null, depth + 1));
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (depth >= 10) return existing;
            var obj = existing ?? (type.IsValueType || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            Overwrite(e, obj, depth + 1);
            return obj;
        }
    }
}
