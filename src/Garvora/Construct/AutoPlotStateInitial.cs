/*
 * Starting auto-plot state. It idles until StartFSM sets IsStart, and the next Act then moves the
 * FSM to Preparing.
 */
namespace Garvora.Construct
{
    using PelviRio;

    public class AutoPlotStateInitial : AutoPlotState
    {
        public AutoPlotStateInitial(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.Initial)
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

        /// <summary>
        /// Act follows Reason in AutoPlotFSM.Update, so the move happens on the first update after
        /// StartFSM.
        /// </summary>
        public override void Act(IFSMHost host)
        {
            base.Act(host);

            if (Fsm.IsStart)
            {
                TransitionTo(AutoPlotFSM.StateUID.Preparing);
            }
        }
    }
}
