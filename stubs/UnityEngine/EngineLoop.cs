// Stand-in for Unity's player loop (engine not available here): the host and tests step frames with a fixed time step. Not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Step advances one frame of fixed length. It runs queued Start calls, then FixedUpdate,
    /// Update, due Invokes, coroutines, the Updating event, LateUpdate, LateUpdating, end-of-frame
    /// coroutines, due destroys and pending scene loads, and only then adds the frame's delta to
    /// the clocks. Lifecycle finds parameterless message methods by reflection and caches them per
    /// type and name. It keeps the Awake, OnEnable, Start, OnDisable and OnDestroy order through
    /// each Behaviour's awoken, live and started flags. Reset destroys the roots and clears the
    /// shared lists and clocks so the next test starts empty.
    /// </summary>
    public static class EngineLoop
    {
        public static float StepSeconds = 1f / 60f;
        public static event Action Updating;
        public static event Action LateUpdating;
        public static event Action Resetting;

        internal static double s_Time, s_UnscaledTime;
        internal static int s_Frame;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Behaviour> s_Live = new List<Behaviour>();
        internal static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();

        public static void Step()
        {
            s_Frame++;
            Time.s_DeltaTime = StepSeconds * Time.timeScale;
            Time.s_UnscaledDeltaTime = StepSeconds;
            RunStarts();
            // FixedUpdate runs exactly once per Step, before Update, whereas Unity runs it zero or
            // more times per frame depending on elapsed time.
            CallAll("FixedUpdate");
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            Raise(Updating);
            CallAll("LateUpdate");
            Raise(LateUpdating);
            RunCoroutines(true);
            RunDestroys();
            SceneManagement.SceneManager.LoadPending();
            s_Time += Time.s_DeltaTime;
            s_UnscaledTime += StepSeconds;
        }

        public static void Run(float seconds)
        {
            int steps = (int)Math.Ceiling(seconds / StepSeconds - 1e-4);
            for (int i = 0; i < steps; i++) Step();
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 4 && s_Roots.Count > 0; pass++)
                foreach (var root in s_Roots.ToArray()) Lifecycle.DestroyNow(root);
            s_Roots.Clear();
            s_Live.Clear();
            s_PendingStart.Clear();
            foreach (var c in s_Coroutines.ToArray()) c.Stop();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_Time = s_UnscaledTime = 0;
            s_Frame = 0;
            Time.timeScale = 1f;
            Time.s_DeltaTime = Time.s_UnscaledDeltaTime = StepSeconds;
            Resources.Clear();
            SceneManagement.SceneManager.Clear();
            Application.quitRequested = false;
            PlayerPrefs.Reload();
            Raise(Resetting);
        }

        static void RunStarts()
        {
            var pending = s_PendingStart.ToArray();
            s_PendingStart.Clear();
            foreach (var b in pending)
            {
                b.m_StartQueued = false;
                if (!b.m_Live || b.m_Started) continue;
                b.m_Started = true;
                Lifecycle.Send(b, "Start");
            }
        }

        static void CallAll(string message)
        {
            foreach (var b in s_Live.ToArray())
            {
                if (!b.m_Live || !b.m_Started) continue;
                var m = Lifecycle.FindMessage(b.GetType(), message);
                if (m != null) Lifecycle.Call(b, m, null);
            }
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.m_Frame == s_Frame || s_Time + 1e-6 < e.m_Due) continue;
                if (!Object.IsAlive(e.m_Target)) { s_Invokes.Remove(e); continue; }
                if (e.m_Repeat < 0f) s_Invokes.Remove(e);
                else e.m_Due += Math.Max(e.m_Repeat, 1e-5f);
                var m = Lifecycle.FindMessage(e.m_Target.GetType(), e.m_Method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.m_Target.GetType().Name + "." + e.m_Method + " couldn't be called.");
                else Lifecycle.Call(e.m_Target, m, null);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Advance();
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                var due = s_PendingDestroy.FindAll(p => p.due <= s_Time + 1e-6);
                if (due.Count == 0) break;
                s_PendingDestroy.RemoveAll(p => p.due <= s_Time + 1e-6);
                foreach (var p in due) Lifecycle.DestroyNow(p.obj);
            }
        }

        static void Raise(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (s_Messages.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
            return s_Messages[(type, name)] = m;
        }

        internal static void Send(object target, string name)
        {
            var m = FindMessage(target.GetType(), name);
            if (m != null) Call(target, m, null);
        }

        internal static void Call(object target, MethodBase m, object[] args)
        {
            try
            {
                if (m.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = null;
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    foreach (var candidate in t.GetMethods(Declared))
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                if (m == null) continue;
                any = true;
                Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return any;
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, "Awake");
            }
            if (b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.m_Live) return;
            b.m_Live = true;
            EngineLoop.s_Live.Add(b);
            if (!b.m_Started && !b.m_StartQueued)
            {
                b.m_StartQueued = true;
                EngineLoop.s_PendingStart.Add(b);
            }
            Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_Live) return;
            b.m_Live = false;
            EngineLoop.s_Live.Remove(b);
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (go.m_IsAsset || was == now) return;
            if (now) Activate(go); else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Awaken(c);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is Behaviour b) Disable(b);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.IsAlive(o)) return;
            switch (o)
            {
                case GameObject go:
                    if (!go.m_IsAsset && go.activeInHierarchy) Deactivate(go);
                    go.m_Transform.Detach();
                    Kill(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is Behaviour b) Disable(b);
                    Finish(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                default:
                    if (o is ScriptableObject)
                    {
                        Send(o, "OnDisable");
                        Send(o, "OnDestroy");
                    }
                    o.m_Destroyed = true;
                    break;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) Finish(c);
            go.m_Destroyed = true;
            foreach (var child in go.m_Transform.m_Children.ToArray()) Kill(child.gameObject);
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            if (c is Behaviour b && b.m_Awoken) Send(c, "OnDestroy");
            c.m_Destroyed = true;
        }
    }
}
