/*
 * Spawns effect prefabs, tracks every live effect, and despawns them once they report they are
 * finished. ShowFx loads the prefab by name from the Fx folder, spawns it from the PoolBoss pool
 * under the manager (or instantiates it outside play mode), and registers its FxObject; ShowUIFx
 * then moves the result onto the UI canvas and lifts its sorting order above a given canvas.
 * DisposeFx only marks an effect to wind down, while UpdateLogic, which the owner must call each
 * frame, polls each tracked effect's CheckDestroy and either despawns it or hands it to its
 * manual-despawn callback.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;
using XLua;

namespace Garvora.Construct
{
    [LuaCallCSharp(GenFlag.No)]
    public class FxManager : Singleton<FxManager>
    {
        /// <summary>
        /// Re-exposes the base singleton instance as a static property on this type, so it can be
        /// read as FxManager.Instance.
        /// </summary>
        public static FxManager Instance
        {
            get { return Singleton<FxManager>.Instance; }
        }

        /// <summary>
        /// Cached own transform; every world effect is parented under it.
        /// </summary>
        private Transform _transform;

        private float _fxDestroyTime = 0;

        /// <summary>
        /// Effects returned by ShowFx that have not been despawned yet; polled in CheckFxDestroy.
        /// </summary>
        private List<FxObject> _fxList = new List<FxObject>();

        private List<FxObject> _fxRemoveList = new List<FxObject>();

        /// <summary>
        /// Real-time stamp of the previous EditorUpdate, used to derive the step passed to
        /// Simulate.
        /// </summary>
        private float _lastUpdateTime = 0;

        #region Interface

        public void Preload(string fxName, int count)
        {
        }

        public FxObject ShowFx(string fxName, Vector3 worldPos)
        {
            FxObject fx = null;

            // A failed load has already been logged in LoadPrefab, so the caller just gets null.
            var prefab = LoadPrefab(fxName);
            if (prefab == null)
            {
                return null;
            }

            Transform newInstanceTrans = null;

            // Outside play mode a plain instance is made, parented with its world position kept,
            // then placed at worldPos.
            if (!Application.isPlaying)
            {
                newInstanceTrans = Instantiate(prefab.transform);
                newInstanceTrans.SetParent(_transform, true);
                newInstanceTrans.position = worldPos;
            }
            else
            {
                // In play mode the instance comes from the pool at the requested position,
                // parented under the manager.
                newInstanceTrans = PoolBoss.Spawn(prefab.transform, worldPos, Quaternion.identity, _transform);
            }

            // A null here means the pool returned nothing, which is reported as the pool not being
            // ready.
            if (newInstanceTrans == null)
            {
                Debug.LogWarning("PoolBoss is Not Ready When ShowFx : " + fxName);
                return null;
            }

            fx = newInstanceTrans.GetComponent<FxObject>();
            // An FxObject added at runtime leaves itself disabled in Awake, and OnSpawned is what
            // restarts its parts and enables it again.
            if (fx == null)
            {
                fx = newInstanceTrans.gameObject.AddComponent<FxObject>();
                //首次直接添加脚本这里调用初始化
                fx.OnSpawned();
            }

            // Every returned effect stays tracked until CheckFxDestroy or QuickDisposeFx drops it.
            _fxList.Add(fx);
            return fx;
        }


        /// <summary>
        /// canvasBefore must not be null, since its sorting order is the base. Example: a canvas at
        /// order 10 with the default sortOrderAdd of 1 gives the effect's renderers orders starting
        /// at 11.
        /// </summary>
        public FxObject ShowUIFx(string fxName, Vector3 worldPos, Canvas canvasBefore, int sortOrderAdd = 1)
        {
            FxObject fx = null;
            fx = ShowFx(fxName, worldPos);

            if (fx == null)
            {
                return fx;
            }

            // Reparenting keeps the world position; the local scale is then forced to one.
            fx.transform.SetParent(SingleUICanvas.Instance.transform, true);
            fx.transform.localScale = Vector3.one;
            ConstructUtility.SetLayer(fx.transform, "UI");
            UIDepth depth = fx.GetComponent<UIDepth>();
            if (depth == null)
            {
                depth = fx.gameObject.AddComponent<UIDepth>();
            }

            // UIDepth packs the effect's renderer orders into consecutive values starting from
            // this base.
            depth.SortingOrder = canvasBefore.sortingOrder + sortOrderAdd;
            depth.SetDepth();
            return fx;
        }


        public FxObject CreateInstance(string fxName, Vector3 worldPos)
        {
            return null;
        }

        public void ConnectGameObjectToPrefab(GameObject go, string prefabName)
        {
        }

        /// <summary>
        /// Graceful end: particles stop emitting and the effect is removed later, when CheckDestroy
        /// reports it done during UpdateLogic.
        /// </summary>
        public void DisposeFx(FxObject fx)
        {
            if (fx != null)
            {
                fx.SetDestroyReady();
            }
        }

        /// <summary>
        /// Removes the effect from tracking and returns it to the pool in the same call, without
        /// waiting for particles or trails to finish.
        /// </summary>
        public void QuickDisposeFx(FxObject fx)
        {
            if (fx != null)
            {
                _fxList.Remove(fx);
                PoolBoss.Despawn(fx.transform);
            }
        }

        /// <summary>
        /// Must be called once per frame by the owner; automatic despawning of finished effects
        /// happens only here.
        /// </summary>
        public void UpdateLogic()
        {
            CheckFxDestroy();
        }

        /// <summary>
        /// Clears every pool and forgets all tracked effects, so effects still in the scene are no
        /// longer polled.
        /// </summary>
        public void UnloadAll()
        {
            PoolBoss.UnloadAll();
            _fxList.Clear();
            _fxRemoveList.Clear();
        }

        #endregion

        protected override void Awake()
        {
            base.Awake();
            _transform = transform;
            UpdateManager.CheckInstanceExist();
        }

        /// <summary>
        /// Editor preview step: advances each effect by real elapsed time through Simulate, then
        /// destroys outright those that report they are done, since no pool is used outside play
        /// mode.
        /// </summary>
        private void EditorUpdate()
        {
            // Example: a previous call at 3.20 s and a current time of 3.25 s gives a step of 0.05
            // s.
            float delta = Time.realtimeSinceStartup - _lastUpdateTime;
            _lastUpdateTime = Time.realtimeSinceStartup;

            for (int i = 0; i < _fxList.Count; i++)
            {
                FxObject fxObject = _fxList[i];
                fxObject.Simulate(delta);
                bool canDestroy = fxObject.CheckDestroy();
                if (canDestroy)
                {
                    fxObject.OnDespawned();
                    _fxList.RemoveAt(i);
                    i--;
                    DestroyImmediate(fxObject.gameObject);
                }
            }
        }

        public GameObject LoadPrefab(string fxName)
        {
            GameObject prefab = null;
            // Example: fxName "Hit" resolves to Assets/AssetConstruct/Resources/Fx/Hit.prefab.
            var path = "Assets/AssetConstruct/Resources/Fx/" + fxName + ".prefab";


            prefab = GameAssetManager.LoadPrefabSync(path);


            if (prefab == null)
            {
                Debug.LogError("Can NOT load Fx : " + path);
                return prefab;
            }

            // Looks for RendererDataSave on the manager's own object, not on the prefab, and
            // reapplies its saved shaders and render queues on every load.
            RendererDataSave rds = GetComponent<RendererDataSave>();
            if (rds != null)
            {
                rds.LoadData();
            }
            return prefab;
        }

        /// <summary>
        /// Effects whose CheckDestroy returns true are either handed to their manual-despawn
        /// callback and kept in the list, or removed from the list and returned to the pool.
        /// </summary>
        private void CheckFxDestroy()
        {
            _fxRemoveList.Clear();
            for (int i = 0; i < _fxList.Count; i++)
            {
                FxObject fxObject = _fxList[i];
                bool canDestroy = fxObject == null || fxObject.CheckDestroy();
                if (canDestroy)
                {
                    if (fxObject == null)
                    {
                        _fxList.RemoveAt(i);
                        i--;
                    }
                    else if (fxObject.IsManualDespawn)
                    {
                        // Manual-despawn effects stay in the list; after this call their
                        // CheckDestroy returns false, so the callback runs once per spawn.
                        fxObject.CallManualDespawn();
                    }
                    else
                    {
                        _fxList.RemoveAt(i);
                        i--;
                        PoolBoss.Despawn(fxObject.transform);
                    }
                }
            }
        }
    }
}
