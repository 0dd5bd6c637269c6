/*
 * Implements a normal coloured node that checks for an automatic match after a deferred timer
 * tick. The check runs only while the node is Idle, not in PreSetInScene, and on an active scene
 * block. It then builds a PuzzlePopGroupAutoCheck and either pops it or, if the group can pop
 * later, schedules itself again.
 */
using PelviRio;
using UnityEngine;

public class PuzzleNodeNormal : PuzzleNodeInstance
{
    public PuzzleNodeNormal(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
    }

    public override bool IsNormalNode()
    {
        return true;
    }

    public override void CheckPop()
    {
        base.CheckPop();
        // The zero-delay timer defers the check until after the current call returns instead of
        // running it here.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0f, this.CheckPopInternal);
    }

    private void CheckPopInternal()
    {
        if (!this.IsInState(PuzzleNodeFSM.StateUniqueId.Idle)
            || this.IsInState(PuzzleNodeFSM.StateUniqueId.PreSetInScene))
        {
            return;
        }

        // Guards subclasses that override IsNormalNode to false.
        if (!IsNormalNode())
            return;

        if (this.StayingBlock.IsActiveSceneBlock())
        {
            PuzzlePopGroupAutoCheck automatingPopGroup = new PuzzlePopGroupAutoCheck(this);
            if (automatingPopGroup.CanPop())
            {
                automatingPopGroup.Pop();
                // A real player click is kept; only a None click is marked as AutoFall.
                if (PuzzleGameMain.PuzzleScene.PlayerClicked == PuzzleSceneInstance.PlayerClickType.None)
                {
                    PuzzleGameMain.PuzzleScene.PlayerClicked = PuzzleSceneInstance.PlayerClickType.AutoFall;
                }
            }
            else if (automatingPopGroup.CanPopLater())
            {
                // Retries on every timer tick until the group either pops or stops reporting
                // CanPopLater.
                SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0.0f, this.CheckPopInternal);
            }
        }
    }
}
