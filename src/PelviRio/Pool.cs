/*
 * Static front for spawning and despawning scene objects through PoolBoss. Init must run once with
 * a prefab that carries the PoolBoss component. It reuses a PoolBoss already in the scene, or
 * instantiates the prefab and keeps it across scene loads. LoadedFinished then reports whether
 * that component says it is ready. The Spawn and Despawn calls go straight to PoolBoss's static
 * methods.
 */
using UnityEngine;

namespace PelviRio
{
    public class Pool
    {
        /// <summary>
        /// Shared by every caller; once set, later Init calls do nothing, even with a different
        /// prefab.
        /// </summary>
        static bool mInited = false;

        public static void Init(GameObject prefeb)
        {
            var bossObject = Object.FindObjectOfType(typeof(PoolBoss)) as PoolBoss;
            if(!mInited)
            {
                if (bossObject == null)
                {
                    var obj = Object.Instantiate(prefeb) as GameObject;
                    bossObject = obj.GetComponent<PoolBoss>();               
                    if (bossObject != null)
                    {
                        Object.DontDestroyOnLoad(bossObject);
                    }
                    else
                    {
                        GameDebug.LogError("Init Pool Boss Error !");
                    }
                }
                
                bossObject.InitOnAwake();
                mInited = true;
            }
        }

        public static bool LoadedFinished(GameObject prefeb)
        {
            var bossObject = Object.FindObjectOfType(typeof(PoolBoss)) as PoolBoss;
            // Before Init this always returns false. After Init, a missing PoolBoss is
            // instantiated again from the given prefab, without being marked to survive scene
            // loads.
            if (mInited)
            {
                if (bossObject == null)
                {
                    var obj = Object.Instantiate(prefeb) as GameObject;
                    bossObject = obj.GetComponent<PoolBoss>();                  
                }

                if (bossObject != null)
                {
                    return bossObject.InitReady();
                }
            }

            return false;
        }

        public static Transform Spawn(string path, Vector3 pos, Quaternion rot, Transform parentTrans)
        {
            return PoolBoss.Spawn(path, pos, rot, parentTrans);
        }

        public static Transform Spawn(string path, Vector3 pos, Quaternion rot)
        {
            return PoolBoss.SpawnInPool(path, pos, rot);
        }

        public static Transform SpawnOutside(string path, Vector3 pos, Quaternion rot)
        {
            return PoolBoss.SpawnOutsidePool(path, pos, rot);
        }

        public static bool Despawn(Transform transform)
        {
            // Only transforms that PoolBoss reports as pooled are handed back to it. For anything
            // else nothing is done, false is returned, and the object stays in the scene.
            if (PoolBoss.PrefabIsInPool(transform))
            {
                PoolBoss.Despawn(transform);
                return true;
            }

            return false;
        }

        public static void DespwanAll()
        {
            PoolBoss.DespawnAllPrefabs();
        }
    }
}
