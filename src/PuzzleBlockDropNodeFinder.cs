/*
 * Per-block drop search: each frame, a block with no node (or whose node already has a drop
 * target) walks its ordered drop-in directions. It claims a node from the first neighbour that can
 * supply one by writing itself into that node's DropTarget. Init fills the drop-in list from level
 * data, and InitDropOutPriority then mirrors every entry into the matching neighbour's drop-out
 * list with the direction reversed. A short delay from DroppingConfiguration separates one node
 * settling from the next claim. Neighbouring finders read _noNodeCanDropIn in CanDropFrom.
 */
using System;
using System.Collections.Generic;

public class PuzzleBlockDropNodeFinder
{
    private PuzzleBlockInstance _ownerBlock = null;
    private List<DroppingPriority> _dropInPriorityList = new List<DroppingPriority>();
    private List<DroppingPriority> _dropOutPriorityList = new List<DroppingPriority>();
    /// <summary>
    /// Set true at the start of each search and false only when a source was found; neighbours
    /// treat an empty block with this flag set as unable to supply.
    /// </summary>
    private bool _noNodeCanDropIn = false;
    /// <summary>
    /// Countdown in seconds before the next search; it is refilled on every update while the
    /// staying node is idle.
    /// </summary>
    private float _delayCount = 0;


    public List<DroppingPriority> DropOutPriority => _dropOutPriorityList;
    public List<DroppingPriority> DropInPriority => _dropInPriorityList;

    public void Init(PuzzleBlockInstance block, LevelData.BlockData blockData)
    {
        _ownerBlock = block;
        _dropInPriorityList = new List<DroppingPriority>();
        for (int i = 0; i < blockData.dropPrioritys.Length; i++)
        {
            if (blockData.dropPrioritys[i].Dir != PuzzleScene.PuzzleDir.None)
            {
                _dropInPriorityList.Add(blockData.dropPrioritys[i]);
            }
        }
        // Teleport-exit blocks also pull from their linked entrance, added at Highest priority
        // after all level-data entries.
        if (blockData.TeleType == LevelData.TeleportType.TeleportOut || blockData.TeleportOutGroup != -1)
        {
            _dropInPriorityList.Add(new DroppingPriority(PuzzleScene.PuzzleDir.TeleportFrom, DropPriorityType.Highest));
        }
    }

    public void InitDropOutPriority()
    {
        for (int i = 0; i < _dropInPriorityList.Count; i++)
        {
            if (_dropInPriorityList[i].Dir != PuzzleScene.PuzzleDir.None)
            {
                PuzzleBlockInstance neighbour = _ownerBlock.GetDropLogicNeighbour(_dropInPriorityList[i].Dir);
                if (neighbour != null)
                {
                    // Writes into the neighbour's list directly, so each drop-in edge here becomes
                    // a drop-out edge on the other block.
                    neighbour.DropNodeFinder._dropOutPriorityList.Add(new DroppingPriority(PuzzleDirUtility.GetOppositeDir(_dropInPriorityList[i].Dir), _dropInPriorityList[i].Priority));
                }
            }
        }
    }

