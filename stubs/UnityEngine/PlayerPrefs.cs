// Stand-in for Unity's UnityEngine.PlayerPrefs, kept in a file under Application.persistentDataPath (engine not available here).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Dir;

        static Dictionary<string, object> Values
        {
            get
            {
                var dir = Application.persistentDataPath;
                if (s_Values == null || dir != s_Dir) Read(dir);
                return s_Values;
            }
        }

        static void Read(string dir)
        {
            s_Dir = dir;
            s_Values = new Dictionary<string, object>();
            var file = Path.Combine(dir, "PlayerPrefs.json");
            if (!File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var p in doc.RootElement.EnumerateObject())
                foreach (var typed in p.Value.EnumerateObject())
                    s_Values[p.Name] = typed.Name switch
                    {
                        "int" => typed.Value.GetInt32(),
                        "float" => typed.Value.GetSingle(),
                        _ => (object)typed.Value.GetString()
                    };
        }

        /// <summary>
        /// Not part of Unity's API: drops the cached values, so unsaved changes are lost and the
        /// next access reads the file again.
        /// </summary>
        public static void Reload() => s_Values = null;

        /// <summary>
        /// Only this call writes the file; Unity also saves on a normal application quit, which
        /// this stub never does.
        /// </summary>
        public static void Save()
        {
            var values = Values;
            using var stream = File.Create(Path.Combine(s_Dir, "PlayerPrefs.json"));
            using var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
            w.WriteStartObject();
            foreach (var pair in values)
            {
                w.WriteStartObject(pair.Key);
                switch (pair.Value)
                {
                    case int i: w.WriteNumber("int", i); break;
                    case float f: w.WriteNumber("float", f); break;
                    default: w.WriteString("string", (string)pair.Value); break;
                }
                w.WriteEndObject();
            }
            w.WriteEndObject();
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
    }
}
