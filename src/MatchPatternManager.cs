/*
 * Builds an ordered list of match shapes once, on first request, and hands out slices of it by
 * node type. InitShapeList defines each base shape as cell offsets, and Add stores it together
 * with its quarter-turn rotations from RotateList. Add also works out each orientation's match
 * points with GetMatchPointList, using the scratch grid _flag. GetShapeList creates that grid just
 * before building and drops it just after, so every shape cell must fit inside its 10×10 bounds.
 * The list is grouped by type from Line down to None, and IsNoLessPriority and GetShapeListBelow
 * read that order as priority.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;
public class MatchPatternManager : Singleton<MatchPatternManager>
{
	List<MatchPattern> _matchPatternList;
	/// <summary>
	/// Occupancy grid used only while shapes are built, indexed directly by shape offsets.
	/// </summary>
	bool[,] _flag;
	int _width = 10;
	int _height = 10;

	public List<MatchPattern> GetShapeList()
	{
		if (_matchPatternList == null)
		{
			_flag = new bool[_width, _height];
			InitShapeList();
			_flag = null;
		}
		return _matchPatternList;
	}
	/// <summary>
	/// Walks the list in build order and answers by whichever type turns up first. itemType1 is
	/// tested before itemType2, so equal types give true, and a type not in the list loses. Reads
	/// the field directly, so GetShapeList must have run before.
	/// </summary>
	public bool IsNoLessPriority(NodeType itemType1, NodeType itemType2) {
		for (int i = 0; i < _matchPatternList.Count; ++i)
		{
			if (_matchPatternList[i].ItemType == itemType1)
			{
				return true;
			}
			if (_matchPatternList[i].ItemType == itemType2)
			{
				return false;
			}
		}
		return false;
	}
	public List<MatchPattern> GetShapeListIn(NodeType itemType)
	{
            return NewShapeList(itemType);
	}
	/// <summary>
	/// Finds where the run of itemType patterns ends and returns every pattern of the type that
	/// follows; for example, T gives the L shapes. Returns null when itemType is absent or forms
	/// the last group, None.
	/// </summary>
	public List<MatchPattern> GetShapeListBelow(NodeType itemType)
	{
        List<MatchPattern> result = null;
        var shapeList = GetShapeList();
        for (int i = 1; i < shapeList.Count; ++i)
        {
            if (shapeList[i - 1].ItemType == itemType && shapeList[i].ItemType != itemType)
            {
                result = GetShapeListIn(shapeList[i].ItemType);
                break;
            }
        }
        return result;
	}

    /// <summary>
    /// Copies every pattern of itemType into a fresh list in list order; the MatchPattern objects
    /// themselves stay shared. For None it also takes Cross patterns of exactly four cells.
    /// </summary>
    private List<MatchPattern> NewShapeList(NodeType itemType)
    {
        List<MatchPattern> result = new List<MatchPattern>();
        var shapeList = GetShapeList();
        for (int i = 0; i < shapeList.Count; ++i)
        {
            if (shapeList[i].ItemType == itemType)
            {
                result.Add(shapeList[i]);
            }
            else if (itemType == NodeType.None && shapeList[i].ItemType == NodeType.Cross && shapeList[i].PriorityList.Count == 4)
            {
                result.Add(shapeList[i]);
            }
        }
        return result;
    }
	void InitShapeList()
	{
		_matchPatternList = new List<MatchPattern>();
		int rotateTime;
		int innerId;
		List<FastVector2Int> list;

		// Each block gives a type, one base shape in priority order, and how many extra quarter
		// turns Add generates. Here a vertical five-cell line plus one turn also yields the
		// horizontal line.
		rotateTime = 1;
		innerId = (int)NodeType.Line;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 2));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(0, 3));
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 4));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(1, 2));
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(1, 3));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(1, 2));
		list.Add(new FastVector2Int(2, 1));
		list.Add(new FastVector2Int(1, 3));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(2, 1));
		list.Add(new FastVector2Int(3, 0));
		list.Add(new FastVector2Int(2, 2));
		list.Add(new FastVector2Int(0, 0));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(3, 0));
		list.Add(new FastVector2Int(1, 2));
		list.Add(new FastVector2Int(0, 0));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(0, 2));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.T;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(1, 2));
		Add(rotateTime, (NodeType)innerId, list);

		// L and R here are straight four-cell runs, vertical and horizontal, each added without
		// rotation.
		rotateTime = 0;
		innerId = (int)NodeType.L;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(0, 2));
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 3));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 0;
		innerId = (int)NodeType.R;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(2, 0));
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(3, 0));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.S;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(2, 0));
		Add(rotateTime, (NodeType)innerId, list);

		rotateTime = 3;
		innerId = (int)NodeType.S;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(1, 1));
		list.Add(new FastVector2Int(2, 1));
		Add(rotateTime, (NodeType)innerId, list);

		// A 2×2 square looks the same after any quarter turn, so it is added once.
		rotateTime = 0;
		innerId = (int)NodeType.S;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(1, 0));
		list.Add(new FastVector2Int(1, 1));
		Add(rotateTime, (NodeType)innerId, list);

		// Three cells in a line, vertical and horizontal, added last.
		rotateTime = 1;
		innerId = (int)NodeType.None;
		list = new List<FastVector2Int>();
		list.Add(new FastVector2Int(0, 0));
		list.Add(new FastVector2Int(0, 1));
		list.Add(new FastVector2Int(0, 2));
		Add(rotateTime, (NodeType)innerId, list);
	}

	/// <summary>
	/// True when (x, y) does not complete a match with flagged cells at lower coordinates: three
	/// along x, three along y, or a 2×2 square with (x, y) as its upper corner. Looking only
	/// backward is enough, because each such run or square ends at one cell whose other cells all
	/// lie lower. _flag[x, y] itself is not read.
	/// </summary>
	bool Legal(int x, int y)
	{
		bool result = true;
		if (x >= 2 && _flag[x - 1, y] && _flag[x - 2, y])
		{
			result = false;
		}
		if (y >= 2 && _flag[x, y - 1] && _flag[x, y - 2])
		{
			result = false;
		}
		if (x >= 1 && y >= 1 && _flag[x, y - 1] && _flag[x - 1, y] && _flag[x - 1, y - 1])
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Keeps, in priority order, the cells whose removal leaves the rest of the shape with no
	/// match. Each cell is unflagged in turn, every other cell is tested with Legal, and then the
	/// cell is flagged again. For the five-cell vertical line only (0,2) qualifies, since dropping
	/// (0,1) still leaves (0,2), (0,3), (0,4) in a row. For the three-cell line all three cells
	/// qualify. The last loop clears the grid for the next shape.
	/// </summary>
	List<FastVector2Int> GetMatchPointList(List<FastVector2Int> priorityList)
	{
		List<FastVector2Int> result = new List<FastVector2Int>();
		for (int i = 0; i < priorityList.Count; ++i)
		{
			_flag[priorityList[i].x, priorityList[i].y] = true;
		}
		for (int i = 0; i < priorityList.Count; ++i)
		{
            _flag[priorityList[i].x, priorityList[i].y] = false;
            bool canMatch = true;
            for (int j = 0; j < priorityList.Count; ++j)
            {
                if (i != j)
                {
                    if (!Legal(priorityList[j].x, priorityList[j].y))
                    {
                        canMatch = false;
                        break;
                    }
                }
            }
			if (canMatch)
			{
				result.Add(priorityList[i]);
			}
			_flag[priorityList[i].x, priorityList[i].y] = true;
		}      
		for(int i=0;i< priorityList.Count; ++i)
		{
            _flag[priorityList[i].x, priorityList[i].y] = false;
        }
		return result;
	}
	void Add(int RotateCount, NodeType itemType, List<FastVector2Int> priorityList)
	{
		// Stores RotateCount + 1 orientations, each with its own list because RotateList returns a
		// new one.
		for (int i = 0; i < RotateCount + 1; ++i)
		{
			List<FastVector2Int> matchPointList = GetMatchPointList(priorityList);
			_matchPatternList.Add(new MatchPattern(itemType, priorityList, matchPointList));
			priorityList = RotateList(priorityList);
		}
	}
    /// <summary>
    /// Turns a shape a quarter turn by mapping (x, y) to (maxY - y, x), which keeps coordinates
    /// non-negative and keeps priority order; with maxY 4, (0,1) becomes (3,0). Null in gives null
    /// out.
    /// </summary>
    List<FastVector2Int> RotateList(List<FastVector2Int> list)
    {
        List<FastVector2Int> result = null;
        if (list != null)
        {
            int max = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                max = Mathf.Max(list[i].y, max);
            }
            result = new List<FastVector2Int>();
            for (int i = 0; i < list.Count; ++i)
            {
                result.Add(new FastVector2Int(max - list[i].y, list[i].x));
            }
        }
        return result;
    }
}