    public bool UpdateDropLogic(float deltaTime)
    {
        bool dragging = _ownerBlock.IsLocked();
        PuzzleNodeInstance stayingNode = _ownerBlock.StayingNode;
        // An idle node keeps refilling the delay, so the countdown only runs once the block is
        // empty or its node has a target. Example: delay 0.5 and deltaTime 0.25 give two counting
        // frames, and the search runs on the third.
        if (stayingNode != null && stayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
        {
            _delayCount = RuntimeSingleton<DroppingConfiguration>.Instance.DroppingInDelay;
        }
        if (_ownerBlock.IsSceneBlock() && !_ownerBlock.IsLocked())
        {
            if (stayingNode == null || stayingNode.DropTarget.targetBlock != null)
            {
                if (_delayCount <= 0)
                {
                    dragging = SearchingDroppingNode();
                }
                else
                {
                    _delayCount -= deltaTime;
                    dragging = true;
                }
            }
            else
            {
                dragging = stayingNode.DropTarget.targetBlock != null;
            }
        }
        return dragging;
    }

    public void SortPriority()
    {
        _dropInPriorityList.Sort();
        _dropOutPriorityList.Sort();
    }

    public void DownPriority(int from, List<DroppingPriority> priorityList)
    {
        DroppingPriority priority = priorityList[from];
        // Moves the entry at from behind the last entry of the same priority, so equal-priority
        // sources take turns. Example: [A High, B High, C Low] with from 0 finds last 1, removes A
        // and reinserts it at 1, giving [B, A, C].
        int last = priorityList.FindLastIndex(var => var.Priority == priority.Priority);
        if (last <= from)
            return;
        priorityList.RemoveAt(from);
        priorityList.Insert(last, priority);
    }

    public bool CanDropFrom(PuzzleBlockInstance block, DropPriorityType priority)
    {
        bool ret = false;
        if (block == null || !block.CanAllStatuesDrop()) return ret;

        // A generator always qualifies; an empty valid block qualifies while its own last search
        // found a source, which keeps the caller waiting on that chain instead of trying a lower
        // entry.
        if (block.Generating)
        {
            ret = true;
            return ret;
        }
        else if (block.StayingNode == null && !block.InvalidBlock && !block.DropNodeFinder._noNodeCanDropIn)
        {
            ret = true;
            return ret;
        }
        if (block.StayingNode != null)
        {
            // An occupied source qualifies when its node can move or is already out of Idle, and
            // only if its current DropTarget priority is at least the requested one.
            if (block.StayingNode.CanDrop() || !block.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
            {
                if (block.StayingNode.DropTarget.droppingPriority >= priority)
                {
                    ret = true;
                    return ret;
                }
            }
        }
        return ret;
    }

    private void AddDroppingTarget(PuzzleNodeInstance node, bool isTelePot, DroppingPriority droppingPriority)
    {
        node.DropTarget = new PuzzleNodeInstance.DropingTarget(_ownerBlock, droppingPriority.Priority, isTelePot);
    }

    public bool SearchingDroppingNode()
    {
        _noNodeCanDropIn = true;
        PuzzleBlockInstance.DropNeighbourBlock neigbourBlock = null;
        for (int i = 0; i < _dropInPriorityList.Count; i++)
        {
            DroppingPriority priority = _dropInPriorityList[i];
            neigbourBlock = _ownerBlock.GetDropNeighbourBlock(priority.Dir);


            // Entries are tried in list order and the first supplier wins; a null neighbour fails
            // inside CanDropFrom.
            if (CanDropFrom(neigbourBlock.Block, priority.Priority))
            {
                PuzzleNodeInstance node = neigbourBlock.Block.GetNodeInOrGenerate();
                // The node's DropTarget is replaced, so the block that searched last holds the
                // claim; a node already in this block keeps an existing target.
                if (node != null && (node.StayingBlock != _ownerBlock || node.DropTarget.targetBlock == null))
                {
                    AddDroppingTarget(node, neigbourBlock.IsTelePot, priority);
                }
                // Rotation and success still happen when no node came back, as with an empty
                // non-generating source.
                DownPriority(i, _dropInPriorityList);
                _noNodeCanDropIn = false;
                break;
            }
        }
        return !_noNodeCanDropIn;
    }

    public virtual bool CanBeDroppedInto(PuzzleNodeInstance node, PuzzleScene.PuzzleDir from = PuzzleScene.PuzzleDir.None)
    {
        var ret = _ownerBlock.IsSceneBlock() && !_ownerBlock.IsLocked() && _ownerBlock.StayingNode == null;
        return ret;
    }

    /// <summary>
    /// Passing through also allows the block's own staying node, whereas CanBeDroppedInto needs the
    /// block empty.
    /// </summary>
    public virtual bool CanPassBlock(PuzzleNodeInstance node, PuzzleScene.PuzzleDir from = PuzzleScene.PuzzleDir.None)
    {
        return !_ownerBlock.IsLocked() && (_ownerBlock.StayingNode == null || _ownerBlock.StayingNode == node) &&
               !_ownerBlock.InvalidBlock && node.CanDrop();
    }
}
