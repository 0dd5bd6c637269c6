// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject keeps its components in the order they were added, with its Transform first,
    /// and registers itself as a root when created in the scene. Lookups walk the components and
    /// the Transform tree and skip destroyed components. SetActive and AddComponent hand lifecycle
    /// work to Lifecycle. SendMessage and BroadcastMessage log an error when no component method
    /// received the call, unless DontRequireReceiver is passed.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            if (inScene) EngineLoop.s_Roots.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any integer is kept as the layer here, while Unity accepts only 0 to 31 and logs an
        /// error otherwise.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag is a plain string comparison,
        /// whereas Unity throws when a tag that is not defined in the project's tag list is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Lifecycle.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                var rt = new RectTransform();
                m_Transform.ReplaceWith(rt);
                return rt;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && !m_IsAsset) Lifecycle.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() => Gather<T>(false, false, true);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => First(Gather<T>(true, includeInactive, false));
        public T[] GetComponentsInChildren<T>() => Gather<T>(true, false, false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Gather<T>(true, includeInactive, false);
        public T GetComponentInParent<T>() => First(GetComponentsInParent<T>());
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.m_Components)
                        if (c is T tc && !c.m_Destroyed) result.Add(tc);
            return result.ToArray();
        }

        static T First<T>(T[] all) => all.Length > 0 ? all[0] : default;

        T[] Gather<T>(bool children, bool includeInactive, bool selfOnly)
        {
            var result = new List<T>();
            GatherInto(this, typeof(T), children, includeInactive, selfOnly, result);
            return result.ToArray();
        }

        static void GatherInto<T>(GameObject go, Type type, bool children, bool includeInactive, bool selfOnly, List<T> result)
        {
            if (!selfOnly && !includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) result.Add((T)(object)c);
            if (children)
                foreach (var child in go.m_Transform.m_Children.ToArray())
                    GatherInto(child.gameObject, type, true, includeInactive, false, result);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Lifecycle.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            if (!go.activeInHierarchy) return false;
            bool any = Lifecycle.SendMessage(go, methodName, parameter);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                any |= Broadcast(child.gameObject, methodName, parameter);
            return any;
        }

        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            var parts = name.TrimStart('/').Split('/');
            foreach (var root in EngineLoop.s_Roots.ToArray())
            {
                if (!root.activeSelf || root.m_Destroyed) continue;
                if (parts.Length > 1 || rootOnly)
                {
                    if (root.name != parts[0]) continue;
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else
                {
                    var found = FindActive(root, name);
                    if (found != null) return found;
                }
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return null;
            if (go.name == name) return go;
            foreach (var child in go.m_Transform.m_Children)
            {
                var found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
