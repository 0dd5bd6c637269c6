/*
 * Tracks wallpaper per block index as Exist or Poping and decides whether a run can be popped in a
 * direction. Walks move from a block to its neighbours while they are Exist, and the locked set
 * marks indices claimed by a pop in progress. Pop with a direction locks a run. Pop without one
 * marks one block Poping, then removes its entry and lock after 0.2 seconds. GetPuzzleDir picks a
 * direction from the trigger's position.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class WallPaperManager
{
    private enum WallPaperStatu
    {
        None,
        Exist,
        Poping,
    }

    Dictionary<int, WallPaperStatu> _wallPaperDic = new Dictionary<int, WallPaperStatu>();

    HashSet<int> _wallPaperLockedSet = new HashSet<int>();

    public void AddWallPaper(PuzzleBlockInstance blockInstance, GameStateWallPaperSpine wallPaperSpine)
    {
        // Dictionary.Add throws if the same block index is registered twice.
        _wallPaperDic.Add(blockInstance.Index,  WallPaperStatu.Exist);
    }

    public void Pop(PuzzleBlockInstance blockInstance, PuzzleScene.PuzzleDir dir)
    {
        // Locks the start block and each following Exist neighbour; the block where the walk stops
        // is not locked.
        WallPaperStatu state = WallPaperStatu.Exist;
        do
        {
            int index = blockInstance.Index;
            _wallPaperLockedSet.Add(index);
            blockInstance = blockInstance.ParentBoard.GetCoordNeighbour(blockInstance, dir);
            _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        }
        while (state == WallPaperStatu.Exist);
        
    }

    public void Pop(PuzzleBlockInstance blockInstance)
    {
        int index = blockInstance.Index;
        _wallPaperDic[index] = WallPaperStatu.Poping;
        // The entry stays Poping for 0.2 seconds, so CanPop rejects runs that reach it meanwhile.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0.2f, () =>
         {
             _wallPaperDic.Remove(index);
             _wallPaperLockedSet.Remove(index);
         });
    }

    private bool HasOpposite(PuzzleBlockInstance blockInstance, PuzzleScene.PuzzleDir dir)
    {
        dir = PuzzleDirUtility.GetOppositeDir(dir);
        blockInstance = blockInstance.ParentBoard.GetCoordNeighbour(blockInstance, dir);
        WallPaperStatu state = WallPaperStatu.None;
        _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        return state != WallPaperStatu.None;
    }

    public bool CanPop(PuzzleBlockInstance blockInstance, PuzzleScene.PuzzleDir dir)
    {
        // A wallpaper behind the block, opposite to dir, refuses the pop.
        if(HasOpposite(blockInstance, dir))
        {
            return false;
        }
        WallPaperStatu state = WallPaperStatu.Exist;
        _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        // Walks forward to the end of the run or to the first locked block; the pop is refused if
        // that stop block is Poping or locked. Exist, Exist, then an empty block passes; Exist,
        // Exist, Poping fails.
        while (state == WallPaperStatu.Exist && !_wallPaperLockedSet.Contains(blockInstance.Index))
        {
            blockInstance = blockInstance.ParentBoard.GetCoordNeighbour(blockInstance, dir);
            _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        }

        return state != WallPaperStatu.Poping && !_wallPaperLockedSet.Contains(blockInstance.Index);
    }

    private int GetCount(PuzzleBlockInstance blockInstance, PuzzleScene.PuzzleDir dir)
    {
        int count = 0;
        WallPaperStatu state = WallPaperStatu.Exist;
        _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        while (state == WallPaperStatu.Exist)
        {
            // Counts the start block and each Exist neighbour after it, if the start block is
            // Exist.
            ++count;
            blockInstance = blockInstance.ParentBoard.GetCoordNeighbour(blockInstance, dir);
            _wallPaperDic.TryGetValue(blockInstance.Index, out state);
        }
        return count;
    }

    public PuzzleScene.PuzzleDir GetPuzzleDir(PuzzleBlockInstance trigger, PuzzleBlockInstance wallBlock, PuzzleScene.PuzzleDir dir)
    {
        // A known direction is returned as is; otherwise a shared row or column decides outright.
        if (dir != PuzzleScene.PuzzleDir.None)
        {
            return dir;
        }

        PuzzleScene.PuzzleDir vertical = wallBlock.Coord.y <= trigger.Coord.y ? PuzzleScene.PuzzleDir.Up : PuzzleScene.PuzzleDir.Down;
        PuzzleScene.PuzzleDir horzontal = wallBlock.Coord.x <= trigger.Coord.x ? PuzzleScene.PuzzleDir.Right: PuzzleScene.PuzzleDir.Left;

        if (trigger.Coord.x == wallBlock.Coord.x)
        {
            return vertical;
        }

        if (trigger.Coord.y == wallBlock.Coord.y)
        {
            return horzontal;
        }

        // When an axis is refused, the other is taken. Otherwise the axis with the larger offset
        // wins (dx 3, dy 1 gives horizontal). On equal offsets the longer run wins, and equal runs
        // go horizontal.
        if (!CanPop(wallBlock, vertical))
        {
            return horzontal;
        }

        if (!CanPop(wallBlock, horzontal))
        {
            return vertical;
        }

        if (Mathf.Abs(wallBlock.Coord.y - trigger.Coord.y) != Mathf.Abs(wallBlock.Coord.x - trigger.Coord.x))
        {
            return Mathf.Abs(wallBlock.Coord.y - trigger.Coord.y) <= Mathf.Abs(wallBlock.Coord.x - trigger.Coord.x) ? horzontal : vertical;
        }
        return GetCount(wallBlock, vertical) <= GetCount(wallBlock, horzontal) ? horzontal : vertical;
    }
}
