/*
 * Routes spawn and despawn requests across the PoolBossEx pools held in one static list. Init
 * registers and initializes a pool once. Spawn and Despawn check the pools in registration order
 * and use the first one that knows the prefab name or the instance. LoadUnImportantPoolInternal is
 * a coroutine that registers more pools later, one per frame. PrepareWantedInstanceOneStep walks
 * every pool's items with two static cursors, so top-up work is spread over many calls. Clear
 * unloads all pools and resets the list and cursors, so pools must be registered again after it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 三消场景的对象池入口：管理多个 PoolBossEx，按 prefab 名字找到所在的池子来 Spawn / Despawn。
/// </summary>
public static class PoolManager
{
    static List<PoolBossEx> _pools = new List<PoolBossEx>();

    // PrepareWantedInstanceOneStep 的游标
    static int _preparePool = 0;
    static int _prepareItem = 0;

    public static void Init(PoolBossEx pool)
    {
        if (pool == null || _pools.Contains(pool))
            return;

        pool.InitOnAwake();
        _pools.Add(pool);
    }

    // 开局后再加载不重要的池子，每帧一个
    public static IEnumerator LoadUnImportantPoolInternal(List<PoolConfig> configs, float startDelay)
    {
        yield return new WaitForSeconds(startDelay);

        if (configs == null)
            yield break;

        for (int i = 0; i < configs.Count; i++)
        {
            GameObject prefab = GameAssetManager.LoadAssetSync<GameObject>(configs[i].PoolPath);
            if (prefab == null)
            {
                Debug.LogError("PoolManager can NOT load pool : " + configs[i].PoolPath);
                continue;
            }

            GameObject go = GameObject.Instantiate(prefab);
            // If the prefab has no PoolBossEx, GetComponent gives null and Init ignores it, which
            // leaves the instance in the scene.
            Init(go.GetComponent<PoolBossEx>());
            yield return null;
        }
    }

    static PoolBossWorker FindWorker(string itemName)
    {
        for (int i = 0; i < _pools.Count; i++)
        {
            // The first match wins, so a name present in two pools always goes to the pool
            // registered earlier.
            if (_pools[i] != null && _pools[i].Worker.GetPrefabsInPool().ContainsKey(itemName))
                return _pools[i].Worker;
        }
        return null;
    }

    public static Transform Spawn(string itemName, Vector3 position, Quaternion rotation)
    {
        PoolBossWorker worker = FindWorker(itemName);
        if (worker == null)
        {
            Debug.LogError("[ " + itemName + " ]Not Found in any pool !");
            return null;
        }

        return worker.SpawnInPool(itemName, position, rotation);
    }

    public static void Despawn(Transform trans)
    {
        if (trans == null)
            return;

        for (int i = 0; i < _pools.Count; i++)
        {
            if (_pools[i] != null && _pools[i].Worker.PrefabIsInPool(trans))
            {
                _pools[i].Worker.Despawn(trans);
                return;
            }
        }

        // 不是池子里的东西，直接销毁
        GameObject.Destroy(trans.gameObject);
    }

    // 每次调用只给一个配置项补足 instancesWant 的数量
    public static void PrepareWantedInstanceOneStep()
    {
        while (_preparePool < _pools.Count)
        {
            PoolBossEx pool = _pools[_preparePool];
            // A destroyed pool or a finished item list moves the cursor to the next pool and
            // restarts at item 0.
            if (pool == null || _prepareItem >= pool.poolItems.Count)
            {
                _preparePool++;
                _prepareItem = 0;
                continue;
            }

            PoolBossItem item = pool.poolItems[_prepareItem++];
            if (item.prefabTransform == null || item.instancesToPreload < 0)
                continue;

            // _prepareItem has already been incremented, so _prepareItem - 1 is this item's index.
            // The call returns only after an item reports work done, so a single call may pass
            // over several items.
            if (pool.Worker.PrepareWantedInstance(_prepareItem - 1, item.instancesWant) > 0)
                return;
        }
    }

    public static void DespawnAll()
    {
        for (int i = 0; i < _pools.Count; i++)
        {
            if (_pools[i] != null)
                _pools[i].Worker.DespawnAllPrefabs();
        }
    }

    public static void Clear()
    {
        for (int i = 0; i < _pools.Count; i++)
        {
            if (_pools[i] != null)
                _pools[i].Worker.UnloadAll();
        }

        _pools.Clear();
        _preparePool = 0;
        _prepareItem = 0;
    }
}
