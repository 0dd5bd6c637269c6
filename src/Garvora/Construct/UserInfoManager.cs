/*
 * Keeps the player's balances in Info.ItemDataList, where gold, stars, lives and hammers are
 * ordinary item entries under fixed ids, read and written through properties. Spend and add
 * methods refuse negative amounts, short balances and int overflow, and each accepted change is
 * saved at once and usually reported through GarvoraBAHelper. Life rules are handed to a
 * UserLifeManager created in Init, so Init must run before InitConfig, LoadData or any life call.
 * InitConfig records the login time and loads settings. LoadData then sets up new players,
 * refreshes lives, applies audio volumes and fires its finish callback.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using XLua;
using UnityEngine.SceneManagement;
using Garvora.Lua;

namespace Garvora.Construct
{
    /// <summary>
    /// One shared instance through SimpleSingleton. Every balance read scans Info.ItemDataList, so
    /// a missing entry reads as zero.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public class UserInfoManager: SimpleSingleton<UserInfoManager>
    {

        /// <summary>
        /// Set to true by every SaveData call. Nothing in this class resets it.
        /// </summary>
        public bool hasDataChanged = false;
        public UserSetting Setting = new UserSetting();
        public UserInfo Info = new UserInfo();

        /// <summary>
        /// Ids under which hammers, lives, gold and stars are stored in Info.ItemDataList. They
        /// must also exist in the item config sheet, because AddItem rejects ids the sheet does not
        /// know.
        /// </summary>
        public const int ItemHammer = 10001;
        public const int ItemLife = 30001;
        public const int ItemGold = 20001;
        public const int ItemStar = 50001;

        private UserLifeManager _userLifeManager;

        public bool IsLoading = false;

        /// <summary>
        /// Taken together in InitLoginTime so that CheckTimeInTolerance can compare elapsed clock
        /// time with elapsed run time.
        /// </summary>
        public int LoginUserTime = 0;
        public float LoginGameTime = 0;
        /// <summary>
        /// Largest allowed gap between those two elapsed times.
        /// </summary>
        private float Tolerance = 5f;

        /// <summary>
        /// Callback for the current LoadData call. It is cleared after it runs, so it fires only
        /// once.
        /// </summary>
        private Action OnLoadFinish = null;
        private bool _hasInitConfig = false;

        /// <summary>
        /// When an entry exists, the setter changes only the in-memory quantity and does not save,
        /// so ModifyGold and similar methods call SaveData afterwards. When there is no entry, the
        /// setter goes through AddItem, which saves the item list.
        /// </summary>
        public int  LifeCount
        {
            get { return  GetUserItemQuantity(ItemLife);}
            set { SetUserItemData(ItemLife, value); }
        }

        public int  Gold
        {
            get { return  GetUserItemQuantity(ItemGold);}
            set { SetUserItemData(ItemGold, value); }
        }

        public int  Star
        {
            get { return  GetUserItemQuantity(ItemStar);}
            set { SetUserItemData(ItemStar, value); }
        }

        public int HammerCount
        {
            get { return GetUserItemQuantity(ItemHammer); }
            set { SetUserItemData(ItemHammer, value); }
        }

        /// <summary>
        /// Passes this instance to the life manager. Every life method below depends on it
        /// existing.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            _userLifeManager = new UserLifeManager(this);
        }

        /// <summary>
        /// Runs once unless isForceReload is true. A forced reload also resets the login time pair.
        /// </summary>
        public void InitConfig(bool isForceReload = false)
        {
            if (!_hasInitConfig || isForceReload)
            {
                _userLifeManager.InitConfig();
                InitLoginTime();
                Setting.InitFromUserData();
                _hasInitConfig = true;
            }
        }
        
        public void SaveData()
        {
            hasDataChanged = true;
			Debug.LogWarning("SaveData");
            Info.SaveAllData();
            Setting.SaveAllData();
        }

		/// <summary>
		/// The steps run in a fixed order: new-user defaults, then life update, then volumes, then
		/// the callback.
		/// </summary>
		public void LoadData(Action OnFinish = null)
        {
			Debug.LogWarning("LoadData");
            IsLoading = true;
            OnLoadFinish = OnFinish;

			Debug.LogWarning("Info.IsNewUser = " + Info.IsNewUser);
			// Defaults are set and saved before UpdateLife runs below.
			if (Info.IsNewUser)
            {
				_userLifeManager.InitAsNewUser();
                Info.UserName = "Name";
                Info.Chapter = GetFirstChapterId();
                Info.Day = 0;
                SaveData();

                // The opening screenplay is queued only when loading from LoginScene.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LoginScene")
                {
                    ConstructManager.Instance.SetStartScreenplay("guestroom_d1_opening_act");
                }
            }

            _userLifeManager.UpdateLife();
			
			// Bgm gets the music volume. The single SE volume covers the Se, Se_3D, UI and Voice
			// channels.
			AudioManager.Instance.SetVolume(Setting.MusicVolume, AudioType.Bgm);
			AudioManager.Instance.SetVolume(Setting.SeVolume, AudioType.Se);
			AudioManager.Instance.SetVolume(Setting.SeVolume, AudioType.Se_3D);
			AudioManager.Instance.SetVolume(Setting.SeVolume, AudioType.UI);
			AudioManager.Instance.SetVolume(Setting.SeVolume, AudioType.Voice);

            // The callback runs while IsLoading is still true.
            if (OnLoadFinish != null)
            {
                OnLoadFinish();
                OnLoadFinish = null;
            }
            IsLoading = false;
        }

        /// <summary>
        /// Returns the id of the first row flagged IsFirstChapter, in sheet order, or an empty
        /// string when no row is flagged.
        /// </summary>
        public string GetFirstChapterId()
        {
            var result = string.Empty;
            var allInfo = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet();
            var datas = allInfo.DataArray;
            for (var i = 0; i < datas.Length; ++i)
            {
                var data = datas[i];
                if (data.IsFirstChapter)
                {
                    return data.ChapterID;
                }
            }
            return result;
        }

        /// <summary>
        /// Stored in player prefs under a fixed key rather than in Info.
        /// </summary>
        private bool GetUserAcceptedTerms()
        {
            return TalbeDex.RoninPlayerPref.GetBool(string.Empty, "UserInfo__IsAcceptTerms", false);
        }

        private void SetUserAcceptedTerms(bool value)
        {
            TalbeDex.RoninPlayerPref.SaveBool(string.Empty, "UserInfo__IsAcceptTerms", value);
        }

        public bool UserAcceptedTerms
        {
            set { this.SetUserAcceptedTerms(value); }
            get { return this.GetUserAcceptedTerms(); }
        }

        public void FailedAGame(int cost)
        {
            _userLifeManager.FailedAGame(cost);
        }

        public void CostLife(int cost)
        {
            _userLifeManager.CostLife(cost);
        }

        public void AddLife(int AddCount)
        {
            _userLifeManager.AddLife(AddCount);
        }
        public void SetLife(int count)
        {
            _userLifeManager.SetLife(count);
        }

        public bool HasLife()
        {
            return _userLifeManager.HasLife();
        }

        public bool IsLifeFull()
        {
            return _userLifeManager.IsLifeFull();
        }

        /// <summary>
        /// Reads the life manager's own count, while LifeCount reads the item list.
        /// </summary>
        public int GetLifeCount()
        {
            return _userLifeManager.LifeCount;
        }

        // Gold
        public bool HasGold(int count)
        {
            return Gold >= count;
        }

        /// <summary>
        /// 返回新金币与现在金币的差值
        /// result = count - Gold
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public int GoldDiff(int count)
        {
            return count - Gold;
        }

        /// <summary>
        /// A zero cost succeeds without a change. A negative cost fails without calling ModifyGold.
        /// </summary>
        public bool CostGold(int count)
        {
            var costResult =  (count == 0 ? true: (count > 0 ? ModifyGold(-count) : false));
            return costResult;
        }

        /// <summary>
        /// The event is sent only on success, and this includes a zero count, which sends an event
        /// for 0.
        /// </summary>
        public bool AddGold(int count)
        {
            var addGoldResult = (count == 0 ? true : (count > 0 ? ModifyGold(count) : false));
            if (addGoldResult)
            {
                GarvoraBAHelper.SendEventAddGold(count, ItemGold);
            }
            return addGoldResult;
        }

        /// <summary>
        /// Example: with Gold at int.MaxValue - 10, ModifyGold(20) fails the overflow check. With
        /// Gold 50, ModifyGold(-80) fails because HasGold(80) is false. A count of 0 matches
        /// neither branch and returns false.
        /// </summary>
        public bool ModifyGold(int count)
        {
            var modiflyResult = ((count > 0) && ((int.MaxValue - Gold) >= count)) || ((count < 0) && HasGold(-count));
            if (modiflyResult)
            {
                Gold += count;
                SaveData();
            }
            return modiflyResult;
        }

        /// <summary>
        /// Clamps negative values to 0 and saves, but sends no event.
        /// </summary>
        public void SetGold(int count)
        {
            count = (count <= 0) ? 0 : count;
            Gold = count;
            SaveData();
        }

        // Star
        public bool CostStar(int pCostCount)
        {
            var costResult = (pCostCount == 0 ? true : (pCostCount > 0 ? ModifyStar(-pCostCount) : false));
            if (costResult)
            {
                GarvoraBAHelper.SendEventCostStar(pCostCount, ItemStar);
            }
            return costResult;
        }

        public bool AddStar(int count)
        {
            var addStarResult = (count == 0 ? true : (count > 0 ? ModifyStar(count) : false));
            if (addStarResult)
            {
                GarvoraBAHelper.SendEventAddStar(count, ItemStar);
            }
            return addStarResult;
        }

        /// <summary>
        /// Uses the same overflow and balance checks as ModifyGold, applied to Star.
        /// </summary>
        public bool ModifyStar(int count)
        {
            var modiflyResult = ((count > 0) && ((int.MaxValue - Star) >= count)) || ((count < 0) && HasStar(-count));
            if (modiflyResult)
            {
                Star += count;
                SaveData();
            }
            return modiflyResult;
        }

        public void SetStar(int count)
        {
            count = (count <= 0) ? 0 : count;
            Star = count;
            SaveData();
        }

        public bool HasStar(int count)
        {
            return Star >= count;
        }

        // Hammer
        public void CostHammer(int count = 1)
        {
            var result = (HammerCount >= count);
            if (result)
            {
                HammerCount -= count;
                SaveData();
                GarvoraBAHelper.SendEventCostHammer(count, ItemHammer);
            }
        }

        /// <summary>
        /// Guards against int overflow. Example: with HammerCount at int.MaxValue, AddHammer(1)
        /// does nothing.
        /// </summary>
        public void AddHammer(int count)
        {
            var result = (int.MaxValue - HammerCount) >= count;
            if (result)
            {
                HammerCount += count;
                SaveData();
                GarvoraBAHelper.SendEventAddHammer(count, ItemHammer);
            }
        }

        /// <summary>
        /// Clamps negative values to 0. Unlike SetGold, it neither saves nor sends an event.
        /// </summary>
        public void SetHammer(int count)
        {
            count = Mathf.Clamp(count, 0, int.MaxValue);
            HammerCount = count;
        }

        /// <summary>
        /// When PowerConfiguration.FreeHammer is set, this returns true whatever the count.
        /// </summary>
        public bool HasHammer(int count = 1)
        {
            var freeHammer = false;
            freeHammer = RuntimeSingleton<PowerConfiguration>.Instance.FreeHammer;
            return (HammerCount >= count) || freeHammer;
        }

        /// <summary>
        /// Creates an entry for an item the player does not have yet, or adds to an existing
        /// quantity, then saves the item list. Ids missing from the item sheet are only logged.
        /// </summary>
        public void AddItem(int addItemId, int addItemQuantity)
        {
            var itemBaseInfo = SimpleSingleton<ConfManager>.Instance.LoadItemBaseInfoSheet().GetItemBaseInfoData(addItemId);
            if (itemBaseInfo != null)
            {
                var itemIdx = ListUtility.Find<UserItemData>(Info.ItemDataList, data => (data.itemId == addItemId));
                UserItemData userItemData;
                if (itemIdx == -1)
                {
                    userItemData = new UserItemData();
                    userItemData.itemId = (TssSdtInt)addItemId;
                    userItemData.quantity = (TssSdtInt)addItemQuantity;
                    Info.ItemDataList.Add(userItemData);
                }
                else
                {
                    userItemData = Info.ItemDataList[itemIdx];
                    userItemData.quantity = (TssSdtInt)((int)userItemData.quantity + addItemQuantity);
                }
                Info.SaveItemDataList();
                // Gold and stars are left out here because AddGold and AddStar send their own
                // events.
                var isStarOrGold = addItemId == ItemStar || addItemId == ItemGold;
                if(!isStarOrGold)
                {
                    GarvoraBAHelper.SendEventAddItem(addItemId, addItemQuantity);
                }
            }
            else
            {
                Debug.LogError("No such item -- id: " + addItemId);
            }
        }
        
        /// <summary>
        /// Overwrites the quantity of an existing entry. When there is no entry, it falls back to
        /// AddItem with count as the starting quantity.
        /// </summary>
        public void SetUserItemData(int itemId, int count)
        {
            var userItemData = GetUserItemData(itemId);
            if (userItemData != null)
            {
                userItemData.quantity = (TssSdtInt)count;
            }
            else
            {
                AddItem(itemId, count);
            }
        }

        /// <summary>
        /// 如果没有道具则返回 null
        /// </summary>
        public UserItemData GetUserItemData(int itemId)
        {
            UserItemData result = null;
            for (var i = 0; i < Info.ItemDataList.Count; ++i)
            {
                if (Info.ItemDataList[i].itemId == itemId)
                {
                    result = Info.ItemDataList[i];
                    break;
                }
            }
            return result;
        }

        public bool UseUserItem(int itemId)
        {
            return UseUserItem(itemId, 1);
        }

        /// <summary>
        /// return false 失败 因为当前数量不够
        /// </summary>
        public bool UseUserItem(int itemId, int count)
        {
            var itemIdx = ListUtility.Find<UserItemData>(Info.ItemDataList, data => (data.itemId == itemId));
            var useResult = false;
            if (itemIdx >= 0)
            {
                var userItemData = Info.ItemDataList[itemIdx];
                if ((int)userItemData.quantity >= count)
                {
                    userItemData.quantity = (TssSdtInt)((int)userItemData.quantity - count);
                    Info.SaveItemDataList();
                    useResult = true;
                    GarvoraBAHelper.SendEventUseItem(itemId, count);
                }
                // An entry that reaches zero is removed, so GetUserItemData then returns null and
                // the quantity reads 0.
                if (useResult && (int)userItemData.quantity <= 0)
                {
                    Info.ItemDataList.RemoveAt(itemIdx);
                }
            }
            return useResult;
        }

        /// <summary>
        /// 如果没有这个道具或者数量为0 会返回 0
        /// </summary>
        public int GetUserItemQuantity(int itemId)
        {
            var userItemData = GetUserItemData(itemId);
            return userItemData == null ? 0 : (int)userItemData.quantity;
        }

        /// <summary>
        /// 领取奖励bonus
        /// </summary>
        public void RecieveBonus(int bonusId,bool broadcastInfoChange = true)
        {
            var bonusItemInfoSheet = SimpleSingleton<ConfManager>.Instance.LoadBonusItemInfoSheet();
            var bonusInfoSheet = SimpleSingleton<ConfManager>.Instance.LoadBonusInfoSheet();
            var bonusInfo = bonusInfoSheet.GetBonusInfoData(bonusId);

            var bonusItems = bonusItemInfoSheet.GetBonusItemInfoDataList(bonusId);
            if (bonusItems != null)
            {
                for (var i = 0;i < bonusItems.Count;++i)
                {
                    var bonusItemData = bonusItems[i];
                    AddItem(bonusItemData.ItemId, bonusItemData.Quantity);
                }
                Info.SaveAllData();
                if (broadcastInfoChange)
                {
                    BroadcastMainInfoChange();
                }
            }
            else
            {
                Debug.LogError("bonusItems == null!!!!");
            }
        }

        /// <summary>
        /// Sends the current gold and star totals to Lua in a new table, which is disposed after
        /// the event fires.
        /// </summary>
        public void BroadcastMainInfoChange()
        {
            var StatusInfo = LuaManager.Instance.NewTable(false);
            StatusInfo.Set<string, int>("Gold", Gold);
            StatusInfo.Set<string, int>("Star", Star);
            LuaManager.FireLuaEvent("OnMainInfoChanged", StatusInfo);
            LuaManager.SafeDisposeLuaTable(ref StatusInfo);
        }

        /// <summary>
        /// Matches the token {RP:PLAYERNAME} in any mix of letter case. FillTextInfo replaces it
        /// with the player name.
        /// </summary>
        private static readonly Regex NameReplaceReg = new Regex(@"\{[Rr]{1}[Pp]{1}:[Pp]{1}[Ll]{1}[Aa]{1}[Yy]{1}[Ee]{1}[Rr]{1}[Nn]{1}[Aa]{1}[Mm]{1}[Ee]{1}\}");

        public string FormatLifeRecTime()
        {
            return _userLifeManager.FormatLifeRecTime();
        }

        private void InitLoginTime()
        {
            LoginUserTime = ConstructUtility.GetTimeStamp();
            LoginGameTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Compares how far the timestamp has moved since login with how far realtimeSinceStartup
        /// has moved. Example: the timestamp goes from 1000 to 1100 while run time goes from 10 to
        /// 60, so the difference is 100 - 50 = 50. That is above 5, so the check returns false.
        /// </summary>
        private bool CheckTimeInTolerance()
        {
            var IntolOrNot = true;
            var timeDifference = ConstructUtility.GetTimeStamp() - LoginUserTime - (Time.realtimeSinceStartup - LoginGameTime);

            if (Mathf.Abs(timeDifference) > Tolerance)
            {
                IntolOrNot = false;
            }

            return IntolOrNot;
        }

        public string FillTextInfo(string text)
        {
            text = NameReplaceReg.Replace(text, Info.UserName);
            return text;
        }

		/// <summary>
		/// When the stored id equals "dv_", it is replaced by the device id and saved, and later
		/// calls return the stored value directly.
		/// </summary>
		public string GetLoginId()
		{
            string loginId = string.Empty;

            if(Info.LoginId == "dv_")
			{
				loginId = DeviceUtility.GetDeviceId();
				Info.LoginId = loginId;
				Info.SaveLoginId();
			}
			else
			{
				loginId = Info.LoginId;
			}

			Debug.Log("loginId " + loginId);

            return loginId;
		}

        /// <summary>
        /// True only when a non-empty UDID is stored.
        /// </summary>
        public bool HasUdidRecord()
        {
            return !string.IsNullOrEmpty(Info.UDID);
        }
        
        /// <summary>
        /// Keeps mail ids unique in the read list.
        /// </summary>
        public void AddMailRead(int mailId)
        {
            if (!Info.MailReadList.Contains(mailId))
            {
                Info.MailReadList.Add(mailId);
            }
        }
        
        public void AddInfiniteLifeTime(int time)
        {
            _userLifeManager.AddInfiniteLifeTime(time);
            SaveData();
        }

        /// <summary>
        /// The null check lets Tick run safely before Init has created the life manager.
        /// </summary>
        public void Tick()
        {
            if (_userLifeManager != null)
            {
                _userLifeManager.UpdateLife();
            }
        }
    }
}
