/*
 * Keeps one RepairData per repair ID, stored as a list in player prefs or replaced wholesale from
 * server protobuf data, and applies the saved styles to facilities. A repair session runs from
 * ShowRepair, which starts the chosen facilities blinking and opens the select panel, through the
 * panel's callbacks: index changes only preview, confirm charges gold for an unbought style and
 * saves, cancel restores the saved style. Both endings go through Finish, which clears the session
 * and calls the completion callback once. LoadData must precede SecLoadData, which needs the
 * facilities already loaded.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using PelviRio;
using Protocol;
using TalbeDex;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 修理（换样式）：保存每个修理组的样式，打开选择面板，预览、确认（未购买的样式花费金币）或取消
    /// </summary>
    public class RepairManager : SimpleSingleton<RepairManager>
    {
        private const string RepairDataKey = "RepairData__RepairDataList";

        public Dictionary<string, RepairData> RepairDataDict = new Dictionary<string, RepairData>();
        /// <summary>
        /// Set whenever a confirmed change is saved; nothing in this class clears it.
        /// </summary>
        public bool hasDataChanged = false;

        public bool IsLoading { get; private set; }
        public bool IsRepairing { get; private set; }

        private readonly List<Facility> _repairFacilityList = new List<Facility>();
        /// <summary>
        /// Scratch list filled by the editor lookup in SetGroupDrawIndex.
        /// </summary>
        private readonly List<Facility> _facilityTmpList = new List<Facility>();
        /// <summary>
        /// Record of the open session; null when no session is open.
        /// </summary>
        private RepairData _currentData;
        private Action<bool> _onRepairComplete;

        /// <summary>
        /// 读取本地保存的修理记录
        /// </summary>
        public void LoadData()
        {
            IsLoading = true;
            RepairDataDict.Clear();
            List<RepairData> list = RoninPlayerPref.GetObjectList<RepairData>(string.Empty, RepairDataKey, new List<RepairData>());
            for (int i = 0; i < list.Count; i++)
            {
                // A repeated RepairID keeps the last record read.
                RepairDataDict[list[i].RepairID] = list[i];
            }
            IsLoading = false;
        }

        /// <summary>
        /// 设施加载后，按记录设置各修理组的样式
        /// </summary>
        public void SecLoadData()
        {
            foreach (RepairData data in RepairDataDict.Values)
            {
                SetGroupDrawIndex(data.RepairID, data.LastIndex);
            }
        }

        /// <summary>
        /// 保存到本地；isChanged表示有待上传服务器的修改
        /// </summary>
        private void SaveData(bool isChanged)
        {
            if (isChanged)
            {
                hasDataChanged = true;
            }
            // Writes every record each time, not only the changed one.
            RoninPlayerPref.SaveObjectList<RepairData>(string.Empty, RepairDataKey, new List<RepairData>(RepairDataDict.Values));
        }

        public ProtoRepairData GenerateRepairData(RepairData data)
        {
            ProtoRepairData proto = new ProtoRepairData();
            proto.RepairID = data.RepairID;
            proto.LastIndex = data.LastIndex;
            ListUtility.AddElementsToList<bool>(proto.BuyFlag, data.BuyFlag);
            return proto;
        }

        public void OverwriteRepairData(RepeatedField<ProtoRepairData> protoList)
        {
            RepairDataDict.Clear();
            for (int i = 0; i < protoList.Count; i++)
            {
                RepairData data = new RepairData();
                data.RepairID = protoList[i].RepairID;
                data.LastIndex = protoList[i].LastIndex;
                ListUtility.AddElementsToList<bool>(data.BuyFlag, protoList[i].BuyFlag);
                RepairDataDict[data.RepairID] = data;
            }
            // Server data is stored locally without marking it as a pending change.
            SaveData(false);
        }

        /// <summary>
        /// 打开修理选择，screenplayName非空表示由剧情触发
        /// </summary>
        public void ShowRepair(List<Facility> facilityList, string repairId, string screenplayName, Action<bool> onRepairComplete)
        {
            if (IsRepairing)
            {
                // A session still open is closed first: its facilities revert and its callback
                // receives false.
                CloseRepair();
            }

            _repairFacilityList.Clear();
            // Copied, so later changes to the caller's list do not affect the session.
            _repairFacilityList.AddRange(facilityList);
            _onRepairComplete = onRepairComplete;
            // Must follow filling the list, since a new record takes its style from the first
            // facility.
            _currentData = GetRepairData(repairId);
            IsRepairing = true;

            for (int i = 0; i < _repairFacilityList.Count; i++)
            {
                _repairFacilityList[i].StartChooseBlink();
            }

            // The bool tells the panel whether a screenplay started the repair.
            Singleton<ConstructManager>.Instance.ShowRepairSelect(_currentData, !string.IsNullOrEmpty(screenplayName), OnIndexChange, OnConfirm, OnCancel);
        }

        /// <summary>
        /// 关闭修理，恢复原样式
        /// </summary>
        public void CloseRepair()
        {
            if (!IsRepairing)
            {
                return;
            }
            // Undo any preview by reapplying the saved style.
            SetListDrawIndex(_currentData.LastIndex);
            Finish(false);
        }

        private RepairData GetRepairData(string repairId)
        {
            RepairData data;
            if (!RepairDataDict.TryGetValue(repairId, out data))
            {
                data = new RepairData();
                data.RepairID = repairId;
                // Example: a first facility showing style 2 yields LastIndex 2 and BuyFlag [false,
                // true], so the style already on screen is free. The new record enters the
                // dictionary but is saved only on confirm.
                data.LastIndex = _repairFacilityList.Count > 0 ? _repairFacilityList[0].CurrentSpriteIndex : 0;
                data.SetBought(data.LastIndex);
                RepairDataDict[repairId] = data;
            }
            return data;
        }

        private void OnIndexChange(int index)
        {
            if (!IsRepairing)
            {
                return;
            }
            SetListDrawIndex(index);
        }

        private void OnConfirm(int index)
        {
            if (!IsRepairing)
            {
                return;
            }

            // Bought styles are reapplied without charge.
            if (!_currentData.IsBought(index))
            {
                int cost = GetCost(_currentData.RepairID, index);
                // A zero cost marks the style bought for free; a failed gold payment closes the
                // session, reverting the preview and reporting false.
                if (cost > 0 && !SimpleSingleton<UserInfoManager>.Instance.CostGold(cost))
                {
                    CloseRepair();
                    return;
                }
                _currentData.SetBought(index);
            }

            _currentData.LastIndex = index;
            // Saved before the facilities are redrawn and before the callback runs.
            SaveData(true);
            SetListDrawIndex(index);
            Finish(true);
        }

        private void OnCancel()
        {
            CloseRepair();
        }

        private static int GetCost(string repairId, int index)
        {
            RepairBaseInfoSheet sheet = SimpleSingleton<ConfManager>.Instance.LoadRepairBaseInfoSheet();
            sheet.InitDictionary();
            RepairBaseInfoData info = sheet.GetRepairBaseInfoData(repairId);
            // Missing config or an index outside 1..length costs 0, which OnConfirm treats as
            // free.
            if (info == null || info.SelectCostArray == null || index < 1 || index > info.SelectCostArray.Length)
            {
                return 0;
            }
            // 1-based: with costs [0, 100, 250], index 3 costs 250.
            return info.SelectCostArray[index - 1];
        }

        private void SetListDrawIndex(int index)
        {
            for (int i = 0; i < _repairFacilityList.Count; i++)
            {
                _repairFacilityList[i].SetDrawIndex(index);
            }
        }

        private void SetGroupDrawIndex(string repairId, int index)
        {
            Singleton<FacilityGameplayEditor>.Instance.GetFacilitysByRepairID(repairId, _facilityTmpList);
            for (int i = 0; i < _facilityTmpList.Count; i++)
            {
                _facilityTmpList[i].SetDrawIndex(index);
            }
        }

        private void Finish(bool isConfirmed)
        {
            for (int i = 0; i < _repairFacilityList.Count; i++)
            {
                _repairFacilityList[i].StopChooseBlink();
            }
            _repairFacilityList.Clear();
            IsRepairing = false;
            _currentData = null;

            // Session state is cleared before the callback, so a callback that opens a new session
            // is not undone here; the stored callback is dropped so it fires only once.
            Action<bool> callback = _onRepairComplete;
            _onRepairComplete = null;
            if (callback != null)
            {
                callback(isConfirmed);
            }
        }
    }
}
