/*
 * Decides whether a drop-collect piece with a given id may spawn at a given step. Init works out
 * how many such pieces the level target still needs beyond those already on drop-collect nodes,
 * and how many distinct drop-collect ids the drop configs offer. While pre-placed pieces remain,
 * nothing spawns; afterwards spawns need a step gap from the last one. A queue of used ids, capped
 * at the distinct count, rotates which id is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PuzzleBlockDropGenerator
{
    /// <summary>
    /// Step of the last spawn, or of the moment the last pre-placed piece left. Its start value of
    /// int.MaxValue lets the first check pass the gap test.
    /// </summary>
    public int _lastGeneratorDropStep = int.MaxValue;
    private const int DropCollectGap = 1;
    private int _needDropCollectCount = -1;
    private Queue<int> _dropCollectQueue = new Queue<int>();
    private int _canDropCollectSetCount = -1;
    private List<PuzzleBlockInstance> _blocks;
    private int _preDropCollect;

    public void Init(List<PuzzleBlockInstance> blockList, PuzzleTargetHandler _target, List<LevelData.DropSetConfig> Drops)
    {
        _blocks = blockList;
        CalDropCollect(_target);
        CalDropCollectCount(Drops);
    }

    public bool CanDropCollect(int id, int step)
    {
        // Example: with a last step of 10 and a gap of 1, steps 8 and below qualify. All
        // pre-placed pieces must be gone, and more pieces must still be needed.
        if (_preDropCollect == 0 && _needDropCollectCount > 0 && step < _lastGeneratorDropStep - DropCollectGap)
        {
            // Until every distinct id has been used, any unused id qualifies; after that only the
            // oldest id in the queue does. With ids 1, 2 and 3 used in that order, only 1 may come
            // next, then 2.
            if (_dropCollectQueue.Count < _canDropCollectSetCount)
            {
                return !_dropCollectQueue.Contains(id);
            }
            return id == _dropCollectQueue.Peek();
        }
        return false;
    }

    public void UseDrop(int id, int step)
    {
        // A full queue drops its oldest id, so the new one goes to the back.
        if (_dropCollectQueue.Count == _canDropCollectSetCount)
        {
            _dropCollectQueue.Dequeue();
        }
        _dropCollectQueue.Enqueue(id);
        _needDropCollectCount--;
        _lastGeneratorDropStep = step;
    }

    public void DropCollectDropOut(int step)
    {
        if (_preDropCollect > 0)
        {
            _preDropCollect--;
            if (_preDropCollect == 0)
            {
                _lastGeneratorDropStep = step;
            }
        }
    }

    public void CalDropCollect(PuzzleTargetHandler _target)
    {
        var targets = _target.GetTargets();
        var dropCollect = targets.Find(s => s.Type == GameTargetType.DropCollect);
        _needDropCollectCount = dropCollect != null ? dropCollect.Count : 0;
        // Pieces already standing on drop-collect nodes count toward the target and are subtracted
        // from what remains to spawn.
        _preDropCollect = ListUtility.CountElements(_blocks, block => block.StayingNode != null && block.StayingNode.Type == NodeType.DropCollect);
        _needDropCollectCount -= _preDropCollect;
    }

    private void CalDropCollectCount(List<LevelData.DropSetConfig> Drops)
    {
        var count = new HashSet<int>();
        ListUtility.ForEach(Drops, config =>
        {
            Cal(config, count);
        });
        // An id that appears in several configs counts once.
        _canDropCollectSetCount = count.Count;
    }

    private void Cal(LevelData.DropSetConfig Drops, HashSet<int> set)
    {
        ListUtility.ForEach<LevelData.DropSetTypeData>(Drops.DropList, dropData =>
        {
            if (dropData.Type == LevelData.DropSetSubType.DropCollect)
            {
                set.Add(dropData.DropCollectConfig.ID);
            }
        });
    }

}
