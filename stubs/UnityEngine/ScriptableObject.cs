// Stand-in for Unity's UnityEngine.ScriptableObject (engine not available here).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => Create(type, null, "");

        internal static ScriptableObject Create(Type type, string json, string name)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            if (json != null) JsonUtility.FromJsonOverwrite(json, so);
            so.name = name;
            Lifecycle.Send(so, "Awake");
            Lifecycle.Send(so, "OnEnable");
            return so;
        }
    }
}
