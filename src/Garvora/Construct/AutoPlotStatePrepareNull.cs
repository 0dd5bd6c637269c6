/*
 * Waiting state, entered when Preparing got no plot from GenerateAutoPlot for this machine's
 * PlotLine. Every 0.7 seconds Act calls GenerateAutoPlot again. As soon as a plot comes back, the
 * machine goes to Preparing, which waits and generates its own plot, so the one found here is not
 * kept. Pause and end events lead to Paused or Ended; leaving resets the timer.
 */
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 等待角色播放动画状态类
    /// </summary>
    public class AutoPlotStatePrepareNull : AutoPlotState
    {
        public AutoPlotStatePrepareNull(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.PrepareNull)
        {
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="evt"></param>
        public void PausePlotCallback(AutoPlotPauseEvent evt)
        {
            TransitionTo(AutoPlotFSM.StateUID.Paused);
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
            CitrusEventManager.instance.AddListener<AutoPlotPauseEvent>(PausePlotCallback);
            CitrusEventManager.instance.AddListener<AutoPlotEndEvent>(EndPlotCallback);
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
            CitrusEventManager.instance.RemoveListener<AutoPlotPauseEvent>(PausePlotCallback);
            CitrusEventManager.instance.RemoveListener<AutoPlotEndEvent>(EndPlotCallback);

            time = 0;
        }

        public override void Reason(IFSMHost host)
        {
            base.Reason(host);
        }
        
        
        private readonly float intervalCheck = 0.7f;
        private float time = 0;

        public override void Act(IFSMHost host)
        {
            base.Act(host);
            time += Time.deltaTime;

            if (time < intervalCheck)
            {
                return;
            }

            // Reset rather than reduced by the interval, so one long frame still causes only one
            // attempt.
            time = 0;
            
            var newPlotInfo = Singleton<AutoPlotAIManager>.Instance.GenerateAutoPlot(Fsm.PlotLine);
            if (newPlotInfo != null)
            {
                TransitionTo(AutoPlotFSM.StateUID.Preparing);
            }
        }
    }
}
