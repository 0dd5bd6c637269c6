/*
 * Terminal auto-plot state. Each override only defers to the base, and Setup gives it no outgoing
 * transition, so the FSM stays here once it has entered.
 */
namespace Garvora.Construct
{
    using PelviRio;

    public class AutoPlotStateEnded : AutoPlotState
    {
        public AutoPlotStateEnded(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.Ended)
        {
        }

        public override void DoBeforeEntering(IFSMHost host)
        {
            base.DoBeforeEntering(host);
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
        }

        public override void Reason(IFSMHost host)
        {
            base.Reason(host);
        }

        public override void Act(IFSMHost host)
        {
            base.Act(host);
        }
    }
}
