/*
 * A popsicle state that spans a group of hidden blocks. It never pops directly and exerts no
 * influence; instead it loses one Life each time one of its SubPopsicle pieces is destroyed. When
 * Life drops below 1, it moves from PopsicleGenerator's live list to its popping list and plays
 * its pop animation. When the animation ends, it leaves the popping list and reports one
 * FindHidden target to the scene.
 */
using System.Collections.Generic;
using PelviRio;

public class Popsicle : PuzzleState
{
    public Popsicle(NodeState s, int l, PuzzleBlockInstance block) : base(s, l, block)
    {
    }

    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.None;
        }
    }

    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
        SceneState = gamePuzzleState;
        gamePuzzleState.transform.SetParent(block.ParentBoard.BoardView.GetGridLayer("BlockStatusLayer"));
        gamePuzzleState.transform.localScale = UnityEngine.Vector3.one;
    }

    public void InitSubPopsicleOwner(List<PuzzleBlockInstance> bList)
    {
        for (int i = 0; i < bList.Count; i++)
        {
            // Each block in bList must hold a Hidden status; that status is cast to SubPopsicle
            // and pointed back at this popsicle.
            SubPopsicle subPopsicle =
                (SubPopsicle)bList[i].PuzzleStatuses.Find(var => var.PopableType == PopableElementType.Hidden);
            subPopsicle.Owner = this;
        }
    }

    public void AdjustTransform(List<PuzzleBlockInstance> bList)
    {
        (SceneState as GameStatePopsicle).AdjustTransform(bList);
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        return new PopedResult(PopResult.NotPop, false);
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        return new InfluenceParam();
    }

    public void OnSubPopsicleDestroy()
    {
        // Life starts as the group's block count, so a popsicle built from 4 blocks pops when its
        // fourth piece is destroyed.
        if (--Life < 1)
        {
            PopsicleGenerator.RemovePopsicle(this);
            PopsicleGenerator.AddPopingPopSicle(this);
            SceneState.Pop(Life, OnPopingAnimFinish);
        }
    }

    private void OnPopingAnimFinish()
    {
        PopsicleGenerator.RemovePopingPopSicle(this);
        PuzzleGameMain.PuzzleScene.NotifyTargetAdded(GameTargetType.FindHidden, -1);
    }
}
