using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class PoolBossItem
{
    public Transform prefabTransform;
    public bool logMessages = false;
    public bool allowInstantiateMore = false;

    [Tooltip("初始生成的 instance")]
    public int instancesToPreload = 1;
    [Tooltip("可以逐步加入缓存池的 instance")]
    public int instancesWant = 1;
    [Tooltip("Inspector 特性，未使用")]
    public bool isExpanded = true;
    [Tooltip("")]
    public int itemHardLimit = 10;
}

public class PoolBossWorker
{
    private const string SpawnedMessageName = "OnSpawned"; // Send any message like this to anything that got Spawned with a component, in case it needs to update, etc.
    private const string DespawnedMessageName = "OnDespawned"; // // Send any message like this to anything that got Despawned with a component, in case it needs to update, etc.
    private const string NotInitError = "Pool Boss has not initialized (does so in Awake event) and is not ready to be used yet."; // Shown anywhere someone tries to use PoolBos before it is initialized.

    private bool _isReady = false;

    private Transform Trans;

    private bool logMessages = false;
    private bool autoAddMissingPoolItems = false;

    // PoolItems assigned in the editor as PoolBossItem objects.
    private readonly Dictionary<string, PoolBoss.PoolItemInstanceList> PoolItemsByName = new Dictionary<string, PoolBoss.PoolItemInstanceList>();
    List<PoolBossItem> poolItems = new List<PoolBossItem>();
    bool poolItemsExpanded = true;

    bool fallbackToSolfLimit = true;
    public void InitConfig(Transform parent, List<PoolBossItem> poolItems, bool logMessages, bool poolItemsExpanded, bool autoAddMissingPoolItems, bool fallbackToSolfLimit)
    {
        Trans = parent.transform;
        this.poolItems = poolItems;
        this.logMessages = logMessages;
        this.poolItemsExpanded = poolItemsExpanded;
        this.autoAddMissingPoolItems = autoAddMissingPoolItems;

        this.fallbackToSolfLimit = fallbackToSolfLimit;
    } 

    public void InitOnAwake()
    {
        _isReady = false;

        PoolItemsByName.Clear();

        // Preload all of the objects assigned to the pool and cache them in the PoolItemsByName dictionary.
        for (int i = 0; i < poolItems.Count; i++)
        {
            PoolBossItem item = poolItems[i];
            if (item.instancesToPreload < 0)
                continue;

            if (item.prefabTransform == null)
            {
                Debug.LogError("You have an item in Pool Boss with no prefab assigned at position: " + (i + 1));
            }
            else
            {
                string itemName = item.prefabTransform.name;
                // Check for two of the same object in the Pool.
                if (PoolItemsByName.ContainsKey(itemName))
                {
                    Debug.LogError("You have more than one instance of '" + itemName + "' in Pool Boss. Skipping the second instance.");
                }
                else
                {
                    // Inistantiate the despawned copies.
                    List<Transform> transforms = new List<Transform>();
                    for (int i2 = 0; i2 < item.instancesToPreload; i2++)
                    {
                        Transform newTrans = InstantiateForPool(item.prefabTransform, i2 + 1, Trans.position);
                        transforms.Add(newTrans);
                    }

                    // Add the copies to the Dictionary
                    var list = new PoolBoss.PoolItemInstanceList(transforms)
                    {
                        LogMessages = item.logMessages,
                        AllowInstantiateMore = item.allowInstantiateMore,
                        SourceTrans = item.prefabTransform,
                        ItemHardLimit = item.itemHardLimit,
                    };

                    PoolItemsByName.Add(itemName, list);
                }
            }
        }

        _isReady = true;
    }

    public bool InitReady()
    {
        return _isReady;
    }


    public void UnloadAll()
    {
        foreach(var list in PoolItemsByName.Values)
        {
            list.UnloadAll();
        }

        PoolItemsByName.Clear();
    }

    // Inistantiate a new copy of a prefab to be used by the pool.
    private Transform InstantiateForPool(Transform prefabTrans, int cloneNumber, Vector3 pos)
    {
        Transform trans = (Transform)GameObject.Instantiate(prefabTrans, pos, prefabTrans.rotation);
        trans.name = prefabTrans.name + " (Clone " + cloneNumber + ")";
        SetParent(trans, Trans);
        PoolBoss.SetActive(trans.gameObject, false);

        return trans;
    }

