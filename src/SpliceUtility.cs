/*
 * Keeps a named per-block state in the board's PanStateManager in step with a neighbour mask.
 * GetSpriteIndex builds the mask. Reset pushes the mask to the state and removes the state when
 * the mask is 0. Refresh applies Reset, and Delete applies removal, to the block found in each
 * _dirList direction. The static constructor fills both direction lists before any of these run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SpliceUtility
{
    private static List<PuzzleScene.PuzzleDir> _dirList;
    static SpliceUtility()
    {
        _dirList = new List<PuzzleScene.PuzzleDir>();
        _dirList.Add(PuzzleScene.PuzzleDir.None);
        // Up, Left and UpLeft are the reverses of the Right, Down and DownRight that
        // GetSpriteIndex reads.
        _dirList.Add(PuzzleScene.PuzzleDir.Up);
        _dirList.Add(PuzzleScene.PuzzleDir.Left);
        _dirList.Add(PuzzleScene.PuzzleDir.UpLeft);
        _combineDirList = new List<PuzzleScene.PuzzleDir>();
        _combineDirList.Add(PuzzleScene.PuzzleDir.None);
        _combineDirList.Add(PuzzleScene.PuzzleDir.Right);
        _combineDirList.Add(PuzzleScene.PuzzleDir.Down);
        _combineDirList.Add(PuzzleScene.PuzzleDir.DownRight);
    }

    public static void Refresh(PuzzleBlockInstance blockInstance, string name, Func<PuzzleBlockInstance, bool> check)
    {
        for (int i = 0; i < _dirList.Count; i++)
        {
            var spNeighbor = blockInstance.GetCoordNeighbour(_dirList[i]);
            if (spNeighbor != null)
            {
                Reset(spNeighbor, name, check);
            }
        }
    }

    public static void Clear(string name)
    {
        PuzzleGameMain.PuzzleScene.CurrentBoard.PanStateManager.ClearGameState(name);
    }

    public static void Reset(PuzzleBlockInstance blockInstance, string name, Func<PuzzleBlockInstance, bool> check)
    {
        IGamePan spLogic = blockInstance.ParentBoard.PanStateManager.GetGameState(blockInstance, name);
        int spriteIndex = GetSpriteIndex(blockInstance, check);
        spLogic.ReSet(spriteIndex);

        // A mask of 0 means no lookup passed check, so the state is removed after being reset to
        // 0.
        if (spriteIndex == 0)
        {
            Remove(blockInstance, name);
        }
    }

    public static void Remove(PuzzleBlockInstance bi, string name)
    {
        bi.ParentBoard.PanStateManager.RemoveGameState(bi, name);
    }

    public static void Delete(PuzzleBlockInstance bi, string name)
    {
        for (int i = 0; i < _dirList.Count; i++)
        {
            var spNeighbor = bi.GetCoordNeighbour(_dirList[i]);
            if (spNeighbor != null)
            {
                spNeighbor.ParentBoard.PanStateManager.RemoveGameState(spNeighbor, name);
            }
        }
    }

    private static List<PuzzleScene.PuzzleDir> _combineDirList;
    public static int GetSpriteIndex(PuzzleBlockInstance blockInstance, Func<PuzzleBlockInstance, bool> check)
    {
        int index = 0;

        for (int i = 0; i < _combineDirList.Count; ++i)
        {
            PuzzleScene.PuzzleDir dir = _combineDirList[i];
            var spNeighbor = blockInstance.GetCoordNeighbour(dir);
            if (spNeighbor != null && check(spNeighbor))
            {
                // Bit i follows _combineDirList[i]: 1 for None, 2 for Right, 4 for Down, 8 for
                // DownRight. Example: if only the None and Down lookups pass check, the mask is 1
                // | 4 = 5.
                index |= 1 << i;
            }
        }

        return index;
    }
}
