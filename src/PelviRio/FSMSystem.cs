/*
 * Holds the current state of a state machine. The first state added becomes current (without its
 * DoBeforeEntering: the owner calls that when it starts the machine). PerformTransition moves along
 * one of the current state's transitions and reports false, changing nothing, when the current
 * state has no such transition.
 */
namespace PelviRio
{
    public class FSMSystem
    {
        protected FSMState mCurrentState;

        public FSMState CurrentState
        {
            get { return mCurrentState; }
        }

        public int CurrentStateID
        {
            get { return mCurrentState == null ? 0 : mCurrentState.GetUniqueId(); }
        }

        public virtual void AddState(FSMState s)
        {
            if (mCurrentState == null)
            {
                mCurrentState = s;
            }
        }

        public bool PerformTransition(FSMTransition trans, IFSMHost host = null)
        {
            FSMState next = mCurrentState.GetOutputState(trans);
            if (next == null)
            {
                return false;
            }
            FSMState previous = mCurrentState;
            previous.DoBeforeLeaving(host);
            // The new state is current before it is entered, so an entering state may move on at
            // once through another transition.
            mCurrentState = next;
            next.DoBeforeEntering(host);
            return true;
        }
    }
}
