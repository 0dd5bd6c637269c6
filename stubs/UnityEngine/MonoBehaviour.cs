// Stand-in for Unity's UnityEngine.MonoBehaviour (engine not available here).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unity's MonoBehaviour also has StartCoroutine overloads that take a method name, with or
        /// without an argument. This stub has neither, so a coroutine can only be started from an
        /// IEnumerator.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineLoop.s_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => StopWhere(c => ReferenceEquals(c.m_Routine, routine));
        public void StopCoroutine(Coroutine routine) => StopWhere(c => ReferenceEquals(c, routine));
        public void StopCoroutine(string methodName) => StopWhere(c => c.MethodName == methodName);
        public void StopAllCoroutines() => StopWhere(c => true);

        void StopWhere(System.Predicate<Coroutine> match)
        {
            foreach (var c in EngineLoop.s_Coroutines.ToArray())
                if (ReferenceEquals(c.m_Owner, this) && match(c)) c.Stop();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new InvokeEntry
            {
                m_Target = this, m_Method = methodName, m_Due = EngineLoop.s_Time + time, m_Repeat = repeatRate, m_Frame = EngineLoop.s_Frame
            });
        }

        public void CancelInvoke() => EngineLoop.s_Invokes.RemoveAll(e => ReferenceEquals(e.m_Target, this));
        public void CancelInvoke(string methodName) => EngineLoop.s_Invokes.RemoveAll(e => ReferenceEquals(e.m_Target, this) && e.m_Method == methodName);
        public bool IsInvoking() => EngineLoop.s_Invokes.Exists(e => ReferenceEquals(e.m_Target, this));
        public bool IsInvoking(string methodName) => EngineLoop.s_Invokes.Exists(e => ReferenceEquals(e.m_Target, this) && e.m_Method == methodName);
    }
}
