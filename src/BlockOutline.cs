/*
 * Builds the outer outline of a group of grid blocks and returns positions along it. The
 * constructor derives each block's corner vertices and keeps only the edges owned by a single
 * block. It then maps those edges into a per-vertex adjacency by direction, finds four extreme
 * corner vertices, and walks the outline from UpLeft into the closed loop _path. The steps must
 * run in this order, because each one fills state the next reads: vertices, then adjacency, then
 * UpLeft. GetPath then reads positions off that loop between two vertex ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockOutline
{
    /// <summary>
    /// These are vertex ids (see CoordToIndex), not coordinates.
    /// </summary>
    public int UpLeft;
    public int UpRight;
    public int DownLeft;
    public int DownRight;
    /// <summary>
    /// These directions line up by index with sVertexCircleDir. Corner j sits half the block's
    /// scaled size away from the block toward sVertexPs[j].
    /// </summary>
    private static readonly List<PuzzleScene.PuzzleDir> sVertexPs = new List<PuzzleScene.PuzzleDir>
    {
        PuzzleScene.PuzzleDir.DownLeft,
        PuzzleScene.PuzzleDir.DownRight,
        PuzzleScene.PuzzleDir.UpRight,
        PuzzleScene.PuzzleDir.UpLeft,
    };

    /// <summary>
    /// Grid offsets of a block's four corners in loop order. Each consecutive pair forms one side
    /// of the block.
    /// </summary>
    private static readonly List<FastVector2Int> sVertexCircleDir = new List<FastVector2Int>
    {
        FastVector2Int.Zero,
        FastVector2Int.Right,
        FastVector2Int.One,
        FastVector2Int.Up,
    };

    /// <summary>
    /// Side j runs from corner j to corner j+1 in this direction. The outline walk turns by adding
    /// or subtracting one modulo four.
    /// </summary>
    private static readonly List<PuzzleScene.PuzzleDir> sPathDir = new List<PuzzleScene.PuzzleDir>
    {
        PuzzleScene.PuzzleDir.Right,
        PuzzleScene.PuzzleDir.Up,
        PuzzleScene.PuzzleDir.Left,
        PuzzleScene.PuzzleDir.Down,
    };

    private List<int> _path = new List<int>();//存的是顶点的ID

    /// <summary>
    /// Positions are built from block localPosition, so they share the blocks' parent space. The
    /// first block that touches a vertex sets its position.
    /// </summary>
    private Dictionary<int, Vector3> _vertexPosDic = new Dictionary<int, Vector3>();//key:顶点id  value：对应相对世界点
    private List<int> _vertexList = new List<int>();//顶点id 

    public BlockOutline(List<PuzzleBlockInstance> bList)
    {
        var edges = SetupOutline(bList);
        var pathDicList = SetupPath(edges);
        //计算四个角的坐标数据
        InitCornerIndex(bList);
        //路径序列
        PreparePath(pathDicList);
    }

    /// <summary>
    /// Returns positions from start to end inclusive, stepping forward through _path when
    /// isClockwise is true and backward otherwise. It returns null when either id is off the loop.
    /// With _path [2,3,1,0], GetPath(3,0,true) yields the positions of 3,1,0 and GetPath(3,0,false)
    /// yields 3,2,0.
    /// </summary>
    public List<Vector3> GetPath(int start, int end, bool isClockwise)
    {
        List<Vector3> path = new List<Vector3>();

        int startIndex = _path.FindIndex(i => i == start);
        if (startIndex < 0 || !_path.Contains(end))
        {
            return null;
        }
        bool isSame = (start == end);

        // Equal ends mean a full lap: end moves to the neighbour just behind the walk direction,
        // and start is appended again at the close. So GetPath(3,3,true) yields 3,1,0,2,3.
        if (isSame)
        {
            if (isClockwise)
            {
                end = _path[((startIndex - 1) + _path.Count) % (_path.Count)];
            }
            else
            {
                end = _path[(startIndex + 1) % (_path.Count)];
            }
        }

        while (_path[(startIndex % (_path.Count))] != end)
        {
            path.Add(_vertexPosDic[_path[startIndex]]);
            if (isClockwise)
            {
                startIndex = (startIndex + 1) % (_path.Count);
            }
            else
            {
                startIndex = ((startIndex - 1) + _path.Count) % (_path.Count);
            }
        }
        path.Add(_vertexPosDic[end]);

        //如果起点跟终点相同 则原点返回
        if (isSame)
        {
            path.Add(_vertexPosDic[start]);
        }

        return path;
    }

    #region 描边算法
    //表示一个边
    private class Edge
    {
        public int p1;
        public int p2;
        public PuzzleScene.PuzzleDir Dir;

        /// <summary>
        /// Two edges match regardless of direction or endpoint order, so a side shared by two
        /// blocks compares equal from both blocks.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Edge))
            {
                return false;
            }

            bool isEqual = (this.p1 == (obj as Edge).p1 && this.p2 == (obj as Edge).p2);
            isEqual = isEqual || (this.p2 == (obj as Edge).p1 && this.p1 == (obj as Edge).p2);

            return isEqual;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// 设置轮廓
    /// </summary>
    private List<Edge> SetupOutline(List<PuzzleBlockInstance> bList)
    {
        // Each block builds its vertex ids from its own ParentBoard, so the ids only line up when
        // all blocks share one board width.
        List<Edge> edge = new List<Edge>();

        for (int i = 0; i < bList.Count; i++)
        {
            RectTransform rt = bList[i].SceneBlock.transform as RectTransform;

            Vector3 pos = rt.localPosition;

            List<int> vertexID = new List<int>();

            for (int j = 0; j < sVertexCircleDir.Count; j++)
            {
                //对应顶点坐标的id
                int id = CoordToIndex(bList[i].Coord + sVertexCircleDir[j], bList[i].ParentBoard);

                //没设置过这个顶点
                if (!_vertexList.Contains(id))
                {
                    _vertexList.Add(id);
                    var rectSize = rt.rect.size;
                    Vector2 selfV2 = PuzzleDirUtility.ToVector2(sVertexPs[j]) * 0.5f;
                    Vector3 addVec3 = new Vector3(
                        selfV2.x * rectSize.x * rt.localScale.x,
                        selfV2.y * rectSize.y * rt.localScale.y
                    );

                    Vector3 vpos = pos + addVec3;

                    //设置顶点的世界坐标值
                    _vertexPosDic[id] = vpos;
                }

                vertexID.Add(id);
            }

            SetupEdge(vertexID, edge);
            vertexID.Clear();
        }

        return edge;
    }

    /// <summary>
    /// 设置边
    /// </summary>
    private void SetupEdge(List<int> rect, List<Edge> edges)
    {
        // A side that is already present belongs to a neighbouring block, so both copies are
        // dropped. For blocks at (0,0) and (1,0), the left block's Up side and the right block's
        // Down side join the same two vertices and cancel, leaving six outline edges.
        for (int i = 0; i < rect.Count; i++)
        {
            Edge edge = new Edge()
            {
                p1 = rect[i],
                p2 = rect[(i + 1) % (rect.Count)],
                Dir = sPathDir[i]
            };

            //有重复气的话 被消除                       
            if (!edges.Contains(edge))
            {
                edges.Add(edge);
            }
            else
            {
                edges.RemoveAll(item => item.Equals(edge));
            }
        }
    }

    /// <summary>
    /// 设置路径
    /// </summary>
    private Dictionary<int, Dictionary<PuzzleScene.PuzzleDir, int>> SetupPath(List<Edge> edges)
    {
        Dictionary<int, Dictionary<PuzzleScene.PuzzleDir, int>> pathDicList = new Dictionary<int, Dictionary<PuzzleScene.PuzzleDir, int>>();

        //顶点id-顶点坐标列表
        for (int i = 0; i < _vertexList.Count; i++)
        {
            // Every vertex gets an entry, including interior ones with no outline edge, so the
            // lookups in PreparePath always find a key.
            pathDicList[_vertexList[i]] = new Dictionary<PuzzleScene.PuzzleDir, int>();
        }

        //将轮廓边映射到顶点坐标列表                     
        for (int i = 0; i < edges.Count; i++)
        {
            var edge = edges[i];
            pathDicList[edge.p1][edge.Dir] = edge.p2;
            pathDicList[edge.p2][PuzzleDirUtility.GetOppositeDir(edge.Dir)] = edge.p1;
        }

        return pathDicList;
    }

    /// <summary>
    /// Picks four blocks. max keeps the block with the larger x, ties going to the larger y. min
    /// keeps the larger x with the smaller y. max2 keeps the smallest x with the larger y, and min2
    /// the smallest x with the smaller y. Each then gives its matching corner vertex. The list must
    /// be non-empty, because bList[0] supplies the board.
    /// </summary>
    private void InitCornerIndex(List<PuzzleBlockInstance> bList)
    {

        int forDebug = 0;
        FastVector2Int max = FastVector2Int.Invalid;
        FastVector2Int max2 = new FastVector2Int(99999, 99999);
        FastVector2Int min = FastVector2Int.Invalid;
        FastVector2Int min2 = new FastVector2Int(99999, 99999);
        for (int i = 0; i < bList.Count; i++)
        {
            if (bList[i].Coord.x > max.x || (bList[i].Coord.x == max.x && bList[i].Coord.y > max.y))
            {
                max = bList[i].Coord;//顶点坐标
                forDebug++;
            }

            if (bList[i].Coord.x > min.x || (bList[i].Coord.x == min.x && bList[i].Coord.y < min.y))
            {
                min = bList[i].Coord;
                forDebug++;
            }

            if (bList[i].Coord.x < max2.x || (bList[i].Coord.x == max2.x && bList[i].Coord.y > max2.y))
            {
                max2 = bList[i].Coord;
                forDebug++;
            }

            if (bList[i].Coord.x < min2.x || (bList[i].Coord.x == min2.x && bList[i].Coord.y < min2.y))
            {
                min2 = bList[i].Coord;
                forDebug++;
            }
        }

        //保留的是消除列表中最上面，最下面，最左，最右的坐标
        //sVertexCircleDir代表顶点方位
        UpRight = CoordToIndex(max + sVertexCircleDir[2], bList[0].ParentBoard);
        DownRight = CoordToIndex(min + sVertexCircleDir[1], bList[0].ParentBoard);
        UpLeft = CoordToIndex(max2 + sVertexCircleDir[3], bList[0].ParentBoard);
        DownLeft = CoordToIndex(min2 + sVertexCircleDir[0], bList[0].ParentBoard);

        if (forDebug == 0)
        {
            Debug.LogError("corner init wrong, forDebug = " + forDebug);
        }
    }

    /// <summary>
    /// The walk starts at UpLeft heading Right; without a Right edge there, _path stays empty and
    /// GetPath returns null. At each vertex it tries turning +1 in sPathDir, then going straight,
    /// then -1; a reversal is found but skipped. Reaching UpLeft again ends the walk. A single
    /// block at (0,0) on a width-1 board has corners 0,1,3,2 and gives _path [2,3,1,0].
    /// </summary>
    private void PreparePath(Dictionary<int, Dictionary<PuzzleScene.PuzzleDir, int>> pathDicList)
    {
        int startIndex = UpLeft;//左上顶点
        int tempIndex = startIndex;
        int pathVertexIndex;//主要是找方向对应的顶点坐标id    
        int pathDirIndex = 0;//右
        if (!pathDicList[tempIndex].TryGetValue(sPathDir[pathDirIndex], out pathVertexIndex))
        {
            return;
        }

        _path.Add(tempIndex);
        while (pathVertexIndex != startIndex)
        {
            tempIndex = pathVertexIndex;
            var i = 0;
            for (; i < sPathDir.Count; i++)
            {
                int index = (pathDirIndex + 1 - i + sPathDir.Count) % (sPathDir.Count);

                //按当前方向优先向外圈寻找，最后才考虑掉头
                if (pathDicList[tempIndex].TryGetValue(sPathDir[index], out pathVertexIndex))
                {                   
                    //回到起点了跳出                    
                    if (pathVertexIndex == startIndex)
                    {
                        break;
                    }

                    if (index != (pathDirIndex + 2) % (sPathDir.Count))
                    {
                        _path.Add(tempIndex);
                        pathDirIndex = index;                       
                        break;
                    }
                }

            }
            // No usable step was found at this vertex, for example when only a reversal was
            // available, so the whole loop is discarded.
            if (i == sPathDir.Count)
            {
                _path.Clear();
                Debug.LogError("错误的消除提示序列");
                return;
            }
        }
        // The last vertex before UpLeft is added here, because the inner break skips adding it.
        _path.Add(tempIndex);
    }
    #endregion

    //求坐标转为顶点坐标的索引用的(只用于顶点表)
    private int CoordToIndex(FastVector2Int coord, PuzzleBoard currentBoard)
    {
        // The vertex grid has Width+1 columns. For example, width 5 and coord (2,3) give 3*6+2 =
        // 20.
        int length = currentBoard.Width + 1;
        return coord.y * length + coord.x;
    }
}
