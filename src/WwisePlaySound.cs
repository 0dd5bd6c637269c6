/*
 * Component that posts the Wwise event stored at a given index of its inspector list, logging the
 * event as a warning first; indexes at or past the list's end do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using PelviRio;

public class WwisePlaySound : MonoBehaviour
{
    public List<WwiseAudioManager.EventType> WwisEventTypes = new List<WwiseAudioManager.EventType>();
    public void PlaySound(int index)
    {
        if (index < WwisEventTypes.Count)
        {
            GameDebug.LogWarning(WwisEventTypes[index]);
            Singleton<WwiseAudioManager>.Instance.PostEvent(WwisEventTypes[index]);
        }
    }
}
