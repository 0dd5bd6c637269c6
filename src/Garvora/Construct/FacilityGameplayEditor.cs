/*
 * Links town facilities to their gameplay settings (repair group, tap popup, replacement
 * facilities and interaction screenplays) and keeps a lookup from repair ID to the facilities in
 * that group. LoadData fills these from the facility base info sheet in ConfManager and matches
 * each row to a live facility through RegionManager by GUID, so the region's facilities must
 * already exist when it runs. The other loaders read the same kind of links from config assets.
 * They always refill the public lists used for editing, but they touch live facilities only while
 * the application is playing. A facility's GameplayData can be the very instance stored in the
 * GUID dictionary, so a change made through either one is seen by both.
 */
using UnityEngine;
using PelviRio;
using System.Collections.Generic;
using System;

namespace Garvora.Construct
{
    public class FacilityGameplayEditor : Singleton<FacilityGameplayEditor>
    {
        /// <summary>
        /// Paths of assets under Resources. The Resources.Load calls below reach the same files by
        /// their path relative to the Resources folder, without the extension, while LoadGameplay
        /// uses the gameplay path in full.
        /// </summary>
        static readonly string ScreenplayPersistentPath = "Assets/AssetConstruct/Resources/Configure/construct_interaction_screenplay.asset";
        static readonly string RepairPersistentPath = "Assets/AssetConstruct/Resources/Configure/construct_repair.asset";
        static readonly string ClickPopPersistentPath = "Assets/AssetConstruct/Resources/Configure/construct_clickpop.asset";
        static readonly string GameplayPersistentPath = "Assets/AssetConstruct/Resources/Configure/construct_gameplay.asset";
        public enum EditorType
        { 
            Screenplay,
            RepairID,            
            ClickPop,
        }

        public EditorType GameplayEditorType;
        public bool IsFacilityHighlight;
        public List<InteractionScreenplayPair> InteractionScreenplayInfoList = new List<InteractionScreenplayPair>();
        public List<RepairFacilityPair> RepairFacilityInfoList = new List<RepairFacilityPair>();
        public List<string> ClickPopFacilityList = new List<string>();

        /// <summary>
        /// Maps a repair ID to the facilities in that repair group; it is filled during loading and
        /// read by GetFacilitysByRepairID.
        /// </summary>
        private Dictionary<string, List<Facility>> repairIdToFacilityList = new Dictionary<string, List<Facility>>();
        /// <summary>
        /// Gameplay data keyed by facility GUID; GetGameplayData adds an empty entry for any GUID
        /// it has not seen before.
        /// </summary>
        private Dictionary<string, FacilityGameplayData> _facilityGameplayData = new Dictionary<string, FacilityGameplayData>();

        public void Unload()
        {
            // Only the repair lookup is cleared; the GUID dictionary and the edit lists keep their
            // contents.
            repairIdToFacilityList.Clear();
        }

        public void OnFacilityGUIDChange(Facility fac, string oldGUID)
        {
            FacilityGameplayData gamePlayData = null;
            // Re-keys the same data object under the facility's new GUID without copying it; if
            // the old GUID has no entry, nothing changes.
            if (_facilityGameplayData.ContainsKey(oldGUID))
            {
                gamePlayData = _facilityGameplayData[oldGUID];
                _facilityGameplayData.Remove(oldGUID);
                _facilityGameplayData[fac.FullGUID] = gamePlayData;
            }            
        }

        public void AddGameplayData(string Guid, FacilityGameplayData data)
        {
            // Overwrites any entry already stored for this GUID.
            _facilityGameplayData[Guid] = data;
        }

        public void LoadData()
        {
            LoadGameplayConf();
        }

        private void LoadScreenplay()
        {
            InteractionScreenplayList list = null;
            list = Resources.Load("Configure/construct_interaction_screenplay", typeof(InteractionScreenplayList)) as InteractionScreenplayList; 

            // The edit list is emptied first, so it stays empty if the asset is missing.
            InteractionScreenplayInfoList.Clear();
            if (list != null)
            {                
                for(int i = 0; i < list.InfoList.Count; ++i)
                {
                    InteractionScreenplayInfoList.Add(list.InfoList[i]);
                    if(Application.isPlaying)
                    {
                        var fac = RegionManager.Instance.FindFacilityByGUID(list.InfoList[i].FacilityID);
                        if (fac == null)
                        {
                            // Config rows whose facility is absent from the region stay in the
                            // edit list but are skipped here.
                            continue;
                        }

                        var gamePlayData = GetGameplayData(list.InfoList[i].FacilityID);
                        fac.GameplayData = gamePlayData;
                        gamePlayData.FacilityGUID = fac.FullGUID;
                        // ScreenplayList and TriggerStateList are parallel: entry j of each
                        // describes one screenplay, so TriggerStateList must be at least as long
                        // as ScreenplayList.
                        for (int j = 0; j < list.InfoList[i].ScreenplayList.Count; ++ j )
                        {
                            var infoData = new InteractScreenplay();
                            infoData.ScreenplayName = list.InfoList[i].ScreenplayList[j];
                            // The stored trigger state is cast by value to
                            // InteractScreenplay.TriggerState, so both enums must keep the same
                            // numbering.
                            infoData.State = (InteractScreenplay.TriggerState)list.InfoList[i].TriggerStateList[j];
                            gamePlayData.InteractScreenplayList.Add(infoData);
                        }
                    }
                }
            }            
        }
        
