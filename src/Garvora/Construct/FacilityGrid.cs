/*
 * Arranges the child Facility objects of a Facility into a grid of rows and columns, and projects
 * each grid cell onto a slanted local position set by CameraDegree. Outside play mode, Update
 * reruns ResortInEditor every frame. It gathers the children, works out the grid start from the
 * anchor and spacing, and writes each child's local x, y and a stepped z. OnDrawGizmos draws the
 * cell borders through the same projection, using the child count from the last resort.
 * VirtualToLocalPos serves both, and it mirrors the angle when the Facility is flipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Garvora.Construct
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Facility))]
    public class FacilityGrid : MonoBehaviour
    {
        /// <summary>
        /// Groud slants both grid axes, while Wall slants only grid x and keeps grid y straight up.
        /// </summary>
        public enum RangeType
        {
            Groud,
            Wall
        }

        public enum Anchor
        {
            /// <summary>
            /// Center puts the middle of the grid on the object's origin.
            /// </summary>
            Center,
            //表示以运算后的第一个为锚点。
            First
        }

        public RangeType eRangeType;
        /// <summary>
        /// 镜头的角度偏向。
        /// </summary>
        public float CameraDegree = 26.4f;
        public float SpaceX;
        public float SpaceY;
        public int ColumnCount = 1;
        public bool IsDrawGizmos;
        public Anchor SortAnchor;

        /// <summary>
        /// Only ResortInEditor fills this, and only outside play mode, so in play mode it stays
        /// empty and no child is moved.
        /// </summary>
        List<Facility> _childFacilityList = new List<Facility>();

        Facility _myFacility;

        [ContextMenu("重新排序")]
        public void ResortInEditor()
        {
            _myFacility = GetComponent<Facility>();

            _childFacilityList.Clear();

            if (!Application.isPlaying)
            {
                int childCount = transform.childCount;

                for (int i = 0; i < childCount; i++)
                {
                    Facility childFacilitity = transform.GetChild(i).GetComponent<Facility>();

                    if (childFacilitity != null)
                    {
                        _childFacilityList.Add(childFacilitity);
                    }
                }
            }

            //最小为1。
            if (ColumnCount < 1)
            {
                ColumnCount = 1;
            }

            // Columns are kept between 1 and the child count: ColumnCount 5 with 3 children gives
            // 3, and no children gives 1, so the divisions below never divide by zero.
            int clampColumn = ColumnCount;

            if (clampColumn > _childFacilityList.Count)
            {
                clampColumn = _childFacilityList.Count;
            }

            if (clampColumn < 1)
            {
                clampColumn = 1;
            }

            float minZ = 0;

            // Ceiling division: 7 children over 3 columns gives (7+2)/3 = 3 rows.
            int rowCount = (_childFacilityList.Count + clampColumn - 1) / clampColumn;

            float tempSpaceX = SpaceX, tempSpaceY = SpaceY;
            if (_myFacility.FlipX)
            {
                tempSpaceX = -tempSpaceX;
            }

            //偶数朝向，卡牌的排序必须取反值
            if (_myFacility.FlipX && eRangeType == RangeType.Groud)
            {
                tempSpaceY = -tempSpaceY;
            }

            //负方向就取反。   -SpaceX*(clampColumn-1)/2，clampColume=3则表示以起始位置在X的最左侧。
            float positiveStartX = -tempSpaceX * (clampColumn - 1) / 2f;  //最左侧
            float positiveStartY = -tempSpaceY * (rowCount - 1) / 2f;  //最下侧

            if (SortAnchor == Anchor.First)
            {
                positiveStartX = 0;
                positiveStartY = 0;
            }

            for (int i = 0; i < _childFacilityList.Count; i++)
            {
                // Children fill row by row: with 3 columns, index 4 lands in column 1 of row 1.
                int xIdx = i % clampColumn;
                int yIdx = i / clampColumn;

                float virtualX = positiveStartX + xIdx * tempSpaceX;
                float virtualY = positiveStartY + yIdx * tempSpaceY;

                Vector2 localPos = VirtualToLocalPos(virtualX, virtualY);

                Vector3 localPosition = _childFacilityList[i].transform.localPosition;

                localPosition.x = localPos.x;
                localPosition.y = localPos.y;

                //骨骼单位，排序根据骨骼动画控制，所以不能接受Z轴设置。
                if (!_childFacilityList[i].IsNeedRegionSort())
                {
                    localPosition.z = minZ;
                }

                _childFacilityList[i].transform.localPosition = localPosition;

                // Each later child gets a z 0.006 lower than the one before, so child i gets
                // -0.006*i, and the step is taken even when that child's z was not written.
                minZ -= 0.006f;
            }
        }

        [ContextMenu("坐标测试")]
        public void PositionTest()
        {
            Debug.LogWarning("Vector3 = " + transform.TransformPoint(Vector3.zero));
        }

        /// <summary>
        /// ExecuteInEditMode makes this run while editing, so children snap to the grid as values
        /// change.
        /// </summary>
        void Update()
        {
            if (!Application.isPlaying)
            {
                ResortInEditor();
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;

            if (IsDrawGizmos)
            {
                //最小为1。
                if (ColumnCount < 1)
                {
                    ColumnCount = 1;
                }

                int rowCount = (_childFacilityList.Count + ColumnCount - 1) / ColumnCount;

                // Lines are shifted half a space so they border the cells around the child
                // positions: SpaceX 2 with 3 columns gives startX -3 and maxX 4, so vertical lines
                // are drawn at -3, -1, 1 and 3.
                float startX = -SpaceX * (ColumnCount - 1) / 2f - SpaceX / 2f;
                float startY = -SpaceY * (rowCount - 1) / 2f - SpaceY / 2f;
                float maxX = SpaceX * (ColumnCount - 1) / 2f + 1 * SpaceX;
                float maxY = SpaceY * (rowCount - 1) / 2f + 1 * SpaceY;

                if (SortAnchor == Anchor.First)
                {
                    startX = -SpaceX / 2f;
                    startY = -SpaceY / 2f;

                    maxX = SpaceX * (ColumnCount - 1) + 1 * SpaceX;
                    maxY = SpaceY * (rowCount - 1) + 1 * SpaceY;
                }

                // A zero or negative step would never pass maxX, so those lines are skipped.
                if (SpaceX > 0)
                {
                    for (float x = startX; x <= maxX; x += SpaceX)
                    {
                        Gizmos.DrawLine(transform.TransformPoint(VirtualToLocalPos(x, startY)),
                            transform.TransformPoint(VirtualToLocalPos(x, maxY)));
                    }
                }

                if (SpaceY > 0)
                {
                    for (float y = startY; y <= maxY; y += SpaceY)
                    {
                        Gizmos.DrawLine(transform.TransformPoint(VirtualToLocalPos(startX, y)),
                            transform.TransformPoint(VirtualToLocalPos(maxX, y)));
                    }
                }
            }
        }

        /// <summary>
        /// Maps a grid point to local x and y, with z left at 0. For Groud, x = (vx - vy)·cos and y
        /// = -(vx + vy)·sin, so at 26.4 degrees grid (1, 0) becomes about (0.90, -0.45). For Wall,
        /// grid y is added straight to local y.
        /// </summary>
        Vector3 VirtualToLocalPos(float virtualX, float virtualY)
        {
            float degree = CameraDegree;

            // Fetched here because OnDrawGizmos can call this before ResortInEditor has cached the
            // Facility.
            if (_myFacility == null)
            {
                _myFacility = GetComponent<Facility>();
            }

            // Negating the angle keeps cos and negates sin, so only the y terms change sign.
            if (_myFacility.FlipX)
            {
                degree = -CameraDegree;
            }

            float localX = 0;
            float localY = 0;
            if (eRangeType == RangeType.Groud)
            {
                localX = virtualX * Mathf.Cos(degree * Mathf.Deg2Rad) - virtualY * Mathf.Cos(degree * Mathf.Deg2Rad);
                localY = -virtualX * Mathf.Sin(degree * Mathf.Deg2Rad) - virtualY * Mathf.Sin(degree * Mathf.Deg2Rad);
            }
            else
            {
                localX = virtualX * Mathf.Cos(degree * Mathf.Deg2Rad);
                localY = -virtualX * Mathf.Sin(degree * Mathf.Deg2Rad) + virtualY;
            }

            return new Vector3(localX, localY);
        }
    }
}
