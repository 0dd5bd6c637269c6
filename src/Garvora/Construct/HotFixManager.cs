/*
 * Every callback runs synchronously, before the method returns, so code after a call sees its
 * result already delivered. The AB-test ID is stored in PlayerPrefs and survives restarts.
 */
using System;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 热更新检查。本版本没有配置补丁来源：版本与补丁检查都回答"无更新"，下载直接完成；
    /// AB测试方案记录在本地，与用户数据中的方案号比较
    /// </summary>
    public class HotFixManager : SimpleSingleton<HotFixManager>
    {
        private const string LocalABTestKey = "HotFix__LocalABTestId";

        public void CheckGameVersion(Action<bool> onComplete)
        {
            onComplete(false);
        }

        public void CheckHotFix(Action<bool> onComplete)
        {
            onComplete(false);
        }

        public void Download(Action<int> onProgress)
        {
            onProgress(100);
        }

        /// <summary>
        /// Once the key is cleared, the next CheckABTest compares against 0.
        /// </summary>
        public void ClearLocalABTest()
        {
            PlayerPrefs.DeleteKey(LocalABTestKey);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 用户的AB测试方案与本地记录不同时记下新方案，回调true
        /// </summary>
        public void CheckABTest(Action<bool> onComplete)
        {
            int abTestId = SimpleSingleton<UserInfoManager>.Instance.Info.ABTestId;
            // A missing key reads as 0, so a user whose ID is 0 counts as unchanged on first run.
            // For example, stored 0 and ID 3 gives true and stores 3, and the next check gives
            // false.
            bool isChanged = PlayerPrefs.GetInt(LocalABTestKey, 0) != abTestId;
            if (isChanged)
            {
                PlayerPrefs.SetInt(LocalABTestKey, abTestId);
                PlayerPrefs.Save();
            }
            onComplete(isChanged);
        }
    }
}
