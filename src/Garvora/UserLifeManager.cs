/*
 * Tracks the player's life count for a Construct.UserInfoManager owner: spending and adding lives,
 * recovering them over time, a countdown string and a full-lives local notification. The count is
 * stored on the owner and cached here. The recovery timer is the owner's
 * Info.LifeRecoverStartTime, where 0 means no recovery is running. InitConfig must run first, and
 * every change to the count goes through UpdateLifeCount.
 */
using UnityEngine;

namespace Garvora {
    public class UserLifeManager {
        private Construct.UserInfoManager _owner;
        
        private const string LIFE_FULL_STR = "ui_text_1";
        private string _lifeFullStr;

        public int LIFE_MAX_COUNT;
        public int LIFE_RECOVER_DURATION;

        /// <summary>
        /// The first read fills this from the owner, and UpdateLife clears it so the next read
        /// fetches the stored value again.
        /// </summary>
        int? _lifeCountCache = null;
        public int LifeCount {
            get {
                if (!_lifeCountCache.HasValue)
                    _lifeCountCache = _owner.LifeCount;
                return (int)_lifeCountCache;
            }
            set {
                _lifeCountCache = value;
                _owner.LifeCount = value;
                Debug.LogWarning("set life " + value);
                // Each assignment saves the owner's item data, so every change is persisted at
                // once.
                _owner.Info.SaveItemDataList();
            }
        }

        bool isInfiniteLifePeriod = false;//是否在无限体力的状态

        public UserLifeManager(Construct.UserInfoManager owner) {
            _owner = owner;
        }

        public void InitConfig() {
            // GetInt returns a nullable int, and .Value throws if the key is absent. Until this
            // method runs, both values are 0, and UpdateLife divides by LIFE_RECOVER_DURATION.
            LIFE_MAX_COUNT = ConfManager.Instance.LoadKeyValueInfoSheet().GetInt("LifeMax").Value;
            LIFE_RECOVER_DURATION = ConfManager.Instance.LoadKeyValueInfoSheet().GetInt("LifeRecoverTime").Value;
        }

        public bool InitAsNewUser() {
            LifeCount = ConfManager.Instance.LoadKeyValueInfoSheet().GetInt("InitialLife").Value;
            return true;
        }
        
        public bool InitFromUserData() {
            return true;
        }

        public void CostLife(int cost)
        {
            if (isInfiniteLifePeriod)
            {
                //无限火力做扣除的预留，无限体力时期暂时没有需求，直接返回
                Debug.Log("In infinite life period");
                return;
            }

            // When there are too few lives, nothing is consumed and only a warning is logged.
            if (LifeCount >= cost)
            {    
                _owner.UseUserItem(30001, cost);      
                UpdateLifeCount(Mathf.Max(0, LifeCount - cost));
            }
            else
            {
                Debug.LogWarning("No Enough Left For Cost");
            }
        }

        public void AddLife(int AddCount) {
            // Nothing happens at or above the maximum. Otherwise the result is clamped: with life
            // 4, max 5 and add 3, the count becomes 5, but the event still reports 3.
            if(LifeCount < LIFE_MAX_COUNT)
            {
                UpdateLifeCount(Mathf.Min(LifeCount + AddCount, LIFE_MAX_COUNT));
                GarvoraBAHelper.SendEventGetLife(AddCount);
            }
        }

        public void SetLife(int count) {
            // A lower count goes through FailedAGame, which also adds one to Info.FailedTime. A
            // higher count goes through AddLife and sends its event.
            count = Mathf.Clamp(count, 0, LIFE_MAX_COUNT);
            int diff = count - LifeCount;
            if (diff > 0) 
                AddLife(diff);
            else if (diff < 0) 
                FailedAGame(-diff);
        }

        public void FailedAGame(int cost) {
            CostLife(cost);
            _owner.Info.FailedTime += 1;
        }

        public void AddInfiniteLifeTime(int time) {
        }

        public bool HasLife() {
            return LifeCount > 0;
        }
        
        public bool IsLifeFull()
        {
            return LifeCount == LIFE_MAX_COUNT;
        }

