/*
 * Gathers the Region components under its own hierarchy and acts on all their facilities at once:
 * binding resources, resetting, refreshing colours and flagging re-sorts. It resolves facilities
 * by a combined region and facility GUID through a lazily built dictionary, finds regions by GUID
 * or ground position, pools the click-pop tweens played on facilities, and once per second lists
 * the active regions whose bounds the camera sees. RegionListToDict loads the regions itself when
 * the list is empty, and FindFacilityByGUID rebuilds the index whenever it has been cleared.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 区域管理器（RegionManagerFrame预制体的根节点）：区域列表、设施查找、资源加载与点击弹跳
    /// </summary>
    public class RegionManager : Singleton<RegionManager>
    {
        /// <summary>
        /// 刷新镜头内区域的间隔
        /// </summary>
        private const float CameraCheckInterval = 1f;

        /// <summary>
        /// 点击弹跳的模板（挂有UITweener）
        /// </summary>
        public GameObject ClickPopTemplate;

        /// <summary>
        /// Filled by LoadRegions; its order decides CurrentRegion, the order of UnlockedRegions and
        /// the fallback in FindGroundRegion.
        /// </summary>
        public List<Region> RegionList = new List<Region>();
        /// <summary>
        /// Rebuilt by RefreshRegionInCamera, so it can lag camera moves by up to one interval.
        /// </summary>
        public List<Region> RegionInCameraList = new List<Region>();

        public bool IsLoading { get; private set; }

        private ConstructSpriteManager _spriteManager;
        /// <summary>
        /// Null means stale: LoadRegions clears it and FindFacilityByGUID rebuilds it on the next
        /// lookup.
        /// </summary>
        private Dictionary<string, Facility> _facilityDict;
        /// <summary>
        /// Reused buffer: every UnlockedRegions read clears and refills this same list, so a
        /// reference kept from an earlier read changes on the next one.
        /// </summary>
        private readonly List<string> _unlockedRegions = new List<string>();
        /// <summary>
        /// Tweens playing and tweens ready for reuse; OnClickPopFinish moves one from the first
        /// list to the second.
        /// </summary>
        private readonly List<ClickPopTween> _clickPopInUse = new List<ClickPopTween>();
        private readonly List<ClickPopTween> _clickPopFree = new List<ClickPopTween>();
        /// <summary>
        /// Starts at 0, so the first Update refreshes the camera list at once.
        /// </summary>
        private float _cameraCheckTime;

        public ConstructSpriteManager SpriteManager
        {
            get
            {
                if (_spriteManager == null)
                {
                    _spriteManager = new ConstructSpriteManager();
                }
                return _spriteManager;
            }
        }

        /// <summary>
        /// 已解锁区域的GUID，按区域顺序，最后解锁的在最后
        /// </summary>
        public List<string> UnlockedRegions
        {
            get
            {
                _unlockedRegions.Clear();
                for (int i = 0; i < RegionList.Count; i++)
                {
                    if (RegionList[i].IsUnlocked)
                    {
                        _unlockedRegions.Add(RegionList[i].GUID);
                    }
                }
                return _unlockedRegions;
            }
        }

        /// <summary>
        /// 当前区域：最后解锁的区域
        /// </summary>
        public Region CurrentRegion
        {
            get
            {
                // Scans from the end, so flags [on, off, on, off] return index 2. With nothing
                // unlocked the first region stands in, and an empty list gives null.
                for (int i = RegionList.Count - 1; i >= 0; i--)
                {
                    if (RegionList[i].IsUnlocked)
                    {
                        return RegionList[i];
                    }
                }
                return RegionList.Count > 0 ? RegionList[0] : null;
            }
        }

        public void LoadRegions()
        {
            RegionList.Clear();
            // Inactive regions are included and stay listed.
            RegionList.AddRange(GetComponentsInChildren<Region>(true));
            for (int i = 0; i < RegionList.Count; i++)
            {
                RegionList[i].LoadFacilities();
            }
            // Invalidate the facility index because the lists behind it were rebuilt.
            _facilityDict = null;
        }

        public void BindResources()
        {
            for (int i = 0; i < RegionList.Count; i++)
            {
                List<Facility> list = RegionList[i].FacilityList;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].BindResources();
                }
            }
        }

        public void LoadData()
        {
            // IsLoading stays true for the whole editor data load, and the index is rebuilt first
            // so it matches the current regions.
            IsLoading = true;
            RegionListToDict();
            Singleton<FacilityGameplayEditor>.Instance.LoadData();
            IsLoading = false;
        }

        public void Reset()
        {
            for (int i = 0; i < RegionList.Count; i++)
            {
                List<Facility> list = RegionList[i].FacilityList;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].Reset();
                    // Each facility is reset and then re-sorted.
                    list[j].Resort();
                }
            }
        }

        public void ReloadFacilityRenderer()
        {
            for (int i = 0; i < RegionList.Count; i++)
            {
                List<Facility> list = RegionList[i].FacilityList;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].BindResources();
                }
                RegionList[i].RefreshFacilityColor();
                // Re-sorting waits for the region's next LateUpdate, after every facility here has
                // rebound.
                RegionList[i].SetResortReady();
            }
        }

        public void DoWhileEnterContruct()
        {
            for (int i = 0; i < RegionList.Count; i++)
            {
                List<Facility> list = RegionList[i].FacilityList;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].InitWhenEnterContruct();
                }
                RegionList[i].SetResortReady();
            }
        }

        /// <summary>
        /// 建立"区域GUID:设施GUID"到设施的索引
        /// </summary>
        public void RegionListToDict()
        {
            if (RegionList.Count == 0)
            {
                // An empty list is taken as not yet loaded.
                LoadRegions();
            }
            _facilityDict = new Dictionary<string, Facility>();
            for (int i = 0; i < RegionList.Count; i++)
            {
                List<Facility> list = RegionList[i].FacilityList;
                for (int j = 0; j < list.Count; j++)
                {
                    // The key is the listing region's GUID, a colon and the facility GUID, e.g.
                    // "r1:f7"; a duplicate key silently replaces the earlier facility.
                    _facilityDict[RegionList[i].GUID + ":" + list[j].GUID] = list[j];
                }
            }
        }

        public Facility FindFacilityByGUID(string fullGuid)
        {
            // Null or empty returns null without building the index.
            if (string.IsNullOrEmpty(fullGuid))
            {
                return null;
            }
            if (_facilityDict == null)
            {
                RegionListToDict();
            }
            Facility facility;
            // An unknown key leaves facility null.
            _facilityDict.TryGetValue(fullGuid, out facility);
            return facility;
        }

        public Region FindRegionByGUID(string guid)
        {
            for (int i = 0; i < RegionList.Count; i++)
            {
                // Linear scan that also matches inactive regions.
                if (RegionList[i].GUID == guid)
                {
                    return RegionList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 查找位置所在的地面区域，先查提示区域；都不在时保持提示区域
        /// </summary>
        public Region FindGroundRegion(Region hint, Vector3 worldPos)
        {
            // The hint is tried first and need not be active.
            if (hint != null && hint.IsOnGround(worldPos))
            {
                return hint;
            }
            for (int i = 0; i < RegionList.Count; i++)
            {
                // Other regions count only while active in the hierarchy.
                if (RegionList[i] != hint && RegionList[i].gameObject.activeInHierarchy && RegionList[i].IsOnGround(worldPos))
                {
                    return RegionList[i];
                }
            }
            // With no match: a missing hint falls back to the first region (null if there is
            // none), otherwise the hint is kept, so a position between rooms stays in its previous
            // room.
            if (hint == null && RegionList.Count > 0)
            {
                return RegionList[0];
            }
            return hint;
        }

        public void DoClickPop(Facility facility)
        {
            for (int i = 0; i < _clickPopInUse.Count; i++)
            {
                // A facility already popping restarts its tween instead of getting a second one.
                if (_clickPopInUse[i].FacilityInUse == facility)
                {
                    _clickPopInUse[i].RePop();
                    return;
                }
            }
            if (ClickPopTemplate == null)
            {
                return;
            }

            ClickPopTween tween;
            if (_clickPopFree.Count > 0)
            {
                // Reuse the most recently freed tween; taking from the end avoids shifting the
                // list.
                tween = _clickPopFree[_clickPopFree.Count - 1];
                _clickPopFree.RemoveAt(_clickPopFree.Count - 1);
            }
            else
            {
                // New tweens report back through OnClickPopFinish, which returns them to the free
                // list.
                tween = new ClickPopTween(ClickPopTemplate, OnClickPopFinish);
            }
            // Registered as in use before playing so a repeat click on the same facility finds it.
            _clickPopInUse.Add(tween);
            tween.DoTween(facility);
        }

        private void OnClickPopFinish(ClickPopTween tween)
        {
            _clickPopInUse.Remove(tween);
            _clickPopFree.Add(tween);
        }

        private void RefreshRegionInCamera()
        {
            RegionInCameraList.Clear();
            for (int i = 0; i < RegionList.Count; i++)
            {
                // Inactive regions are never listed even when their bounds are on screen.
                if (RegionList[i].gameObject.activeInHierarchy && Singleton<ConstructManager>.Instance.IsBoundsInCamera(RegionList[i].WorldBounds))
                {
                    RegionInCameraList.Add(RegionList[i]);
                }
            }
        }

        private void Update()
        {
            // Time.deltaTime is scaled time, so the interval stretches when the game is slowed; a
            // long frame still triggers just one refresh and the timer restarts at a full second.
            _cameraCheckTime -= Time.deltaTime;
            if (_cameraCheckTime <= 0f)
            {
                _cameraCheckTime = CameraCheckInterval;
                RefreshRegionInCamera();
            }
        }
    }
}
