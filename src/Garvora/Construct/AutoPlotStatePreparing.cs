/*
 * Preparing state of the auto-plot state machine, the state the others return to. On entry it
 * starts a timer for a random time between the line's configured minimum and maximum waiting time.
 * After the timer fires, the next Act generates a plot and picks the next state: PrepareConflict
 * if an actor is missing or busy, PrepareNull if no plot came back, otherwise Playing after
 * storing the plot in PlayingPlots for the line. Pause and end events lead to Paused or Ended at
 * any time while waiting.
 */
using System;
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    public class AutoPlotStatePreparing : AutoPlotState
    {
        /// <summary>
        /// Id of the pending wait timer, or null when none is running.
        /// </summary>
        private int? waitingTimerId;
        
        public AutoPlotStatePreparing(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.Preparing)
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

        /// <summary>
        /// 是否可以检查剧情
        /// </summary>
        private bool canCheckPlot = false;
        
        public override void DoBeforeEntering(IFSMHost host)
        {
            base.DoBeforeEntering(host);
            CitrusEventManager.instance.AddListener<AutoPlotPauseEvent>(PausePlotCallback);
            CitrusEventManager.instance.AddListener<AutoPlotEndEvent>(EndPlotCallback);

            float min = Singleton<AutoPlotAIManager>.Instance.GetPlotWaitingTime(Fsm.PlotLine).min;
            float max = Singleton<AutoPlotAIManager>.Instance.GetPlotWaitingTime(Fsm.PlotLine).max;
            // Random.Range with float arguments can return either bound; min 2 and max 5 waits
            // somewhere from 2 to 5 seconds.
            float waitingTime = UnityEngine.Random.Range(min, max);
            
            waitingTimerId = UnityTimer.Start(null, waitingTime, () =>
            {
                // Cleared first so that DoBeforeLeaving does not try to stop a timer that has
                // already fired.
                waitingTimerId = null;
                canCheckPlot = true;
            });
        }

        public override void DoBeforeLeaving(IFSMHost host)
        {
            base.DoBeforeLeaving(host);
            CitrusEventManager.instance.RemoveListener<AutoPlotPauseEvent>(PausePlotCallback);
            CitrusEventManager.instance.RemoveListener<AutoPlotEndEvent>(EndPlotCallback);
            canCheckPlot = false;
    
            // Stopping the pending timer keeps it from setting canCheckPlot after the state is
            // left, which would make the next entry check at once without waiting.
            if (waitingTimerId != null)
            {
                UnityTimer.Instance.StopTimer((int)waitingTimerId);
                waitingTimerId = null;
            }
        }

        public override void Reason(IFSMHost host)
        {
            base.Reason(host);
        }

        /// <summary>
        /// 返回冲突人物id，null = 值无冲突
        /// </summary>
        /// <param name="plot"></param>
        /// <returns></returns>
        private string CheckActorConflict(AutoPlotAIManager.PlotInfo plot)
        {
            string actorId = null;
            
            // 检查冲突
            if (plot != null && plot.actors.Length > 0)
            {
                for (int i = 0; i < plot.actors.Length; i++)
                {
                    var person = PersonManager.Instance.GetPerson(plot.actors[i]);
                    // An actor conflicts if PersonManager has no such person or the person already
                    // has a CurrentActorController; only the first such actor is returned.
                    bool isConflict = person == null || person.CurrentActorController != null;
                    
                    if (isConflict)
                    {
                        actorId = plot.actors[i];
                        break;
                    }
                }
            }

            return actorId;
        }
        
        public override void Act(IFSMHost host)
        {
            base.Act(host);
            if (canCheckPlot)
            {
                // Consumed at once so that only one plot is generated per wait.
                canCheckPlot = false;
                var plot = Singleton<AutoPlotAIManager>.Instance.GenerateAutoPlot(Fsm.PlotLine);
                
                var conflictActorID = CheckActorConflict(plot);
                
                // Tested before the null case; CheckActorConflict returns null for a null plot, so
                // a missing plot reaches the next branch.
                if (conflictActorID != null)
                {
                    // 产生冲突
                    Fsm.conflictActor = conflictActorID;
                    TransitionTo(AutoPlotFSM.StateUID.PrepareConflict);
                }
                else if(plot == null)
                {
                    TransitionTo(AutoPlotFSM.StateUID.PrepareNull);
                }
                else
                {
                    // 无冲突，转为播放状态
                    int line = Fsm.PlotLine;
                    // Playing reads this slot on entry, so it must be set before the transition.
                    Singleton<AutoPlotAIManager>.Instance.PlayingPlots[line] = plot;
                    
                    TransitionTo(AutoPlotFSM.StateUID.Playing);

                }
            }
        }
    }
}
