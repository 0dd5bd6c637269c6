// Stand-in for Unity's UnityEngine.SceneManagement: scenes the host registers by name, build index = order of registration (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;

        public string name => m_Name ?? "";
        public int buildIndex => m_Name == null ? -1 : m_BuildIndex;
    }

    public class SceneManager
    {
        static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        static readonly List<(int index, AsyncOperation op)> s_Queue = new List<(int, AsyncOperation)>();
        static Scene s_Active;

        public static void RegisterScene(string name, Action build) => s_Scenes.Add((name, build));

        public static Scene GetActiveScene() => s_Active;

        /// <summary>
        /// Unlike Unity, LoadScene and LoadSceneAsync here take no LoadSceneMode. Every load
        /// therefore acts as Single mode: LoadPending destroys each root not marked
        /// DontDestroyOnLoad before running the scene's build callback.
        /// </summary>
        public static void LoadScene(string sceneName) => Queue(IndexOf(sceneName), null, sceneName);
        public static void LoadScene(int sceneBuildIndex) => Queue(sceneBuildIndex, null, "#" + sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Queue(IndexOf(sceneName), op, sceneName);
            return op;
        }

        static int IndexOf(string sceneName) => s_Scenes.FindIndex(s => string.Equals(s.name, sceneName, StringComparison.OrdinalIgnoreCase));

        static void Queue(int index, AsyncOperation op, string label)
        {
            if (index < 0 || index >= s_Scenes.Count)
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been registered.");
            else s_Queue.Add((index, op));
        }

        internal static void LoadPending()
        {
            while (s_Queue.Count > 0)
            {
                var (index, op) = s_Queue[0];
                s_Queue.RemoveAt(0);
                foreach (var root in EngineLoop.s_Roots.ToArray())
                    if (!root.m_DontDestroyOnLoad) Lifecycle.DestroyNow(root);
                s_Active = new Scene { m_Name = s_Scenes[index].name, m_BuildIndex = index };
                try { s_Scenes[index].build?.Invoke(); }
                catch (Exception e) { Debug.LogException(e); }
                if (op != null) op.isDone = true;
            }
        }

        internal static void Clear()
        {
            s_Scenes.Clear();
            s_Queue.Clear();
            s_Active = default;
        }
    }
}
