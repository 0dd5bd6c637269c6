/*
 * Waiting state, entered when Preparing found one actor of its chosen plot unavailable and stored
 * that actor in Fsm.conflictActor. Every 0.7 seconds Act asks PersonManager for that actor. Once
 * the actor exists and has no CurrentActorController, the machine goes back to Preparing to pick a
 * plot again. Pause and end events lead to Paused or Ended, and leaving clears conflictActor and
 * the timer.
 */
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 等待角色播放动画状态类
    /// </summary>
    public class AutoPlotStatePrepareConflict : AutoPlotState
    {
        public AutoPlotStatePrepareConflict(AutoPlotFSM fsm) : base(fsm, AutoPlotFSM.StateUID.PrepareConflict)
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

            Fsm.conflictActor = null;
            // Reset so that a later entry waits a full interval.
            time = 0;
        }

        public override void Reason(IFSMHost host)
        {
            base.Reason(host);
        }

        /// <summary>
        /// 若 ...返回true
        /// 1. person == null
        /// 2. person.controller != null
        /// </summary>
        /// <returns></returns>
        private bool CheckActorConflict()
        {
            Person person = PersonManager.Instance.GetPerson(Fsm.conflictActor);
            // A missing person also counts as a conflict, so the state keeps waiting until the
            // actor exists and is free.
            bool isConflict = (person == null || person.CurrentActorController != null);
            return isConflict;
        }

        
        /// <summary>
        /// Seconds between checks.
        /// </summary>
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

            // Reset to zero rather than reduced by the interval, so leftover time is dropped; at
            // 60 frames per second a check runs roughly every 42 frames.
            time = 0;
            
            bool hasConflict = CheckActorConflict();
            if (!hasConflict)
            {
                TransitionTo(AutoPlotFSM.StateUID.Preparing);
            }
        }
    }
}