    // An object was spawned / despawned from the pool which was not assigned in the PoolBoss Config.
    // We need to create a new empty entry in the cache for it.
    private void CreateMissingPoolItem(Transform missingTrans, string itemName, bool isSpawn)
    {
        // Create the cache (and add a new spawned object to it if it was a spawn call).
        var transformList = new List<Transform>();
        Transform newTrans;

        if (isSpawn)
        {
            newTrans = InstantiateForPool(missingTrans, transformList.Count + 1, Trans.position);
            transformList.Add(newTrans);
        }

        var newPoolItemInfo = new PoolBoss.PoolItemInstanceList(transformList)
        {
            LogMessages = false,
            AllowInstantiateMore = true,
            SourceTrans = missingTrans
        };
        PoolItemsByName.Add(itemName, newPoolItemInfo);

        // Add to inspector list as well (this won't do anything while app is running, unless you are watching when in the editor)
        poolItems.Add(new PoolBossItem
        {
            instancesToPreload = 1,
            isExpanded = true,
            allowInstantiateMore = true,
            logMessages = false,
            prefabTransform = missingTrans,
        });

        if (logMessages)
            Debug.LogWarning("PoolBoss created Pool Item for missing item '" + itemName + "' at " + Time.time);
    }

    // Spawn WITHOUT parenting under the PoolBoss.
    public Transform SpawnOutsidePool(string itemName, Vector3 position, Quaternion rotation)
    {
        return Spawn(itemName, position, rotation, null);
    }
    public Transform SpawnOutsidePool(Transform transToSpawn, Vector3 position, Quaternion rotation)
    {
        return Spawn(transToSpawn, position, rotation, null);
    }

    // Spawn AND parent under the PoolBoss.
    public Transform SpawnInPool(string itemName, Vector3 position, Quaternion rotation)
    {
        return Spawn(itemName, position, rotation, Trans);
    }
    public Transform SpawnInPool(Transform transToSpawn, Vector3 position, Quaternion rotation)
    {
        return Spawn(transToSpawn, position, rotation, Trans);
    }

    // Generic spawn function (for if you don't care whether or not it is parented under PoolBoss).
    public Transform Spawn(Transform transToSpawn, Vector3 position, Quaternion rotation, Transform parentTransform)
    {
        if (!_isReady)
        {
            Debug.LogError(NotInitError);
            return null;
        }

        if (transToSpawn == null)
        {
            Debug.LogError("No Transform passed to Spawn method.");
            return null;
        }

        string itemName = transToSpawn.name;

        if (PoolItemsByName.ContainsKey(itemName))
        {
            // 要生成的 transform 已存在于池子里
            return Spawn(itemName, position, rotation, parentTransform);
        }
        else
        {
            if (autoAddMissingPoolItems)
            {
                CreateMissingPoolItem(transToSpawn, itemName, true);
            }
            else
            {
                Debug.LogError("The Transform '" + itemName + "' passed to Spawn method is not configured in Pool Boss.");
                return null;
            }

            return Spawn(itemName, position, rotation, parentTransform);
        }
    }

    public Transform Spawn(string itemName, Vector3 position, Quaternion rotation, Transform parentTransform)
    {
        PoolBoss.PoolItemInstanceList poolItemInfo = null;
        if (PoolItemsByName.ContainsKey(itemName))
        {
            poolItemInfo = PoolItemsByName[itemName];
        }
        else
        {
            Debug.LogError("[ " + itemName + " ]Not Found !");
            return null;
        }

        if (poolItemInfo.DespawnedClones.Count == 0)  //0 despawned clones so make a preload one
        {
            int numOfClones = NumberOfClones(poolItemInfo);

            int? limit = poolItemInfo.ItemHardLimit;
            if (limit != null && !(numOfClones < (int)limit) && !poolItemInfo.AllowInstantiateMore)
            {
                Debug.LogError("The Transform '" + itemName + "' has reached its item limit in Pool Boss. Please increase your Preload Qty or Item Limit.");
                return null;
            }

            Transform newTrans = InstantiateForPool(poolItemInfo.SourceTrans, numOfClones + 1, position);
            poolItemInfo.DespawnedClones.Add(newTrans);

            if (logMessages || poolItemInfo.LogMessages)
                Debug.LogWarning("Pool Boss Instantiated an extra '" + itemName + "' at " + Time.time + " because there were none left in the Pool.");
        }

        // Take a random clone from the pool.
        int rndClone = UnityEngine.Random.Range(0, poolItemInfo.DespawnedClones.Count);

        Transform trans = poolItemInfo.DespawnedClones[rndClone];

        // If the object was destroyed we can say that the thing we are tyring to spawn is not cached in the pool.
        if (trans == null)
        {
            Debug.LogError("One or more of the prefab '" + itemName + "' in Pool Boss has been destroyed. You should never destroy objects in the Pool. Despawn instead. Not spawning anything for this call.");
            return null;
        }
        // Update the position it needs to spawn.
        trans.position = position;
        trans.rotation = rotation;
        PoolBoss.SetActive(trans.gameObject, true);

        if (logMessages || poolItemInfo.LogMessages)
            Debug.Log("Pool Boss spawned '" + trans.name + "' at " + Time.time);

        SetParent(trans, parentTransform);

        trans.BroadcastMessage(SpawnedMessageName, SendMessageOptions.DontRequireReceiver);

        // Move the object out of despawned list into spawned list.
        poolItemInfo.DespawnedClones.Remove(trans);
        poolItemInfo.SpawnedClones.Add(trans);

        return trans;
    }