        private void LoadRepairID()
        {
            RepairFacilityList list = null;
            list = Resources.Load("Configure/construct_repair", typeof(RepairFacilityList)) as RepairFacilityList;
            RepairFacilityInfoList.Clear();
            // Both the edit list and the repair lookup are rebuilt from scratch.
            repairIdToFacilityList.Clear();
            if (list != null)
            {
                for (int i = 0; i < list.InfoList.Count; ++i)
                {
                    RepairFacilityInfoList.Add(list.InfoList[i]);
                    if (Application.isPlaying)
                    {
                        List<Facility> facList = new List<Facility>();
                        // Only facilities found in the region enter the group; GUIDs with no
                        // matching facility are dropped without notice.
                        for (int j = 0; j < list.InfoList[i].FacilityIDList.Count; ++j)
                        {
                            var fac = RegionManager.Instance.FindFacilityByGUID(list.InfoList[i].FacilityIDList[j]);
                            if (fac != null)
                            {
                                facList.Add(fac);
                                var gamePlayData = GetGameplayData(list.InfoList[i].FacilityIDList[j]);
                                fac.GameplayData = gamePlayData;
                                gamePlayData.FacilityGUID = fac.FullGUID;
                                gamePlayData.RepairID = list.InfoList[i].RepairID;
                            }
                        }
                        // The list is assigned rather than appended, so a repair ID listed twice
                        // keeps only the facilities of its last entry.
                        repairIdToFacilityList[list.InfoList[i].RepairID] = facList;
                    }
                }
            }
            else
            {
                Debug.LogError("Can Load Repair Data!!!");
            }
        }

        private void LoadClickPop()
        {
            ClickPopFacilityList list = null;
            list = Resources.Load("Configure/construct_clickpop", typeof(ClickPopFacilityList)) as ClickPopFacilityList;
            this.ClickPopFacilityList.Clear();
            if (list != null)
            {
                for (int i = 0; i < list.InfoList.Count; ++i)
                {
                    this.ClickPopFacilityList.Add(list.InfoList[i]);
                    if (Application.isPlaying)
                    {
                        var fac = RegionManager.Instance.FindFacilityByGUID(list.InfoList[i]);
                        if (fac != null)
                        {
                            var gamePlayData = GetGameplayData(list.InfoList[i]);
                            fac.GameplayData = gamePlayData;
                            gamePlayData.FacilityGUID = fac.FullGUID;
                            // This loader only ever sets the popup flag; it never turns it off.
                            gamePlayData.IsClickPop = true;
                        }
                    }                    
                }
            }
            Debug.LogWarning("ClickPopFacilityList.Count = " + this.ClickPopFacilityList.Count);
        }

        private void LoadGameplay()
        {
            FacilityGameplayList list = null;
            list = GameAssetManager.LoadAssetSync<FacilityGameplayList>(GameplayPersistentPath);
            // Replaces the whole GUID dictionary, so any data added earlier through
            // AddGameplayData or GetGameplayData is dropped.
            _facilityGameplayData.Clear();
            if (list != null)
            {
                for (int i = 0; i < list.datas.Count; ++i)
                {
                    FacilityGameplayData data = list.datas[i];

                    // If a GUID is listed twice, its last entry wins.
                    _facilityGameplayData[data.FacilityGUID] = data;
                    if (Application.isPlaying)
                    {
                        var fac = RegionManager.Instance.FindFacilityByGUID(data.FacilityGUID);
                        if (fac != null)
                        {
                            fac.GameplayData = data;
                            if (!string.IsNullOrEmpty(data.RepairID))
                            {
                                // Unlike LoadRepairID, this appends to existing groups without
                                // clearing them first, so the result depends on which loaders ran
                                // before it.
                                List<Facility> facList;
                                if (repairIdToFacilityList.ContainsKey(data.RepairID))
                                {
                                    facList = repairIdToFacilityList[data.RepairID];
                                }
                                else
                                {
                                    facList = new List<Facility>();
                                    repairIdToFacilityList[data.RepairID] = facList;
                                }

                                facList.Add(fac);
                            }
                        }
                    }

                }
            }

            Debug.LogWarning("ClickPopFacilityList.Count = " + ClickPopFacilityList.Count);
        }


