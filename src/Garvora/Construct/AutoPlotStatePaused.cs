/*
 * Pause state of the auto-plot state machine. While it is active, a resume event sends the machine
 * back to Preparing and an end event sends it to Ended. Listeners are added in DoBeforeEntering
 * and removed in DoBeforeLeaving, so these callbacks fire only while this state is current. Reason
 * and Act add nothing to the base behaviour.
 */
using PelviRio;

namespace Garvora.Construct
{
    /// <summary>
    /// 剧情暂停状态类
    /// </summary>
    public class AutoPlotStatePaused : AutoPlotState
    {
        public AutoPlotStatePaused(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.Paused)
        {
        }

        /// <summary>
        /// 恢复播放
        /// </summary>
        /// <param name="evt"></param>
        public void ResumePlotCallback(AutoPlotResumeEvent evt)
        {
            TransitionTo(AutoPlotFSM.StateUID.Preparing);
        }
        
        /// <summary>
        /// 结束
        /// </summary>
        /// <param name="evt"></param>
        public void EndPlotCallback(AutoPlotEndEvent evt)
        {
            TransitionTo(AutoPlotFSM.StateUID.Ended);
        }

        public override void DoBeforeEntering(IFSMHost host)
        {
            base.DoBeforeEntering(host);
            CitrusEventManager.instance.AddListener<AutoPlotResumeEvent>(ResumePlotCallback);
            CitrusEventManager.instance.AddListener<AutoPlotEndEvent>(EndPlotCallback);
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
            CitrusEventManager.instance.RemoveListener<AutoPlotResumeEvent>(ResumePlotCallback);
            CitrusEventManager.instance.RemoveListener<AutoPlotEndEvent>(EndPlotCallback);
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
