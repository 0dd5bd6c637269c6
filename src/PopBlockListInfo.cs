/*
 * Holds the blocks a pop will clear, split into ordered steps that are each a PopBlockList, plus
 * extra neighbour blocks and node-change keys. CanPop on the info checks every step with empty
 * blocks refused, then every change key. Extension methods lock either the blocks or their staying
 * nodes across a list. The step order here is the order in which PuzzlePopGroup.StartPopProcess
 * runs the steps.
 */
using System;
using System.Collections.Generic;

public class PopBlockList
{
    public List<PuzzleBlockInstance> DirectPopList = new List<PuzzleBlockInstance>();

    public bool CanPop(PuzzlePoppingMethod popMethod, bool acceptEmptyBlock)
    {
        // An empty block counts as poppable only when acceptEmptyBlock is set. The first node that
        // refuses popMethod ends the check with false, and an empty list returns true.
        for (int i = 0; i < DirectPopList.Count; i++)
        {
            if (DirectPopList[i].StayingNode == null)
            {
                if (acceptEmptyBlock)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            else if (!DirectPopList[i].StayingNode.CanPop(popMethod))
            {
                return false;
            }
        }
        return true;
    }

    public int Count()
    {
        return DirectPopList.Count;
    }

    public void SetLock(bool isLock)
    {
        DirectPopList.SetLock(isLock);
    }
}

public static class PopBlockListHelper
{
    public static void SetLock(this List<PuzzleBlockInstance> list, bool isLock)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Lock(isLock);
        }
    }

    public static void SetLock(this List<NodeKey> list, bool isLock)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ExecuteBlock.Lock(isLock);
        }
    }


    /// <summary>
    /// Blocks without a staying node are skipped. A node is locked when it allows locking during a
    /// pop or when force is set.
    /// </summary>
    public static void LockNode(this List<PuzzleBlockInstance> list, bool force)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PuzzleNodeInstance node = list[i].StayingNode;
            if (node != null)
            {
                if(node.CanLockInPop() || force)
                {
                    node.Lock();
                }
            }

        }
    }

    /// <summary>
    /// Same rule as the block version, reaching each node through the key's ExecuteBlock.
    /// </summary>
    public static void LockNode(this List<NodeKey> list, bool force)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PuzzleNodeInstance node = list[i].ExecuteBlock.StayingNode;
            if (node != null)
            {
                if (node.CanLockInPop() || force)
                {
                    node.Lock();
                }
            }

        }
    }
}

public class PopBlockListInfo
{
    /// <summary>
    /// Neighbour blocks that PuzzlePopGroup.PopExtraNode may pop. Only neighbours that appear in
    /// this list are popped.
    /// </summary>
    public List<PuzzleBlockInstance> ExtraBlockList = new List<PuzzleBlockInstance>();


    public List<NodeKey> NodeChangeList = new List<NodeKey>();

    List<PopBlockList> _blockList = new List<PopBlockList>();
    /// <summary>
    /// Creates popStep empty steps. Zero or a negative count creates none, so HasElement returns
    /// false until AddMainPopListItem adds a step.
    /// </summary>
    public PopBlockListInfo(int popStep)
    {
        while (popStep-- > 0)
        {
            _blockList.Add(new PopBlockList());
        }
    }

    public List<PopBlockList>.Enumerator GetPopBlockListItor()
    {
        return _blockList.GetEnumerator();
    }

    public bool HasElement()
    {
        // Only the first step is inspected. A later non-empty step does not count if step 0 is
        // empty.
        return _blockList.Count > 0 && _blockList[0].Count() > 0;
    }

    public bool CanPop(PuzzlePoppingMethod popMethod)
    {
        if (!HasElement())
        {
            return false;
        }
        for (int i = 0; i < _blockList.Count; ++i)
        {
            // Steps are checked with acceptEmptyBlock false, so a block with no staying node
            // blocks the whole pop.
            if (!_blockList[i].CanPop(popMethod, false))
            {
                return false;
            }
        }
        for (int i = 0; i < NodeChangeList.Count; ++i)
        {
            // Change keys whose block has no staying node are skipped rather than refused.
            if ((NodeChangeList[i].ExecuteBlock.StayingNode != null) 
                && !NodeChangeList[i].ExecuteBlock.StayingNode.CanPop(popMethod))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Does not grow the steps, so i must be below the current step count.
    /// </summary>
    public List<PuzzleBlockInstance> GetMainPopList(int i)
    {
        return _blockList[i].DirectPopList;
    }
    public void AssignMainPopList(int i, List<PuzzleBlockInstance> blocks)
    {
        // Stores the caller's list itself, so later changes the caller makes to it show up in this
        // step.
        _blockList[i].DirectPopList = blocks;
    }

    public void AddMainPopListItem(int i, PuzzleBlockInstance block)
    {

        // Grows the steps as needed. With one step and i = 2, two empty steps are added and the
        // block goes into step 2.
        while (_blockList.Count <= i)
        {
            _blockList.Add(new PopBlockList());
        }
        _blockList[i].DirectPopList.Add(block);
    }

    public void SetMainPopListLock(bool isLock)
    {
        List<PopBlockList>.Enumerator iter = GetPopBlockListItor();
        while (iter.MoveNext())
        {
            iter.Current.SetLock(isLock);
        }
    }

    public void LockNodeInPopList(bool force)
    {
        List<PopBlockList>.Enumerator iter = GetPopBlockListItor();
        while (iter.MoveNext())
        {
            iter.Current.DirectPopList.LockNode(force);
        }
    }
}
