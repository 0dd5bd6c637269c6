/*
 * Engine-time timer singleton: callbacks are scheduled against Time.time and handed to a private
 * UnityTimerWorker, which Update advances each frame with Time.deltaTime and Time.time. Starting
 * and stopping only queue work, so a timer started or stopped mid-frame takes effect at the next
 * Update. The static Start goes through Instance, while the other members act on whichever
 * instance they are called on.
 */
using UnityEngine;

namespace PelviRio
{
    public class UnityTimer : Singleton<UnityTimer>
    {
        UnityTimerWorker _worker = new UnityTimerWorker();

        /// <summary>
        /// 开启计时器
        /// 关闭计时器请使用UnityTimer.StopTimer()
        /// </summary>
        /// <param name="obj">负责人</param>
        /// <param name="seconds">计时时长</param>
        /// <param name="action">完成回调</param>
        /// <returns></returns>
        public static int Start(MonoBehaviour obj, float seconds, Callback action)
        {
            return Instance._worker.StartTimer(Time.time, seconds, action);
        }

        /// <summary>
        /// 开启计时器
        /// NOTE: GameObject或者Component关闭/销毁后，GC无法回收引用。必须stop或者clearall。
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="executeNowWithZeroDelay">如果seconds==0，是否立即执行</param>
        /// <param name="action"></param>
        /// <returns></returns>
        public void StartTimer(float seconds, bool executeNowWithZeroDelay, Callback action)
        {
            // Only a delay of zero or less counts as zero; the callback then runs synchronously
            // and nothing is queued. Otherwise the timer's ID is not returned, so only ClearALL
            // can cancel it.
            if (executeNowWithZeroDelay && seconds < float.Epsilon)
            {
                action();
            }
            else
            {
                _worker.StartTimer(Time.time, seconds, action);
            }
        }

        /// <summary>
        /// 开启计时器
        /// NOTE: GameObject或者Component关闭/销毁后，GC无法回收引用。必须stop或者clearall。
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public int StartTimer(float seconds, Callback action)
        {
            // The returned ID is the one StopTimer expects.
            return _worker.StartTimer(Time.time, seconds, action);
        }

        /// <summary>
        /// 停止计时器
        /// </summary>
        /// <param name="timerID"></param>
        public void StopTimer(int timerID)
        {
            // A warning is logged on every stop request, whether or not the ID matches a live
            // timer.
            Debug.LogWarning("stop timer " + timerID);
            _worker.StopTimer(timerID);
        }

        /// <summary>
        /// 清空所有计时器
        /// </summary>
        public void ClearALL()
        {
            _worker.ClearAll();
        }

        void Update()
        {
            // A timer whose trigger time is at or before Time.time fires in this call, so a delay
            // shorter than one frame fires on the next frame.
            _worker.Update(Time.deltaTime, Time.time);
        }
    }
}
