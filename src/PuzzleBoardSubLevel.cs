/*
 * One rectangular region of the board, with its own target handler and drop generator. After Init
 * stores the rectangle, InitBlocks collects the board's blocks inside it row by row. InitBlocks
 * must run before InitGenerator, which reads the parent's drop settings. OnEnable and OnDisable
 * mark or unmark this region's blocks as current.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class PuzzleBoardSubLevel : IPuzzleTargetHandlerOwner
{

    private SubLevelData _data;
    private PuzzleBoard _parent;
    private readonly List<PuzzleBlockInstance> _blocks = new List<PuzzleBlockInstance>();
    private readonly PuzzleTargetHandler _target = new PuzzleTargetHandler();
    public PuzzleBlockDropGenerator DropGenerator = new PuzzleBlockDropGenerator();

    public PuzzleTargetHandler TargetHandler
    {
        get { return _target; }
    }

    public FastRectInt Rect;

    public void Init(GameLevelData mainData, SubLevelData subData)
    {
        _data = subData;
        Rect = new FastRectInt(subData.Rect);
    }

    public void InitBlocks(PuzzleBoard parent)
    {
        _parent = parent;
        // xMax and yMax are exclusive bounds. A rectangle from (0, 0) to (3, 2) therefore collects
        // 6 blocks: (0, 0), (1, 0), (2, 0), (0, 1) and so on.
        for (int y = Rect.yMin; y < Rect.yMax; y++)
        {
            for (int x = Rect.xMin; x < Rect.xMax; x++)
            {
                _blocks.Add(parent.GetBlock(x, y));
            }
        }
    }


    public void InitGenerator()
    {
        DropGenerator.Init(_blocks, _target, _parent.DropProp.Drops);
    }

    public bool ContainsBlock(int x, int y)
    {
        return Rect.Contains(x, y);
    }

    public bool ContainsBlock(FastVector2Int coord)
    {
        return Rect.Contains(coord.x, coord.y);
    }

    public PuzzleBoardActiveBlockEnumerator GetBlockEnumrator()
    {
        // Each call builds a new enumerator, positioned before the first block, over this
        // sub-level's own list.
        return new PuzzleBoardActiveBlockEnumerator(_blocks);
    }

    public Vector2 GetCenterPosition()
    {
        return Rect.Center();
    }

    public void InitTarget()
    {
        _target.Init(_data.Targets, this);
    }

    public bool ResponseFor(PuzzleBlockInstance block)
    {
        // A sub-level is responsible only for blocks collected into its own list.
        return _blocks.Contains(block);
    }

    public void OnEnable()
    {
        _blocks.ForEach(var => { var.MarkAsCurrentBlock(true); });
    }

    public void OnDisable()
    {
        _blocks.ForEach(var => { var.MarkAsCurrentBlock(false); });
    }



}
