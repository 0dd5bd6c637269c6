/*
 * ConstructFxSetData is an asset of named effect sets. Each ConstructFxSet lists effects to play
 * on facilities that RegionManager finds by GUID, plus an optional audio event. ShowConstructFx
 * starts every effect whose facility exists and counts them in _showCount; when the last
 * OnFacilityFxComplete brings the count back to zero, it calls the completion callback.
 * CreateConstructFx instead creates each distinct effect name once with a draw index. Outside play
 * mode, both methods call RegionListToDict before looking up facilities.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    [Serializable]
    public class ConstructFxSetData : ScriptableObject
    {
        [SerializeField] public List<ConstructFxSet> ConstructFxList = new List<ConstructFxSet>();
    }

    [Serializable]
    public class ConstructFxSet
    {
        [SerializeField] public string Name;
        [SerializeField] public List<ConstructFx> FxList = new List<ConstructFx>();

        [SerializeField] public string AudioEventName;
        [SerializeField] public float AudioDelay;

        /// <summary>
        /// Not serialized, so it is not saved with the asset.
        /// </summary>
        [NonSerialized] public bool IsFoldOut;

        /// <summary>
        /// Private and not marked SerializeField, so Unity does not save it; it counts effects
        /// still running from the current show.
        /// </summary>
        private int _showCount;
        private Action _onFxComplete;

        public void AddConstructFx()
        {
            var fx = new ConstructFx();

            fx.FacilityID = string.Empty;
            fx.Delay = 0;
            fx.FxName = string.Empty;

            FxList.Add(fx);
        }

        public void AddConstructFx(string facGUID)
        {
            var fx = new ConstructFx();

            fx.FacilityID = facGUID;
            fx.Delay = 0;
            fx.FxName = string.Empty;


            FxList.Add(fx);
        }

        public void RemoveConstructFx(ConstructFx fx)
        {
            FxList.Remove(fx);
        }

        public void ShowConstructFx()
        {
            ShowConstructFx(null);
        }

        public void ShowConstructFx(Action onFxComplete)
        {
            // While a show is in progress the call returns without storing onFxComplete, so that
            // callback is never called.
            if (_showCount != 0)
            {
                return;
            }

            _onFxComplete = onFxComplete;

            if (!Application.isPlaying)
            {
                RegionManager.Instance.RegionListToDict();
            }

            //播放
            for (int i = 0; i < FxList.Count; i++)
            {
                var facility = RegionManager.Instance.FindFacilityByGUID(FxList[i].FacilityID);

                if (facility != null)
                {
                    facility.ShowConstructFx(FxList[i].FxName, FxList[i].Delay, OnFacilityFxComplete);
                    // Facilities that are not found are skipped and add nothing to the count.
                    ++_showCount;
                }
            }

            // When no facility is found, completion is reported at once.
            if (_showCount == 0 && _onFxComplete != null)
            {
                _onFxComplete();
                _onFxComplete = null;
            }

            //播放音效
            if (!string.IsNullOrEmpty(AudioEventName))
            {
                // Scheduled separately from the effects; it neither changes _showCount nor affects
                // the completion callback.
                TimerUtility.Instance.AddDelay("ConstructAudio_" + ConstructUtility.GetTimeStamp(), AudioDelay, () =>
                {
                    Singleton<ConstructManager>.Instance.SendAudioEvent(AudioEventName);
                }, null);
            }
        }

        public void CreateConstructFx(int drawIndex)
        {
            if (!Application.isPlaying)
            {
                RegionManager.Instance.RegionListToDict();
            }

            var temp = new List<string>();

            //播放
            for (int i = 0; i < FxList.Count; i++)
            {
                var facility = RegionManager.Instance.FindFacilityByGUID(FxList[i].FacilityID);

                if (facility != null)
                {
                    // Names are deduplicated across the whole list, so only the first found
                    // facility using a name gets that effect; (A, dust), (B, dust), (B, spark)
                    // creates dust on A and spark on B.
                    if (!temp.Contains(FxList[i].FxName))
                    {
                        facility.CreateConstructFx(FxList[i].FxName, drawIndex);
                        temp.Add(FxList[i].FxName);
                    }
                }
            }
        }

        private void OnFacilityFxComplete()
        {
            --_showCount;

            // The callback is cleared after it is called, so it runs once per show.
            if (_showCount == 0 && _onFxComplete != null)
            {
                _onFxComplete();
                _onFxComplete = null;
            }
        }

        public void CopyData(ConstructFxSet set2)
        {
            Name = set2.Name;

            // New ConstructFx objects are built so the two sets share no entries; AudioEventName
            // and AudioDelay are left as they were.
            FxList.Clear();

            for (int i = 0; i < set2.FxList.Count; i++)
            {
                var fx = new ConstructFx();

                fx.FacilityID = set2.FxList[i].FacilityID;
                fx.Delay = set2.FxList[i].Delay;
                fx.FxName = set2.FxList[i].FxName;
                
                FxList.Add(fx);
            }
        }
    }

    [Serializable]
    public class ConstructFx
    {
        [SerializeField] public string FacilityID;
        [SerializeField] public float Delay;
        [SerializeField] public string FxName;

        public void SetAsDelayDestroy()
        {
        }
    }
}
