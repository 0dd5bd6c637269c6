/*
 * One state of an FSMSystem. Each state knows its own outgoing transitions: AddTransition maps a
 * transition (by its ID) to the state it leads to. The callbacks do nothing here; states override
 * the ones they need.
 */
using System.Collections.Generic;

namespace PelviRio
{
    public abstract class FSMState
    {
        private readonly Dictionary<int, FSMState> _transitions = new Dictionary<int, FSMState>();

        public abstract int GetUniqueId();

        public void AddTransition(FSMTransition trans, FSMState state)
        {
            _transitions[trans.ID] = state;
        }

        internal FSMState GetOutputState(FSMTransition trans)
        {
            FSMState state;
            _transitions.TryGetValue(trans.ID, out state);
            return state;
        }

        public virtual void DoBeforeEntering(IFSMHost host)
        {
        }

        public virtual void DoBeforeLeaving(IFSMHost host)
        {
        }

        public virtual void Reason(IFSMHost host)
        {
        }

        public virtual void Act(IFSMHost host)
        {
        }
    }
}
