/*
 * Plays a configured audio event at this object's position after a delay, and schedules it again
 * each time the owning effect restarts.
 */
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    public class AudioInFx : MonoBehaviour
    {
        /**
         * SendAudioEvent params 1
         */
        public string AudioEvent;


        /**
         * SendAudioEvent params 2
         */
        public float Delay = 0;

        public void Restart()
        {
            // The timer key includes the instance id, so instances do not share a key.
            TimerUtility.Instance.AddDelay("AudioFxDalay_" + GetInstanceID(), Delay, () =>
            {
                ConstructManager.Instance.SendAudioEvent(AudioEvent, transform.position);
            }
                , gameObject);
        }
    }
}
