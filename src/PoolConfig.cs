/// <summary>
/// 延后加载的对象池：PoolPath 指向一个带 PoolBossEx 的 prefab，由 PoolManager.LoadUnImportantPoolInternal 逐个加载。
/// </summary>
[System.Serializable]
public class PoolConfig
{
    public string PoolPath;
}
