// Stand-in for Unity's UnityEngine.Transform (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        internal virtual Vector3 LocalPos { get => m_LocalPosition; set => m_LocalPosition = value; }

        /// <summary>
        /// Only this transform's own setters and SetParent set this flag. Moving a parent leaves
        /// its children's flag untouched, whereas Unity marks the children as changed too.
        /// </summary>
        public bool hasChanged { get; set; }

        public Vector3 localPosition { get => LocalPos; set { LocalPos = value; hasChanged = true; } }
        public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = value; hasChanged = true; } }
        public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? LocalPos : m_Parent.TransformPoint(LocalPos);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>
        /// Multiplies local scales component by component up the parent chain, e.g. a parent at
        /// (2,1,1) and a child at (1,3,1) give (2,3,1). Unity derives lossyScale from the world
        /// matrix instead, so the two differ when a parent is both rotated and scaled unevenly.
        /// </summary>
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 position)
        {
            for (var t = this; t != null; t = t.m_Parent)
                position = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, position) + t.LocalPos;
            return position;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            if (m_Parent != null) position = m_Parent.InverseTransformPoint(position);
            return DivideScale(Quaternion.Inverse(m_LocalRotation) * (position - LocalPos), m_LocalScale);
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            for (var t = this; t != null; t = t.m_Parent)
                vector = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, vector);
            return vector;
        }

        public Vector3 TransformVector(float x, float y, float z) => TransformVector(new Vector3(x, y, z));

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        static Vector3 DivideScale(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            for (var t = parent; t != null; t = t.m_Parent)
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent would make a cycle"); return; }
            var go = gameObject;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            Detach();
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else if (!go.m_IsAsset) EngineLoop.s_Roots.Add(go);
            if (worldPositionStays)
            {
                rotation = wr;
                localScale = DivideScale(ws, parent == null ? Vector3.one : parent.lossyScale);
                position = wp;
            }
            hasChanged = true;
            if (!go.m_IsAsset) Lifecycle.ActiveChanged(go, was);
        }

        internal void Detach()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineLoop.s_Roots.Remove(gameObject);
            m_Parent = null;
        }

        internal void ReplaceWith(Transform t)
        {
            var go = gameObject;
            t.m_Parent = m_Parent;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            t.m_Children.AddRange(m_Children);
            foreach (var child in m_Children) child.m_Parent = t;
            t.m_GameObject = go;
            go.m_Components[go.m_Components.IndexOf(this)] = t;
            go.m_Transform = t;
            t.m_LocalRotation = m_LocalRotation;
            t.m_LocalScale = m_LocalScale;
            t.LocalPos = m_LocalPosition;
            m_Destroyed = true;
        }

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var child in t.m_Children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() => m_Parent != null ? m_Parent.m_Children.IndexOf(this) : EngineLoop.s_Roots.IndexOf(gameObject);

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                var roots = EngineLoop.s_Roots;
                if (!roots.Remove(gameObject)) return;
                roots.Insert(System.Math.Clamp(index, 0, roots.Count), gameObject);
                return;
            }
            var list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(System.Math.Clamp(index, 0, list.Count), this);
        }

        /// <summary>
        /// A foreach here walks a copy of the children taken when the loop starts, so reparenting
        /// or destroying children inside the loop neither skips nor repeats any of them. Unity's
        /// enumerator instead reads the live child list by index through GetChild.
        /// </summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
    }
}
