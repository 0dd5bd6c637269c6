/*
 * Implements a cracker node with no colour whose lethal hits are turned into a delayed self-pop.
 * PopSelf either refuses the pop, or turns a hit that would bring it below one hit point (when it
 * is not a self-pop) into a self-pop group on this node with the scene node's delay. On a self-pop
 * it chains to every active neighbour that passes the shared filter before running the base pop.
 * Each chained neighbour takes MAX_DAMAGE and gets its own self-pop group, delayed by this node's
 * step delay.
 */
using PelviRio;
using LevelData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleNodeCracker : PuzzleNodeInstance
{
    /// <summary>
    /// A single static filter serves all crackers, so its TriggerBlock and PopMethod are
    /// overwritten just before each use.
    /// </summary>
    private static NeighbourCanPopSameGroupCrackerBlockFilter _crackerFilter =
        new NeighbourCanPopSameGroupCrackerBlockFilter();

    /// <summary>
    /// Damage dealt to each chained neighbour before its self-pop group is created.
    /// </summary>
    private const int MAX_DAMAGE = 99;

    public PuzzleNodeCracker(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
        // With Value None, PoppableByNeighbour accepts a pop of any colour.
        Value = NodeValue.None;
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if (!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop);
        }
        // Example: HitPoint 1 and Damage 1 give 0, which is below 1, so a lethal hit that is not a
        // self-pop lands here.
        if (HitPoint - popMethod.Damage < 1 && popMethod.PoppingType != EliminateType.SelfPop)
        {
            DoDamage(popMethod.Damage);
            // Returning NotDestroy leaves the node on the board; the scheduled self-pop group
            // finishes it later.
            PuzzlePopGroupSelf.CreateAndPop(this, true, null, (this.SceneNode as GamePuzzleNodeCracker).DelayBeforePopC);
            return new PopedResult(PopResult.NotDestroy);
        }

        if (popMethod.PoppingType == EliminateType.SelfPop)
        {
            List<PuzzleBlockInstance> neighbourBlocks = StayingBlock.GetActiveNeighbours();
            _crackerFilter.TriggerBlock = StayingBlock;
            _crackerFilter.PopMethod = popMethod;
            neighbourBlocks = BlockListHelper.GetBlocks(neighbourBlocks, _crackerFilter);
            for (int i = 0; i < neighbourBlocks.Count; i++)
            {
                neighbourBlocks[i].StayingNode.DoDamage(MAX_DAMAGE);
                PuzzlePopGroupSelf.CreateAndPop(neighbourBlocks[i].StayingNode, false, popMethod.PoppingGroup,
                    (this.SceneNode as GamePuzzleNodeCracker).StepDelayC);
            }
            // forcePop is dropped here, so the base pop still runs all CanPop checks.
            return base.PopSelf(popMethod, source, false);
        }

        return base.PopSelf(popMethod, source, forcePop);
    }

    private class NeighbourCanPopSameGroupCrackerBlockFilter : BlockListHelper.BlockFilter
    {
        public PuzzleBlockInstance TriggerBlock;

        public PuzzlePoppingMethod PopMethod;

        public override bool Accept(PuzzleBlockInstance block)
        {
            // Accepts only crackers that can self-pop and share the trigger block's PresetGroupID.
            // It skips the popping group's SourceCoord unless that coordinate is Invalid.
            return block.StayingNode != null
                && block.StayingNode.Type == NodeType.Cracker
                && block.StayingNode.CanPop(EliminateType.SelfPop)
                && block.PresetGroupID == TriggerBlock.PresetGroupID
                && ((PopMethod.PoppingGroup as PuzzlePopGroupSelf).SourceCoord == FastVector2Int.Invalid
                || (PopMethod.PoppingGroup as PuzzlePopGroupSelf).SourceCoord != block.StayingNode.Coord);
        }
    }
}
