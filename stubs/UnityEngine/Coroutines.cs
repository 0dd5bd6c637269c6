// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitUntil, WaitWhile, CustomYieldInstruction, AsyncOperation (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines run on a stack of enumerators: a yielded IEnumerator is pushed and runs before
    /// its parent resumes. EngineLoop polls Ready on each pass and then calls Advance, which
    /// records the yielded wait and stops the coroutine when the stack empties or a step throws.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, while Unity also reports values in between as the
        /// operation proceeds.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        double m_ResumeAt;
        int m_LastFrame = -1;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame => m_Wait is WaitForEndOfFrame;

        internal string MethodName
        {
            get
            {
                var n = m_Routine.GetType().Name;
                int a = n.IndexOf('<'), b = n.IndexOf('>');
                return a == 0 && b > 0 ? n.Substring(1, b - 1) : n;
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_Done) return false;
            if (endOfFrame || WaitsForEndOfFrame) return endOfFrame && WaitsForEndOfFrame;
            if (m_LastFrame == EngineLoop.s_Frame) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return EngineLoop.s_Time + 1e-6 >= m_ResumeAt;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Advance()
        {
            m_LastFrame = EngineLoop.s_Frame;
            while (m_Stack.Count > 0)
            {
                bool more;
                try { more = m_Stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                var current = m_Stack.Peek().Current;
                if (current is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = current;
                if (current is WaitForSeconds w) m_ResumeAt = EngineLoop.s_Time + w.m_Seconds;
                return;
            }
            Stop();
        }

        internal void Stop()
        {
            m_Done = true;
            EngineLoop.s_Coroutines.Remove(this);
        }
    }

    sealed class InvokeEntry
    {
        internal MonoBehaviour m_Target;
        internal string m_Method;
        internal double m_Due;
        internal float m_Repeat;
        internal int m_Frame;
    }
}