    // 无视 RectTransform ,连同RectTransform也修改了其 RectTransform 的属性。
    private void SetParent(Transform trns, Transform parentTrans)
    {
        RectTransform rectTransform = trns.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            rectTransform.SetParent(parentTrans);
        }
        else
        {
            trns.parent = parentTrans;
        }
    }

    // Despawn the passed object and move it back into the pool.
    public void Despawn(Transform transToDespawn)
    {
        if (!_isReady)
        {
            Debug.LogWarning(NotInitError);
            return;
        }

        if (transToDespawn == null)
        {
            Debug.LogWarning("No Transform passed to Despawn method.");
            return;
        }

        string transName = GetPrefabName(transToDespawn);

        if(!PoolItemsByName.ContainsKey(transName))
        {
            if (autoAddMissingPoolItems)
            {
                CreateMissingPoolItem(transToDespawn, transName, false);
            }
            else
            {
                Debug.LogError("The Transform '" + transName + "' passed to Despawn is not in the Pool Boss. Not despawning.");
                return;
            }
        }

        transToDespawn.BroadcastMessage(DespawnedMessageName, SendMessageOptions.DontRequireReceiver);

        PoolBoss.PoolItemInstanceList instList = PoolItemsByName[transName];

        SetParent(transToDespawn, Trans);

        PoolBoss.SetActive(transToDespawn.gameObject, false);

        if (logMessages || instList.LogMessages)
            Debug.Log("PoolBoss despawned '" + transToDespawn.name + "' at " + Time.time);

        // move the clone from spawned list to the despawned list
        instList.SpawnedClones.Remove(transToDespawn);
        
        if (fallbackToSolfLimit && (!instList.ItemHardLimit.HasValue || instList.SpawnedClones.Count + instList.DespawnedClones.Count >= instList.ItemHardLimit.Value))
        {
            GameObject.Destroy(transToDespawn.gameObject);
        }
        else
        {
            instList.DespawnedClones.Add(transToDespawn);
        }
    }

    // Despawn all the clones of all the prefabs in the Pool. 
    public void DespawnAllPrefabs()
    {
        foreach(var list in PoolItemsByName.Values)
        {
            DespawnAllOfPrefab(list.SourceTrans);
        }
    }

    // Despawn all the clones of the passed prefab.
    public void DespawnAllOfPrefab(Transform transToDespawn)
    {
        if (transToDespawn == null)
        {
            Debug.LogError("No Transform passed to DespawnAllOfPrefab method.");
            return;
        }

        string transName = GetPrefabName(transToDespawn);

        if (!PoolItemsByName.ContainsKey(transName))
        {
            Debug.LogError("The Transform '" + transName + "' passed to DespawnAllOfPrefab is not in the Pool Boss. Not despawning.");
            return;
        }

        // Instead of modifying the list we are itterating over in the loop
        // we will keep a reference to it and remove the item from the list at index 0 until the list is empty.
        List<Transform> spawned = PoolItemsByName[transName].SpawnedClones;
        for (int i2 = spawned.Count; spawned.Count > 0 && i2 > 0; i2--)
        {
            Despawn(spawned[0]);
        }
    }

    // Get the pool item info of the given prefab name.
    public PoolBoss.PoolItemInstanceList PoolItemInfoByName(string poolItemName)
    {
        if (!_isReady)
        {
            Debug.LogError(NotInitError);
            return null;
        }

        if (String.IsNullOrEmpty(poolItemName))
            return null;

        if (!PoolItemsByName.ContainsKey(poolItemName))
            return null;

        return PoolItemsByName[poolItemName];
    }

    // Get a list of all the prefabs in the Pool and doubles as a way to check if a prefab is in the Pool.
    public Dictionary<string, PoolBoss.PoolItemInstanceList> GetPrefabsInPool()
    {
        return PoolItemsByName;
    }

    // See if the passed prefab is one of the ones we should be cachin in the Pool.
    public bool PrefabIsInPool(Transform trans)
    {
        if (_isReady)
            return PrefabIsInPool(GetPrefabName(trans));

        Debug.LogError(NotInitError);
        return false;
    }
    private bool PrefabIsInPool(string transName)
    {
        if (_isReady)
            return PoolItemsByName.ContainsKey(transName);

        Debug.LogError(NotInitError);
        return false;
    }

    // Return the number of ***Pool Items*** initialized by this script.
    public int PrefabCount
    {
        get
        {
            if (_isReady)
                return PoolItemsByName.Count;

            Debug.LogError(NotInitError);
            return -1;
        }
    }

    int NumberOfClones(PoolBoss.PoolItemInstanceList instList)
    {
        return instList.DespawnedClones.Count + instList.SpawnedClones.Count;
    }

    // Get the prefab name of a spawned instance by removing the "(Clone X)" part from the end.
    string GetPrefabName(Transform trans)
    {
        if (trans == null)
            return null;

        string name = trans.name;

        int found = name.LastIndexOf(" (Clone ", System.StringComparison.Ordinal);
        if (found > -1)
        {
            // 还包含了其他的生成物
            // NOTICE： 从 指定位置到结尾(如果第二个参数为空）
            name = name.Substring(0, found);
        }

        return name;
    }

    // Call this manually if you want to prepare priority resources.
    // NOTE  !!根据 pool 的实际配置 选择性鞥是否继续生成 instancesWant 配置的数量。
    public int PrepareWantedInstance(int itemIndex, int maxToGenerate)
    {
        PoolBossItem poolItem = poolItems[itemIndex]; // 机数据
        PoolBoss.PoolItemInstanceList poolItemInfo = PoolItemsByName[poolItem.prefabTransform.name]; // productin . 依实际情况生成者需要的实际数量

        int optNum = NumberOfClones(poolItemInfo);
        int expectedNum = poolItem.instancesWant - optNum;
        if (expectedNum <= 0)
        {
            return 0;
        }

        for (int i = 0; i < expectedNum; i++)
        {
            Transform newTrans = InstantiateForPool(poolItem.prefabTransform, i + 1, Trans.position);
            poolItemInfo.DespawnedClones.Add(newTrans);
        }

        return expectedNum;
    }
}

