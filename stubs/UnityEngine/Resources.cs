// Stand-in for Unity's UnityEngine.Resources and TextAsset: files under <root>/Assets/Resources/ plus assets the host registers (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes => m_Bytes;
        public string text => new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd();
        public override string ToString() => text;
    }

    public class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();
        static Dictionary<string, List<string>> s_Files;
        static string s_FilesRoot;
        static readonly HashSet<string> s_TextExtensions = new HashSet<string> { ".txt", ".json", ".csv", ".bytes", ".xml", ".lua", ".html", ".htm", ".yaml", ".fnt" };

        /// <summary>
        /// Not in Unity's API: a GameObject, or a component's GameObject, is deactivated if live,
        /// detached and marked with its children as an asset before it is stored.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject ?? (asset as Component)?.gameObject;
            if (go != null && !go.m_IsAsset)
            {
                if (go.activeInHierarchy) Lifecycle.Deactivate(go);
                go.m_Transform.Detach();
                MarkAsset(go);
                go.m_ActiveSelf = true;
            }
            s_Registered[Key(path)] = asset;
        }

        static void MarkAsset(GameObject go)
        {
            go.m_IsAsset = true;
            foreach (var child in go.m_Transform.m_Children) MarkAsset(child.gameObject);
        }

        static string Key(string path) => path.Replace('\\', '/').Trim('/').ToLowerInvariant();

        static string StripExtension(string key)
        {
            int dot = key.LastIndexOf('.');
            return dot > key.LastIndexOf('/') ? key.Substring(0, dot) : key;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A null path finds nothing, as in Unity (only LoadAll refuses it).
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = Key(path ?? "");
            if (s_Registered.TryGetValue(key, out var asset) || s_Registered.TryGetValue(StripExtension(key), out asset))
                return Adapt(asset, systemTypeInstance);
            var files = Files();
            if (!files.TryGetValue(key, out var candidates)) return null;
            foreach (var file in Prefer(candidates, systemTypeInstance))
            {
                var loaded = LoadFile(file, systemTypeInstance);
                if (loaded != null) return loaded;
            }
            return null;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var key = Key(path);
            var prefix = key.Length > 0 ? key + "/" : key;
            var result = new List<Object>();
            foreach (var pair in s_Registered)
                if (pair.Key.StartsWith(prefix) && Adapt(pair.Value, systemTypeInstance) is Object o) result.Add(o);
            var seen = new HashSet<string>();
            foreach (var pair in Files())
                foreach (var file in pair.Value)
                    if ((pair.Key.StartsWith(prefix) || pair.Key == key) && seen.Add(file) && LoadFile(file, systemTypeInstance) is Object o) result.Add(o);
            return result.ToArray();
        }

        /// <summary>
        /// Unloads nothing; Unity would free unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        internal static void Clear()
        {
            s_Registered.Clear();
            s_Loaded.Clear();
            s_Files = null;
        }

        static Object Adapt(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject ?? (asset as Component)?.gameObject;
            if (go == null) return null;
            if (type == typeof(GameObject)) return go;
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        static IEnumerable<string> Prefer(List<string> candidates, Type type)
        {
            bool wantsText = type == typeof(Object) || type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type);
            var ordered = new List<string>(candidates);
            ordered.Sort((a, b) => Rank(a, wantsText).CompareTo(Rank(b, wantsText)));
            return ordered;
        }

        static int Rank(string file, bool wantsText) => s_TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()) == wantsText ? 0 : 1;

        static Object LoadFile(string file, Type type)
        {
            if (s_Loaded.TryGetValue((file, type), out var cached) && cached) return cached;
            var name = Path.GetFileNameWithoutExtension(file);
            Object result = null;
            // Any file loads as a TextAsset when Object or TextAsset is asked, even an image;
            // Unity would import it as its own asset type.
            if (type == typeof(Object) || type == typeof(TextAsset))
                result = new TextAsset(File.ReadAllBytes(file));
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
                result = ScriptableObject.Create(type, new TextAsset(File.ReadAllBytes(file)).text, name);
            else if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract)
            {
                try { result = (Object)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { }
            }
            if (result == null) return null;
            result.name = name;
            return s_Loaded[(file, type)] = result;
        }

        static Dictionary<string, List<string>> Files()
        {
            // Only Assets/Resources itself is scanned, and only again after dataPath changes or
            // Clear runs; Unity merges every folder named Resources under Assets.
            var root = Path.Combine(Application.dataPath, "Resources");
            if (s_Files != null && s_FilesRoot == root) return s_Files;
            s_FilesRoot = root;
            s_Files = new Dictionary<string, List<string>>();
            if (!Directory.Exists(root)) return s_Files;
            var all = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
            Array.Sort(all, StringComparer.Ordinal);
            foreach (var file in all)
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                var key = Key(Path.GetRelativePath(root, file));
                // Each file is found with or without its extension; Unity requires the extension
                // to be left out.
                foreach (var k in new[] { key, StripExtension(key) })
                {
                    if (!s_Files.TryGetValue(k, out var list)) s_Files[k] = list = new List<string>();
                    if (!list.Contains(file)) list.Add(file);
                }
            }
            return s_Files;
        }
    }
}
