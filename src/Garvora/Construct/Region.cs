/*
 * Represents one room of the construct scene. It collects the facilities under its hierarchy,
 * keeps a flat 2D bounding box of its ground polygon and facility anchor points, tests whether a
 * world position lies on its ground, and orders facilities front to back by writing transform z.
 * Static Adornment facilities are re-sorted on request: SetResortReady sets a flag, and the next
 * LateUpdate or SortFacility call does the sort. SortFacility then slots a moving facility between
 * the sorted statics. LoadFacilities must run before bounds, colour refresh or sorting have
 * anything to work on.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 区域（房间），设施的容器：地面范围、解锁状态、整体颜色，以及区域内物件的前后排序
    /// </summary>
    [RequireComponent(typeof(UnityReferenceHelper))]
    public class Region : MonoBehaviour
    {
        /// <summary>
        /// 排序时相邻物件的Z间隔
        /// </summary>
        private const float SortZStep = 0.01f;

        /// <summary>
        /// RegionManager treats the last region in its list with this flag set as the current
        /// region.
        /// </summary>
        public bool IsUnlocked;
        public bool IsOutDoor;
        public float ShadowZ;
        public string AudioSwitchName = "Wood";

        /// <summary>
        /// 地面多边形（本地坐标），用于判断位置所在区域
        /// </summary>
        public Vector2[] GroundPolygon = new Vector2[0];

        /// <summary>
        /// Read through ColorMultiFinal, which clamps it to 0..1, so 1.5 acts as 1 and -0.2 as 0.
        /// </summary>
        public float ColorMultiIntensity = 1f;
        public float ColorAddIntensity;
        public float GrayIntensity;
        public float Alpha = 1f;

        /// <summary>
        /// 静态物件（可参与排序的Adornment层设施）
        /// </summary>
        public List<Facility> StaticAdornmentList = new List<Facility>();

        private UnityReferenceHelper _refHelper;
        /// <summary>
        /// Set by SetResortReady and cleared at the start of ResortStatic, so several requests in
        /// one frame cost one sort.
        /// </summary>
        private bool _isResortReady;
        private readonly List<Facility> _facilityList = new List<Facility>();
        /// <summary>
        /// Statics that take part in sorting, ordered from largest to smallest depth; SortFacility
        /// measures against it, so it is only as current as the last ResortStatic.
        /// </summary>
        private readonly List<Facility> _sortedList = new List<Facility>();
        /// <summary>
        /// Flattened to z = 0 by Encapsulate; RegionManager tests it against the camera to decide
        /// which regions are visible.
        /// </summary>
        private Bounds _bounds;

        public string GUID
        {
            get
            {
                // Cached on first use; RequireComponent keeps the helper on the object.
                if (_refHelper == null)
                {
                    _refHelper = GetComponent<UnityReferenceHelper>();
                }
                return _refHelper.GetGUID();
            }
        }

        public float ColorMultiFinal
        {
            get { return Mathf.Clamp01(ColorMultiIntensity); }
        }

        internal List<Facility> FacilityList
        {
            get { return _facilityList; }
        }

        internal Bounds WorldBounds
        {
            get { return _bounds; }
        }

        /// <summary>
        /// 收集区域内的设施（RegionManager.LoadRegions时调用）
        /// </summary>
        internal void LoadFacilities()
        {
            // Both lists are rebuilt from scratch, so repeated loads do not duplicate entries.
            _facilityList.Clear();
            StaticAdornmentList.Clear();
            // Includes inactive children.
            Facility[] facilities = GetComponentsInChildren<Facility>(true);
            for (int i = 0; i < facilities.Length; i++)
            {
                Facility f = facilities[i];
                // A facility already claimed by another region is still listed here, but the check
                // below keeps it out of StaticAdornmentList.
                if (f.ParentRegion == null)
                {
                    f.ParentRegion = this;
                }
                _facilityList.Add(f);
                if (f.ParentRegion == this && f.IsStaticFacility && f.DrawLayerSelf == Facility.Layer.Adornment)
                {
                    StaticAdornmentList.Add(f);
                }
                f.DoWhileRegionLoad();
            }
            // Runs after the list is filled because the bounds read facility positions.
            RefreshBounds();
        }

        private void RefreshBounds()
        {
            bool hasPoint = false;
            // Seed at the region origin; it survives only when there are no polygon points and no
            // facilities, otherwise the first point replaces it.
            _bounds = new Bounds(new Vector3(transform.position.x, transform.position.y, 0f), Vector3.zero);
            for (int i = 0; i < GroundPolygon.Length; i++)
            {
                Encapsulate(transform.TransformPoint(GroundPolygon[i]), ref hasPoint);
            }
            for (int i = 0; i < _facilityList.Count; i++)
            {
                // Example: ground points at world (0,0) and (4,2) plus a facility centre at (5,1)
                // give min (0,0) and max (5,2).
                Encapsulate(_facilityList[i].LeftWorldPos, ref hasPoint);
                Encapsulate(_facilityList[i].RightWorldPos, ref hasPoint);
                Encapsulate(_facilityList[i].CenterWorldPos, ref hasPoint);
            }
        }

        private void Encapsulate(Vector3 point, ref bool hasPoint)
        {
            // 与镜头范围比较，只取平面
            point.z = 0f;
            // The first point replaces the seed instead of growing it, so the region origin is not
            // forced into the box.
            if (!hasPoint)
            {
                _bounds = new Bounds(point, Vector3.zero);
                hasPoint = true;
                return;
            }
            Vector3 min = _bounds.min;
            Vector3 max = _bounds.max;
            _bounds.SetMinMax(new Vector3(Mathf.Min(min.x, point.x), Mathf.Min(min.y, point.y), Mathf.Min(min.z, point.z)),
                new Vector3(Mathf.Max(max.x, point.x), Mathf.Max(max.y, point.y), Mathf.Max(max.z, point.z)));
        }

        /// <summary>
        /// 位置是否在区域地面内
        /// </summary>
        internal bool IsOnGround(Vector3 worldPos)
        {
            // A polygon needs at least three vertices to enclose an area.
            if (GroundPolygon.Length < 3)
            {
                return false;
            }
            // The polygon is stored in local space, so the position is converted into it; local z
            // plays no part.
            Vector3 local = transform.InverseTransformPoint(worldPos);
            bool inside = false;
            // Even-odd ray test: j trails i by one vertex so each pair is an edge, and each edge
            // crossing a horizontal ray to the right of the point flips inside. For the square
            // (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edges at x=2 and x=0 straddle y=1,
            // and only x=2 lies right of 1, so one flip gives true.
            for (int i = 0, j = GroundPolygon.Length - 1; i < GroundPolygon.Length; j = i++)
            {
                Vector2 a = GroundPolygon[i];
                Vector2 b = GroundPolygon[j];
                // The straddle test guarantees a.y differs from b.y, so the division never divides
                // by zero.
                if ((a.y > local.y) != (b.y > local.y) && local.x < (b.x - a.x) * (local.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public void RefreshFacilityColor()
        {
            for (int i = 0; i < _facilityList.Count; i++)
            {
                // Destroyed facilities compare equal to null in Unity and are skipped.
                if (_facilityList[i] != null)
                {
                    _facilityList[i].RefreshColor(false);
                }
            }
        }

        public void SetResortReady()
        {
            _isResortReady = true;
        }

        /// <summary>
        /// 动态设施（人物、拖动中的物件）插入到静态物件的前后次序中
        /// </summary>
        public void SortFacility(Facility facility)
        {
            // Bring the static order up to date before measuring against it.
            if (_isResortReady)
            {
                ResortStatic();
            }

            float depth = SortDepth(facility);
            // Because _sortedList is in descending depth, the last index whose depth is at least
            // this one's gives the count of statics behind; ties count as behind, so the moving
            // facility goes in front of them.
            int behindCount = 0;
            for (int i = 0; i < _sortedList.Count; i++)
            {
                if (SortDepth(_sortedList[i]) >= depth)
                {
                    behindCount = i + 1;
                }
            }
            Vector3 pos = facility.transform.position;
            // Places the facility half a step past the last static behind it. Example: region z 0,
            // static depths 5,3,1 at z 0,-0.01,-0.02 and facility depth 2 give behindCount 2 and z
            // = -0.02 + 0.005 = -0.015, between the statics at depth 3 and 1. With no statics
            // behind, z = +0.005.
            pos.z = transform.position.z - behindCount * SortZStep + SortZStep * 0.5f;
            facility.transform.position = pos;
        }

        /// <summary>
        /// 越靠后（屏幕上方）的物件深度越大
        /// </summary>
        private static float SortDepth(Facility facility)
        {
            // The lower of the two end points decides, so a slanted object sorts by its front-most
            // end.
            return Mathf.Min(facility.LeftWorldPos.y, facility.RightWorldPos.y);
        }

        private void ResortStatic()
        {
            // Cleared first so the flag reflects only requests made after this sort.
            _isResortReady = false;
            _sortedList.Clear();
            for (int i = 0; i < StaticAdornmentList.Count; i++)
            {
                Facility f = StaticAdornmentList[i];
                // Null entries, child facilities (ParentFacility set) and facilities declining
                // IsNeedRegionSort are left out.
                if (f != null && f.ParentFacility == null && f.IsNeedRegionSort())
                {
                    _sortedList.Add(f);
                }
            }
            // Descending depth; equal depths may end up in any order.
            _sortedList.Sort((x, y) => SortDepth(y).CompareTo(SortDepth(x)));
            for (int i = 0; i < _sortedList.Count; i++)
            {
                // The deepest static sits at the region's z and each following one a step lower,
                // e.g. z, z-0.01, z-0.02.
                _sortedList[i].SetPosZ(transform.position.z - i * SortZStep);
            }
        }

        private void LateUpdate()
        {
            // Runs after the frame's Update work, so flags set during the frame lead to a single
            // sort.
            if (_isResortReady)
            {
                ResortStatic();
            }
        }
    }
}
