/*
 * Collects the blocks that a triggering block affects when it pops, according to a shape: lines, a
 * cross or square area, one colour, the whole board or one preset group. SetupPatterns turns the
 * pattern kind and the offset and range arrays into PatternFunc tests. CollectBlockInfo then walks
 * the current board's active blocks and adds each block that a test accepts, filed in BlockInfo at
 * the index that test's GetIndex reports. The static arrays are shared row offsets and row widths
 * for these shapes.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A membership test relative to a base block. GetIndex gives the main pop list index a matched
/// block is filed under, and is 0 unless overridden.
/// </summary>
public abstract class PatternFunc
{
    public abstract bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode);
    public virtual int GetIndex(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        return 0;
    }
}
public class PatternFunArea : PatternFunc
{
    /// <summary>
    /// Board indices from CoordToIndex, fixed at construction, so Compare ignores the base block it
    /// is passed.
    /// </summary>
    private HashSet<int> _matchCoordList = new HashSet<int>();
    /// <summary>
    /// For each entry, offset[i] picks a row relative to the block, and range[i] / 2 cells are
    /// taken on each side of the block's column, using integer division. With Offset3 and
    /// RangeCross3, this gives rows -1, 0 and +1 with widths 1, 3 and 1, a five-cell plus. A range
    /// of 0 or 1 takes only the centre cell, cells outside the board are left out, and range must
    /// be at least as long as offset.
    /// </summary>
    public PatternFunArea(PuzzleBlockInstance block, int[] offset, int[] range)
    {
        PuzzleBoard parentBoard = block.ParentBoard;
        for (int i = 0; i < offset.Length; i++)
        {
            int rowOffset = offset[i];
            int y = block.Coord.y + rowOffset;
            int halfRange = range[i] / 2;
            for (int j = -halfRange; j <= halfRange; j++)
            {
                int x = block.Coord.x + j;
                if (parentBoard.IsCoordValid(x, y))
                {
                    _matchCoordList.Add(parentBoard.CoordToIndex(x, y));
                }
            }
        }
    }
    public override bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        return _matchCoordList.Contains(compareNode.Index);
    }
    public override int GetIndex(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        // Chebyshev distance from the base block, so each square ring around it shares one index.
        return Mathf.Max(Mathf.Abs(baseBlock.Coord.x - compareNode.Coord.x), Mathf.Abs(baseBlock.Coord.y - compareNode.Coord.y));
    }
}
public class PatternFunLineDir : PatternFunc
{
    /// <summary>
    /// When true, the offset shifts the line's start along x, so the line runs through one column;
    /// otherwise the shift is along y and the line runs through one row.
    /// </summary>
    private bool _isVer;
    private PuzzleScene.PuzzleDir _dir;
    private int _offset;
    public PatternFunLineDir(bool isVer, PuzzleScene.PuzzleDir dir, int offset)
    {
        _isVer = isVer;
        _dir = dir;
        _offset = offset;
    }
    /// <summary>
    /// Accepts the shifted start cell itself, or a block that GetDir places in _dir from the start
    /// and that lies in the same column (vertical) or row (horizontal). For example, vertical with
    /// offset 1 and base (2,2): the start is (3,2), so (3,5) passes if GetDir gives _dir, while
    /// (4,5) never passes.
    /// </summary>
    public override bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        FastVector2Int fastVector2Int = baseBlock.Coord + (_isVer ? new FastVector2Int(_offset, 0) : new FastVector2Int(0, _offset));
        return fastVector2Int == compareNode.Coord || (PuzzleDirUtility.GetDir(fastVector2Int, compareNode.Coord) == _dir && (!_isVer || baseBlock.Coord.x + _offset == compareNode.Coord.x) && (_isVer || baseBlock.Coord.y + _offset == compareNode.Coord.y));
    }
    /// <summary>
    /// Distance along the line from the shifted start; in the example above, (3,5) gets index 3.
    /// </summary>
    public override int GetIndex(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        FastVector2Int fastVector2Int = baseBlock.Coord + (_isVer ? new FastVector2Int(_offset, 0) : new FastVector2Int(0, _offset));
        if (_isVer)
        {
            return Mathf.Abs(compareNode.Coord.y - fastVector2Int.y);
        }
        return Mathf.Abs(compareNode.Coord.x - fastVector2Int.x);
    }
}
public class PatternFuncColor : PatternFunc
{
    private NodeValue mValue;
    public PatternFuncColor(NodeValue value)
    {
        mValue = value;
    }
    public override bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        PuzzleNodeInstance stayingNode = compareNode.StayingNode;
        if (stayingNode == null)
        {
            return false;
        }
        // Only normal nodes with exactly this value pass, and NodeValue.None never matches. With
        // no GetIndex override, every match is filed at index 0.
        return stayingNode.IsNormalNode() && mValue == stayingNode.Value && mValue != NodeValue.None;
    }
}
public class PatternFuncAll : PatternFunc
{
    public override bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        return true;
    }
    public override int GetIndex(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        return Mathf.Max(Mathf.Abs(baseBlock.Coord.x - compareNode.Coord.x), Mathf.Abs(baseBlock.Coord.y - compareNode.Coord.y));
    }
}
public class PatternFuncSamePresetGroup : PatternFunc
{
    private int _groupID;
    public PatternFuncSamePresetGroup(int groupID)
    {
        _groupID = groupID;
    }
    /// <summary>
    /// Compares the block's PresetGroupID with the trigger's, captured at construction. A block
    /// with no staying node is never included.
    /// </summary>
    public override bool Compare(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        if (compareNode.StayingNode == null)
        {
            return false;
        }
        return _groupID == compareNode.PresetGroupID;
    }
    public override int GetIndex(PuzzleBlockInstance baseBlock, PuzzleBlockInstance compareNode)
    {
        return Mathf.Max(Mathf.Abs(baseBlock.Coord.x - compareNode.Coord.x), Mathf.Abs(baseBlock.Coord.y - compareNode.Coord.y));
    }
}
public class PuzzlePatternGroup
{
    /// <summary>
    /// None and Count are outside the usable kinds: SetupPatterns returns an empty test list for
    /// both, so only the trigger itself can be collected.
    /// </summary>
    public enum Pattern
    {
        None = -1,
        LineUp,
        LineDown,
        LineLeft,
        LineRight,
        Cross,
        Area,
        NodeColor,
        All,
        PresetGroupID,
        Count
    }
    /// <summary>
    /// new int[n] is zero-filled, so Offset1 is {0}, RangeUnimitedLine1 is {0} and
    /// RangeUnlimitedLine3 is {0, 0, 0}. These public arrays are shared by every group and are
    /// read, not written, here.
    /// </summary>
    public static int[] Offset1 = new int[1];
    public static int[] OffsetMinus1 = new int[1] { -1 };
    public static int[] OffsetAdd1 = new int[1] { 1 };
    public static int[] Offset3 = new int[3] { -1, 0, 1 };
    public static int[] Offset5 = new int[5] { -2, -1, 0, 1, 2 };
    public static int[] Offset7 = new int[7] { -3, -2, -1, 0, 1, 2, 3 };
    public static int[] RangeUnimitedLine1 = new int[1];
    public static int[] RangeLimitedLine1_3 = new int[1] { 3 };
    public static int[] RangeLimitedLine1_5 = new int[1] { 5 };
    public static int[] RangeUnlimitedLine3 = new int[3];
    public static int[] RangeCross1 = new int[1] { 1 };
    public static int[] RangeCross3 = new int[3] { 1, 3, 1 };
    /// <summary>
    /// Row widths per offset row: with Offset5, rows -2 to +2 are 3, 5, 5, 5 and 3 cells wide.
    /// </summary>
    public static int[] RangeCross5 = new int[5] { 3, 5, 5, 5, 3 };
    public static int[] RangeCross7 = new int[7] { 3, 5, 7, 7, 7, 5, 3 };
    public static int[] RangeArea1 = new int[1] { 1 };
    public static int[] RangeArea3 = new int[3] { 3, 3, 3 };
    public static int[] RangeArea5 = new int[5] { 5, 5, 5, 5, 5 };
    public static int[] RangeArea7 = new int[7] { 7, 7, 7, 7, 7, 7, 7 };
    public PopBlockListInfo BlockInfo = new PopBlockListInfo(0);
    public List<PuzzleBlockInstance> BlockList = new List<PuzzleBlockInstance>();
    /// <summary>
    /// The trigger is the shape's centre and, if includeSelf is set, is added at index 0. value
    /// matters only for NodeColor.
    /// </summary>
    public PuzzlePatternGroup(PuzzleBlockInstance trigger, Pattern pat, int[] offset, int[] range, PuzzlePopGroup g, NodeValue value = NodeValue.None, bool includeSelf = true)
    {
        List<PatternFunc> patterns = SetupPatterns(trigger, pat, offset, range, value);
        CollectBlockInfo(g, trigger, patterns, includeSelf);
    }
    /// <summary>
    /// offset and range must both be null, or both be non-null with equal lengths; otherwise an
    /// error is logged and null is returned. Line kinds create one PatternFunLineDir per offset and
    /// ignore range. Cross and Area build the same area test and differ only in the arrays passed.
    /// </summary>
    protected List<PatternFunc> SetupPatterns(PuzzleBlockInstance triggerBlock, Pattern pat, int[] offset, int[] range, NodeValue value)
    {
        List<PatternFunc> list = new List<PatternFunc>();
        if (((offset != null && range != null && offset.Length != range.Length) || (offset == null && range != null) || (offset != null && range == null)) ? true : false)
        {
            PelviRio.GameDebug.LogError("Offset not matching range when setting up Pattern");
            return null;
        }
        switch (pat)
        {
            case Pattern.LineUp:
                for (int j = 0; j < offset.Length; j++)
                {
                    list.Add(new PatternFunLineDir(true, PuzzleScene.PuzzleDir.Up, offset[j]));
                }
                break;
            case Pattern.LineDown:
                for (int k = 0; k < offset.Length; k++)
                {
                    list.Add(new PatternFunLineDir(true, PuzzleScene.PuzzleDir.Down, offset[k]));
                }
                break;
            case Pattern.LineRight:
                for (int l = 0; l < offset.Length; l++)
                {
                    list.Add(new PatternFunLineDir(false, PuzzleScene.PuzzleDir.Right, offset[l]));
                }
                break;
            case Pattern.LineLeft:
                for (int i = 0; i < offset.Length; i++)
                {
                    list.Add(new PatternFunLineDir(false, PuzzleScene.PuzzleDir.Left, offset[i]));
                }
                break;
            case Pattern.Cross:
            case Pattern.Area:
                list.Add(new PatternFunArea(triggerBlock, offset, range));
                break;
            case Pattern.NodeColor:
                list.Add(new PatternFuncColor(value));
                break;
            case Pattern.All:
                list.Add(new PatternFuncAll());
                break;
            case Pattern.PresetGroupID:
                list.Add(new PatternFuncSamePresetGroup(triggerBlock.PresetGroupID));
                break;
        }
        return list;
    }
    /// <summary>
    /// Each active block is added at most once, because the break stops at the first test that
    /// accepts it, so test order decides its index. The extra pop list is derived from the finished
    /// BlockList together with g.
    /// </summary>
    protected void CollectBlockInfo(PuzzlePopGroup g, PuzzleBlockInstance triggerBlock, List<PatternFunc> patterns, bool includeSelf)
    {
        PuzzleSceneInstance puzzleScene = PuzzleGameMain.PuzzleScene;
        PuzzleBoardActiveBlockEnumerator activeBlockEnumerator = puzzleScene.CurrentBoard.GetActiveBlockEnumerator();
        while (activeBlockEnumerator.MoveNext())
        {
            PuzzleBlockInstance current = activeBlockEnumerator.Current;
            if (triggerBlock == current)
            {
                if (includeSelf)
                {
                    AddBlock(current, 0);
                }
                continue;
            }
            for (int i = 0; i < patterns.Count; i++)
            {
                PatternFunc patternFunc = patterns[i];
                if (patternFunc.Compare(triggerBlock, current))
                {
                    AddBlock(current, patternFunc.GetIndex(triggerBlock, current));
                    break;
                }
            }
        }
        BlockInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList(BlockList, g);
    }
    /// <summary>
    /// Keeps BlockInfo's main pop list and BlockList in step; BlockList holds blocks in board
    /// enumeration order.
    /// </summary>
    private void AddBlock(PuzzleBlockInstance blockInstance, int index)
    {
        BlockInfo.AddMainPopListItem(index, blockInstance);
        BlockList.Add(blockInstance);
    }
}