/// <summary>
/// PoolBoss
/// </summary>
public class PoolBoss : MonoBehaviour
{
    PoolBossWorker _worker = new PoolBossWorker();

    private static Transform _trans;
    private static PoolBoss _instance;

    #region 配置项
    public bool logMessages = false;
    public bool autoAddMissingPoolItems = false;

    public class PoolItemInstanceList
    {
        public bool LogMessages;
        public bool AllowInstantiateMore;

        public List<Transform> SpawnedClones = new List<Transform>();
        public List<Transform> DespawnedClones;
        public int? ItemHardLimit;

        public Transform SourceTrans;

        public PoolItemInstanceList(List<Transform> clones)
        {
            SpawnedClones.Clear();
            DespawnedClones = clones;
        }

        public void UnloadAll()
        {
            for(int i=0;i<SpawnedClones.Count;i++)
            {
                if(SpawnedClones[i]!=null)
                {
                    if(SpawnedClones[i].gameObject)
                        GameObject.Destroy(SpawnedClones[i].gameObject);
                }
            }
            for(int i=0;i<DespawnedClones.Count;i++)
            {
                if(DespawnedClones[i]!=null)
                {
                    if(DespawnedClones[i].gameObject)
                        GameObject.Destroy(DespawnedClones[i].gameObject);
                }
            }
        }
    }

