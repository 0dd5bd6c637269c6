/*
 * Playing state. On entry it passes the plot that Preparing stored in PlayingPlots under this
 * machine's PlotLine to AutoPlotAIManager.DOPlayPlot, and it returns to Preparing when playback
 * reports completion. Pause and end events move it to Paused or Ended. On leaving, the plot moves
 * from PlayingPlots to LastPlots for that line and the playing slot is set to null.
 */
using PelviRio;

namespace Garvora.Construct
{
    /// <summary>
    /// 角色动画播放状态类
    /// </summary>
    public class AutoPlotStatePlaying : AutoPlotState
    {
        public AutoPlotStatePlaying(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.Playing)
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
            
            
            Singleton<AutoPlotAIManager>.Instance.DOPlayPlot(
                Singleton<AutoPlotAIManager>.Instance.PlayingPlots[Fsm.PlotLine], 
                (isInterrupt) =>
            {
                // A pause or end event may already have left this state before playback finishes;
                // this check stops a late callback from forcing Preparing. The isInterrupt value
                // is not used.
                if (Fsm.IsInState(AutoPlotFSM.StateUID.Playing))
                {
                    TransitionTo(AutoPlotFSM.StateUID.Preparing);
                }
            });
            
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
            // Recorded whatever caused the exit: completion, pause or end.
            Singleton<AutoPlotAIManager>.Instance.LastPlots[Fsm.PlotLine] =
                Singleton<AutoPlotAIManager>.Instance.PlayingPlots[Fsm.PlotLine];
            Singleton<AutoPlotAIManager>.Instance.PlayingPlots[Fsm.PlotLine] = null;
            
            CitrusEventManager.instance.RemoveListener<AutoPlotPauseEvent>(PausePlotCallback);
            CitrusEventManager.instance.RemoveListener<AutoPlotEndEvent>(EndPlotCallback);
        }
    }
}