        private void LoadGameplayConf()
        {
            // Returns at once when the application is not playing, leaving every field unchanged.
            if (!Application.isPlaying)
            {
                return;
            }
            // The lookup is rebuilt from the sheet on each call, so calling LoadData again does
            // not duplicate group members.
            repairIdToFacilityList.Clear();
            var baseInfo = SimpleSingleton<ConfManager>.Instance.LoadFacilityBaseInfoSheet().DataArray;
            if (baseInfo != null)
            {
                for (int i = 0; i < baseInfo.Length; ++i)
                {
                    var data = baseInfo[i];
                    Facility fac = RegionManager.Instance.FindFacilityByGUID(data.FacilityId);
                    if (fac != null)
                    {
                        // Existing GameplayData, such as data attached by another loader, is kept;
                        // only its repair, popup and replacement fields are overwritten.
                        if(fac.GameplayData == null)
                        {
                            fac.GameplayData = new FacilityGameplayData();
                        }
                        fac.GameplayData.RepairID = data.RepairId;
                        fac.GameplayData.IsClickPop = data.IsClickPop;
                        // Copies replacement GUIDs in order until the first empty one, and ignores
                        // any beyond the length of ReplaceFacilityGUIDArray. For example, {"a",
                        // "", "c"} copies only "a" and leaves the later slots as they were.
                        for (int j = 0; j < data.ReplaceFacilityId.Length; ++j)
                        {
                            if (string.IsNullOrEmpty(data.ReplaceFacilityId[j]))
                            {
                                break;
                            }
                            if (j < fac.GameplayData.ReplaceFacilityGUIDArray.Length)
                            {
                                fac.GameplayData.ReplaceFacilityGUIDArray[j] = data.ReplaceFacilityId[j];
                            }
                        }
                        
                        // Rows with an empty repair ID join no group.
                        if (!string.IsNullOrEmpty(data.RepairId))
                        {
                            List<Facility> facList;
                            if (repairIdToFacilityList.ContainsKey(data.RepairId))
                            {
                                facList = repairIdToFacilityList[data.RepairId];
                            }
                            else
                            {
                                facList = new List<Facility>();
                                repairIdToFacilityList[data.RepairId] = facList;
                            }
                            facList.Add(fac);
                        }
                    }
                }
            }
        }

        
        public void SaveData()
        {
        }

        /// <summary>
        /// Returns the stored data for a GUID, creating and storing an empty one on first use, so
        /// repeated calls for the same GUID share one object.
        /// </summary>
        private FacilityGameplayData GetGameplayData(string facGUID)
        {
            FacilityGameplayData gamePlayData = null;
            if (!_facilityGameplayData.ContainsKey(facGUID))
            {
                gamePlayData = new FacilityGameplayData();
                _facilityGameplayData[facGUID] = gamePlayData;
            }
            else
            {
                gamePlayData = _facilityGameplayData[facGUID];
            }
            return gamePlayData;
        }

        public void AddInteractionScreenplayInfo()
        {
            InteractionScreenplayPair data = new InteractionScreenplayPair();
            // The new pair gets a random GUID as its facility ID and one empty screenplay with
            // trigger state All, which keeps the two lists the same length.
            data.FacilityID = Guid.NewGuid().ToString();
            data.IsFoldOut = true;
            data.ScreenplayList.Add(string.Empty);
            data.TriggerStateList.Add(InteractionScreenplayPair.TriggerState.All);
            InteractionScreenplayInfoList.Add(data);
        }

        public void RemoveInteractionScreenplayInfo(InteractionScreenplayPair pair)
        {
            InteractionScreenplayInfoList.Remove(pair);
        }

        public void GetFacilitysByRepairID(string repairId, List<Facility> facList)
        {
            // The caller's list is always cleared first and stays empty for an unknown repair ID.
            // It then receives the group's references, so the internal list cannot be changed
            // through it.
            facList.Clear();
            if (!repairIdToFacilityList.ContainsKey(repairId))
            {
                return;
            }
            List<Facility> methList = repairIdToFacilityList[repairId];            
            for (int i = 0; i < methList.Count; ++i)
            {
                facList.Add(methList[i]);
            }
        }

    }
}