    // PoolItems assigned in the editor as PoolBossItem objects.
    public List<PoolBossItem> poolItems = new List<PoolBossItem>();
    public bool poolItemsExpanded = true;
    #endregion 

    #region 接口
    public static PoolBoss Instance
    {
        get
        {
            if (_instance != null)
                return _instance;

            _instance = (PoolBoss)FindObjectOfType(typeof(PoolBoss));

            return _instance;
        }
    }

    void Awake()
    {
        InitOnAwake();
    }

    public void InitOnAwake()
    {
        _worker.InitConfig(this.transform, this.poolItems, this.logMessages, this.poolItemsExpanded, this.autoAddMissingPoolItems, false);
        _worker.InitOnAwake();
    }

    public bool InitReady()
    {
        return _worker.InitReady();
    }

    /// <summary>
    /// 卸载全部，销毁所有实例。
    /// </summary>
    public static void UnloadAll()
    {
        if (Instance != null)
            Instance._worker.UnloadAll();
    }

    // Spawn WITHOUT parenting under the PoolBoss.
    public static Transform SpawnOutsidePool(string itemName, Vector3 position, Quaternion rotation)
    {
        if (Instance == null)
            return null;

        return Instance._worker.SpawnOutsidePool(itemName, position, rotation);
    }
    public static Transform SpawnOutsidePool(Transform transToSpawn, Vector3 position, Quaternion rotation)
    {
        if (Instance == null)
            return null;

        return Instance._worker.SpawnOutsidePool(transToSpawn, position, rotation);
    }

    // Spawn AND parent under the PoolBoss.
    public static Transform SpawnInPool(string itemName, Vector3 position, Quaternion rotation)
    {
        if (Instance == null)
            return null;

        return Instance._worker.SpawnInPool(itemName, position, rotation);
    }
    public static Transform SpawnInPool(Transform transToSpawn, Vector3 position, Quaternion rotation)
    {
        if (Instance == null)
            return null;

        return Instance._worker.SpawnInPool(transToSpawn, position, rotation);
    }

    // Generic spawn function (for if you don't care whether or not it is parented under PoolBoss).
    public static Transform Spawn(Transform transToSpawn, Vector3 position, Quaternion rotation, Transform parentTransform)
    {
        if (Instance == null)
            return null;

        return Instance._worker.Spawn(transToSpawn, position, rotation, parentTransform);
    }
    public static Transform Spawn(string itemName, Vector3 position, Quaternion rotation, Transform parentTransform)
    {
        if (Instance == null)
            return null;

        return Instance._worker.Spawn(itemName, position, rotation, parentTransform);
    }

    // Despawn the passed object and move it back into the pool.
    public static void Despawn(Transform transToDespawn)
    {
        if (Instance == null)
            return;

        Instance._worker.Despawn(transToDespawn);
    }

    // Despawn all the clones of all the prefabs in the Pool. 
    public static void DespawnAllPrefabs()
    {
        if (Instance == null)
            return;

        Instance._worker.DespawnAllPrefabs();
    }

    // Despawn all the clones of the passed prefab.
    public static void DespawnAllOfPrefab(Transform transToDespawn)
    {
        if (Instance == null)
            return;

        Instance._worker.DespawnAllOfPrefab(transToDespawn);
    }

    // Get the pool item info of the given prefab name.
    public static PoolItemInstanceList PoolItemInfoByName(string poolItemName)
    {
        if (Instance == null)
            return null;

        return Instance._worker.PoolItemInfoByName(poolItemName);
    }

    // See if the passed prefab is one of the ones we should be caching in the Pool.
    public static bool PrefabIsInPool(Transform trans)
    {
        if (Instance == null)
            return false;

        return Instance._worker.PrefabIsInPool(trans);
    }

    // Return the number of ***Pool Items*** initialized by this script.
    public static int PrefabCount
    {
        get
        {
            if (Instance == null)
                return -1;

            return Instance._worker.PrefabCount;
        }
    }

    // Query or toggle the active state of the GameObject.
    public static bool IsActive(GameObject go)
    {
        return go.activeSelf;
    }

    public static void SetActive(GameObject go, bool isActive)
    {
        go.SetActive(isActive);
    }

    // Reference to the PoolBoss Transform
    public static Transform Trans
    {
        get
        {
            if (_trans != null)
                return _trans;

            _trans = Instance.GetComponent<Transform>();
            return _trans;
        }
    }
    #endregion 

}
