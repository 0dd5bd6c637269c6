// Stand-in for Unity's object cloning and field serialization rules behind Object.Instantiate and JsonUtility (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloning
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)CreateLike(original);
                CopyFields(original, copy, map, typeof(Object), 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject)
                {
                    Lifecycle.Send(copy, "Awake");
                    Lifecycle.Send(copy, "OnEnable");
                }
                return copy;
            }

            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c)
                {
                    var stop = c is Transform ? typeof(Transform) : c is Behaviour ? typeof(Behaviour) : typeof(Component);
                    CopyFields(c, pair.Value, map, stop, 0);
                }

            var t = root.m_Transform;
            var st = source.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                root.m_IsAsset = parent.gameObject.m_IsAsset;
            }
            else EngineLoop.s_Roots.Add(root);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                t.position = st.position;
                t.rotation = st.rotation;
            }
            if (!root.m_IsAsset && root.activeInHierarchy) Lifecycle.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            if (src.m_Transform is RectTransform) go.m_Transform.ReplaceWith(new RectTransform());
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.hideFlags = src.hideFlags;
            var st = src.m_Transform;
            var t = go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[src] = go;
            map[st] = t;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)CreateLike(c);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in st.m_Children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.m_Transform.m_Parent = t;
                t.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        static object CreateLike(object o)
        {
            var type = o.GetType();
            if (type.GetConstructor(Declared, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            if (copy is Object uo) uo.m_InstanceID = Object.NewInstanceID();
            return copy;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop, int depth)
        {
            for (var t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(Declared))
                    if (stub ? !f.IsLiteral : IsSerialized(f))
                        f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
            }
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null value stays null in the clone; Unity's serializer gives a null serializable
            // class, array or list field a new empty value instead.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            var type = v.GetType();
            // Past ten levels of nesting the value is shared with the original instead of copied,
            // whereas Unity's serializer stops at a depth limit of ten and leaves deeper data out
            // of the clone.
            if (type.IsValueType || v is string || depth > 10) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var copy = (IList)Activator.CreateInstance(type, src.Count);
                foreach (var item in src) copy.Add(CloneValue(item, map, depth + 1));
                return copy;
            }
            if (IsSerializableClass(type))
            {
                var copy = CreateLike(v);
                CopyFields(v, copy, map, typeof(object), depth + 1);
                return copy;
            }
            return v;
        }

        static bool IsSerializableClass(Type t) =>
            (t.IsDefined(typeof(SerializableAttribute), false) || (t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine")) &&
            !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;

        static bool IsSerializableElement(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            (t.IsValueType && t.Namespace == "UnityEngine") || IsSerializableClass(t);

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);

        internal static List<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                chain.Insert(0, t);
            var result = new List<FieldInfo>();
            foreach (var t in chain)
                foreach (var f in t.GetFields(Declared))
                    if (IsSerialized(f)) result.Add(f);
            return result;
        }
    }
}