        public void UpdateLife() {
            _lifeCountCache = null;
            var now = ConstructUtility.GetTimeStamp();
            var userInfo = _owner.Info;
            if (LifeCount >= LIFE_MAX_COUNT) {
                UpdateLifeCount(LIFE_MAX_COUNT);
                return;
            }
                
            //保险如果能量不满，返回战斗界面，退出游戏，时区都有可能恢复开始时间为0，再恢复开始时间起始
            if (userInfo.LifeRecoverStartTime == 0 ||
                userInfo.LifeRecoverStartTime > now)
            {
                UpdateLifeRecStartTime(now);
            }
            
            var offsetTime = now - userInfo.LifeRecoverStartTime;
            // Integer division counts whole periods. For example, with duration 300, start 1000
            // and now 1700, the offset is 700 and two lives recover. UpdateLifeCount then moves
            // the start to 1600, which keeps the 100 seconds already spent on the next life.
            var recoverCount = offsetTime / LIFE_RECOVER_DURATION;
            if (recoverCount > 0)
            {
                var newLife = Mathf.Min(LifeCount + recoverCount, LIFE_MAX_COUNT);
                UpdateLifeCount(newLife, true);
            }
        }

        public string FormatLifeRecTime() {
            _lifeFullStr = _lifeFullStr ?? TranslateManager.Instance.Translate(LIFE_FULL_STR);
            string str = _lifeFullStr;
            // Below the maximum this returns mm:ss until the next life, so 125 seconds gives
            // 02:05. At full it returns the translated text, which is looked up once and then
            // cached.
            if (LifeCount < LIFE_MAX_COUNT) {
                int time = GetLifeRecTime();
                int min = time / 60;
                int sec = time - min * 60;
                str = string.Format("{0:D2}:{1:D2}", min, sec);
            }
            return str;
        }
        
        private int GetLifeRecTime() {
            var left = LIFE_RECOVER_DURATION -
                       (ConstructUtility.GetTimeStamp() - _owner.Info.LifeRecoverStartTime);
            // The clamp keeps a stale or future start time from showing a negative or overlong
            // countdown.
            return Mathf.Clamp(left, 0, LIFE_RECOVER_DURATION);
        }
        
        private void UpdateLifeRecStartTime(int time)
        {
            if (_owner.Info.LifeRecoverStartTime != time)
            {
                _owner.Info.LifeRecoverStartTime = time;
                _owner.Info.SaveLifeRecoverStartTime();
            }
        }
        
        //改变体力个数时调用
        private void UpdateLifeCount(int count, bool updateByTime = false)
        {
            // When the count is unchanged, the method returns early and leaves the timer and the
            // notification as they are.
            if (LifeCount == count)
            {
                return;
            }
            int diff = count - LifeCount;
            // Reaching the maximum sets the timer to 0. Leaving it with no timer running starts
            // one now. A time-based gain advances the start by diff periods, and any other change
            // keeps the running timer.
            if (count == LIFE_MAX_COUNT)
            {
                UpdateLifeRecStartTime(0);
            }
            else if (_owner.Info.LifeRecoverStartTime == 0)
            {
                UpdateLifeRecStartTime(ConstructUtility.GetTimeStamp());
            }
            else if (diff > 0)
            {
                if (updateByTime)
                {
                    UpdateLifeRecStartTime(_owner.Info.LifeRecoverStartTime + (diff * LIFE_RECOVER_DURATION));
                }
            }
            
            LifeCount = count;
            UpdateLifeNotification();
        }

        private void UpdateLifeNotification()
        {
            var now = ConstructUtility.GetTimeStamp();
            if (LifeCount == LIFE_MAX_COUNT)
            {
                Athena.LocalNotificationHelper.DeleteLocalNotification(2);                  
            }
            else
            {
                // This is the number of seconds until full: the remaining whole periods plus what
                // is left of the current one. For example, max 5, life 3, duration 300 and 100
                // seconds elapsed give 300 + 300 - 100 = 500.
                int diff = (LIFE_MAX_COUNT - LifeCount - 1) * LIFE_RECOVER_DURATION + LIFE_RECOVER_DURATION - (now - _owner.Info.LifeRecoverStartTime);
                Debug.LogError("full recover time:  " + diff);
                // Notification 2 is removed first and is added again only if notifications are on
                // and time remains.
                Athena.LocalNotificationHelper.DeleteLocalNotification(2);   
                if (_owner.Setting.IsNotificationOn && diff > 0)
                {
                    Athena.LocalNotificationHelper.AddLocalNotifcation(2, "Full Lives", "Max lives, Come back now", 0, diff, 0, 5);
                }
            }
        }
    }
}
