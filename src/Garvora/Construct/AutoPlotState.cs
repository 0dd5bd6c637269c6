/*
 * Base for the auto-plot states. Each state is bound to its FSM and a StateUID that also serves as
 * its unique id and transition key. Entering and leaving are logged by state name, and
 * TransitionTo moves the FSM to a target state.
 */
namespace Garvora.Construct
{
    using PelviRio;

    public abstract class AutoPlotState : FSMState
    {
        public AutoPlotFSM Fsm { get; private set; }
        public AutoPlotFSM.StateUID Uid { get; private set; }

        public AutoPlotState(AutoPlotFSM fsm, AutoPlotFSM.StateUID uid)
        {
            Fsm = fsm;
            Uid = uid;
        }

        public override int GetUniqueId()
        {
            return (int)Uid;
        }

        public override void DoBeforeEntering(IFSMHost host)
        {
            base.DoBeforeEntering(host);
            GameDebug.LogWarning("Entering AutoPlot state " + (AutoPlotFSM.StateUID)GetUniqueId());
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
            GameDebug.LogWarning("Leaving AutoPlot state " + (AutoPlotFSM.StateUID)GetUniqueId());
        }

        /// <summary>
        /// Throws if the target state was never added to the FSM.
        /// </summary>
        protected void TransitionTo(AutoPlotFSM.StateUID targetState)
        {
            Fsm.PerformTransition(Fsm.GetTransition((int)targetState), null);
        }
    }
}
