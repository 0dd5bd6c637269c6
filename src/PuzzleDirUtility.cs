/*
 * Lookup tables and conversions between the board's direction enum, vectors and grid offsets. The
 * eight compass directions sit in a clockwise ring that the rotation helpers step around, and a
 * direction outside the ring, such as None or the teleport pair, yields None. OppositeDir pairs
 * each compass direction with its reverse and TeleportFrom with TeleportTo. ToVector2 returns zero
 * for any direction without a vector entry.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PuzzleDirUtility
{
    /// <summary>
    /// Diagonal unit steps. UpRight uses Vector2.one, which is (1, 1).
    /// </summary>
    public static readonly Vector2 UpLeft = new Vector2(-1, 1);
    public static readonly Vector2 DownLeft = new Vector2(-1, -1);
    public static readonly Vector2 DownRight = new Vector2(1, -1);

    private static readonly PuzzleScene.PuzzleDir[] sDirectionCircleClockWise = new PuzzleScene.PuzzleDir[8]
        {PuzzleScene.PuzzleDir.Up,
            PuzzleScene.PuzzleDir.UpRight,
            PuzzleScene.PuzzleDir.Right,
            PuzzleScene.PuzzleDir.DownRight,
            PuzzleScene.PuzzleDir.Down,
            PuzzleScene.PuzzleDir.DownLeft,
            PuzzleScene.PuzzleDir.Left,
            PuzzleScene.PuzzleDir.UpLeft};

    public static readonly Dictionary<PuzzleScene.PuzzleDir, Vector2> sTransPuzzleDirToVector2 = new Dictionary<PuzzleScene.PuzzleDir, Vector2>()
    {
        {PuzzleScene.PuzzleDir.Up, Vector2.up },
        {PuzzleScene.PuzzleDir.Down, Vector2.down },
        {PuzzleScene.PuzzleDir.Left, Vector2.left },
        {PuzzleScene.PuzzleDir.Right, Vector2.right },
        {PuzzleScene.PuzzleDir.UpLeft, UpLeft },
        {PuzzleScene.PuzzleDir.UpRight, Vector2.one },
        {PuzzleScene.PuzzleDir.DownLeft, DownLeft },
        {PuzzleScene.PuzzleDir.DownRight, DownRight },
    };

    public static Dictionary<PuzzleScene.PuzzleDir, PuzzleScene.PuzzleDir> OppositeDir = new Dictionary<PuzzleScene.PuzzleDir, PuzzleScene.PuzzleDir>()
    {
        { PuzzleScene.PuzzleDir.Up, PuzzleScene.PuzzleDir.Down },
        { PuzzleScene.PuzzleDir.Down, PuzzleScene.PuzzleDir.Up },
        { PuzzleScene.PuzzleDir.Left, PuzzleScene.PuzzleDir.Right },
        { PuzzleScene.PuzzleDir.Right, PuzzleScene.PuzzleDir.Left },
        { PuzzleScene.PuzzleDir.UpLeft, PuzzleScene.PuzzleDir.DownRight },
        { PuzzleScene.PuzzleDir.DownRight, PuzzleScene.PuzzleDir.UpLeft },
        { PuzzleScene.PuzzleDir.UpRight, PuzzleScene.PuzzleDir.DownLeft },
        { PuzzleScene.PuzzleDir.DownLeft, PuzzleScene.PuzzleDir.UpRight },
        { PuzzleScene.PuzzleDir.TeleportFrom, PuzzleScene.PuzzleDir.TeleportTo },
        { PuzzleScene.PuzzleDir.TeleportTo, PuzzleScene.PuzzleDir.TeleportFrom },
    };

    private static readonly Dictionary<PuzzlePatternGroup.Pattern, PuzzleScene.PuzzleDir> sPatternToOriDic =
    new Dictionary<PuzzlePatternGroup.Pattern, PuzzleScene.PuzzleDir>()
    {
        { PuzzlePatternGroup.Pattern.LineUp, PuzzleScene.PuzzleDir.Up },
        { PuzzlePatternGroup.Pattern.LineDown, PuzzleScene.PuzzleDir.Down },
        { PuzzlePatternGroup.Pattern.LineLeft, PuzzleScene.PuzzleDir.Left },
        { PuzzlePatternGroup.Pattern.LineRight, PuzzleScene.PuzzleDir.Right },
    };

    public static PuzzleScene.PuzzleDir PatternToOrientation(PuzzlePatternGroup.Pattern pattern)
    {
        // Only the four straight line patterns have an orientation, and any other pattern gives
        // None.
        if (sPatternToOriDic.ContainsKey(pattern))
        {
            return sPatternToOriDic[pattern];
        }

        return PuzzleScene.PuzzleDir.None;
    }

    /// <summary>
    /// 取得方向
    /// </summary>
    public static PuzzleScene.PuzzleDir GetDir(Vector3 from, Vector3 to)
    {
        PuzzleScene.PuzzleDir dir;

        // A tie between |dx| and |dy| goes to the vertical axis, and equal y gives Down. Example:
        // (0,0) to (1,1) gives Up, and identical points give Down.
        if (Mathf.Abs(to.x - from.x) > Mathf.Abs(to.y - from.y))
        {
            if (to.x > from.x)
            {
                dir = PuzzleScene.PuzzleDir.Right;
            }
            else
            {
                dir = PuzzleScene.PuzzleDir.Left;
            }
        }
        else
        {
            if (to.y > from.y)
            {
                dir = PuzzleScene.PuzzleDir.Up;
            }
            else
            {
                dir = PuzzleScene.PuzzleDir.Down;
            }
        }

        return dir;
    }

    public static PuzzleScene.PuzzleDir GetDir(PuzzleBlockInstance src, PuzzleBlockInstance dst)
    {
        return GetDir(src.Coord, dst.Coord);
    }

    public static PuzzleScene.PuzzleDir GetDir(FastVector2Int src, FastVector2Int dst)
    {
        int offsetX = dst.x - src.x;
        int offsetY = dst.y - src.y;

        if (offsetX == 0 && offsetY == 0) { return PuzzleScene.PuzzleDir.None; }

        PuzzleScene.PuzzleDir dir = PuzzleScene.PuzzleDir.None;

        // Unlike the Vector3 overload, ties go to the horizontal axis, and identical coordinates
        // return None above. Example: (0,0) to (2,2) gives Right, and (0,0) to (-1,3) gives Up.
        dir = Mathf.Abs(offsetX) >= Mathf.Abs(offsetY) ? (offsetX <= 0 ? PuzzleScene.PuzzleDir.Left : PuzzleScene.PuzzleDir.Right) :
            (offsetY <= 0 ? PuzzleScene.PuzzleDir.Down : PuzzleScene.PuzzleDir.Up);

        return dir;
    }

    public static PuzzleScene.PuzzleDir GetNextDirClockWise(this PuzzleScene.PuzzleDir dir)
    {
        int curIndex = System.Array.FindIndex(sDirectionCircleClockWise, v => v == dir);
        if (curIndex == -1) { return PuzzleScene.PuzzleDir.None; }
        // Wraps with modulo 8, so UpLeft (index 7) steps to Up (index 0).
        return sDirectionCircleClockWise[(curIndex + 1) % sDirectionCircleClockWise.Length];
    }

    public static PuzzleScene.PuzzleDir GetNextDirCounterClockWise(this PuzzleScene.PuzzleDir dir)
    {
        int curIndex = System.Array.FindIndex(sDirectionCircleClockWise, v => v == dir);
        if (curIndex == -1) { return PuzzleScene.PuzzleDir.None; }
        // Adding the length before the modulo keeps the index non-negative. Example: Up (0) gives
        // (0 - 1 + 8) % 8 = 7, which is UpLeft.
        return sDirectionCircleClockWise[(curIndex - 1 + sDirectionCircleClockWise.Length) % sDirectionCircleClockWise.Length];
    }

    public static PuzzleScene.PuzzleDir GetOppositeDir(PuzzleScene.PuzzleDir dir)
    {

        PuzzleScene.PuzzleDir oppositeDir = PuzzleScene.PuzzleDir.None;
        // On a miss, TryGetValue sets oppositeDir to default(PuzzleScene.PuzzleDir). On a hit it
        // holds the mapped reverse, so UpLeft gives DownRight.
        OppositeDir.TryGetValue(dir, out oppositeDir);

        return oppositeDir;
    }

    public static UnityEngine.Vector2 ToVector2(this PuzzleScene.PuzzleDir dir)
    {
        // Directions without an entry, such as None or the teleport pair, give Vector2.zero.
        if (!sTransPuzzleDirToVector2.ContainsKey(dir)) { return Vector2.zero; }

        return sTransPuzzleDirToVector2[dir];
    }
}
