using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PoolBoss 的场景版：没有静态单例，每个实例带自己的 PoolBossWorker，由 PoolManager.Init 初始化并按 prefab 名字分发。
/// </summary>
public class PoolBossEx : MonoBehaviour
{
    PoolBossWorker _worker = new PoolBossWorker();

    #region 配置项
    public bool logMessages = false;
    public bool autoAddMissingPoolItems = false;
    public bool fallbackToSolfLimit = true;

    // PoolItems assigned in the editor as PoolBossItem objects.
    public List<PoolBossItem> poolItems = new List<PoolBossItem>();
    public bool poolItemsExpanded = true;
    #endregion

    public PoolBossWorker Worker { get { return _worker; } }

    public void InitOnAwake()
    {
        _worker.InitConfig(this.transform, this.poolItems, this.logMessages, this.poolItemsExpanded, this.autoAddMissingPoolItems, this.fallbackToSolfLimit);
        _worker.InitOnAwake();
    }
}
