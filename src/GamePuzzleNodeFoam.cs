/*
 * Runs a foam node that covers the block it was placed on. It remembers that block and asks
 * SpliceUtility to redraw the joined foam pan around it when the foam appears, pops or is killed.
 * The stored block lets the redraw keep working after the node has left. Dropping out skips any
 * animation and reports done at once.
 */
using PelviRio;
using UnityEngine;

public class GamePuzzleNodeFoam : GamePuzzleNode
{
    float _effectDuration = 0.27f;
    float _showFoamTime = 0.22f;

    PuzzleBlockInstance _ownerBlock;

    public void PlayInitAnim(PuzzleScene.PuzzleDir dir)
    {
        GamePuzzleNodeFoamFX foamFX = GamePuzzleEffect.PlayEffect("FoamFX", StayingBlock.transform.position, _effectDuration).GetComponent<GamePuzzleNodeFoamFX>();
        foamFX.PlayEffect(dir);
        // Stored so that later refreshes still target this block after the node has popped or been
        // killed.
        _ownerBlock = StayingBlock.BlockInstance;
        // The pan is redrawn only after _showFoamTime, partway through the spread effect.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_showFoamTime, () =>
        {
            RefreshFoamPan();
        });
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.SpreadHoney);
    }

    /// <summary>
    /// 不播放初始化动画
    /// </summary>
    public void InitWithoutAnim()
    {
        _ownerBlock = StayingBlock.BlockInstance;
        RefreshFoamPan();
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        // Both delays are set before base.DoPop so the base pop uses the foam's configured leave
        // delay.
        _startDropOutDelay = RuntimeSingleton<EliminateConfiguration>.Instance.FoamLeaveBlockDelay;
        _dieDelay = _startDropOutDelay;
        base.DoPop(method, finishCallBack);
        GamePuzzleEffect.PlayEffect("FX_Foam_Animation", _ownerBlock.SceneBlock.transform.position, 5f);
        // This runs after base.DoPop, so the predicate sees whatever state the pop has left this
        // node in.
        RefreshFoamPan();

        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.PopHoney);
    }

    protected override WwiseAudioManager.EventType GetClickEvent()
    {
        return WwiseAudioManager.EventType.ClickHoney;
    }

    public override void Kill()
    {
        base.Kill();
        RefreshFoamPan();
    }

    private void RefreshFoamPan()
    {
        SpliceUtility.Refresh(_ownerBlock, "Foam", (blockInstance) =>
        {
            // A neighbour counts as foam only if its node is Foam and still in the Idle state.
            return blockInstance.StayingNode != null && blockInstance.StayingNode.Type == NodeType.Foam &&
            blockInstance.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle);
        });
    }

    public override void PlayNodeDropOutAnimation(Vector3 target)
    {
        // No movement is played; the instance is told at once that the drop-out is done.
        NodeInstance.DoDropOutDone(true);
    }
}
