/*
 * A wallpaper status that never matches or switches and exerts no influence; WallPaperManager
 * decides when it pops. A neighbour pop that is not an Item or Power elimination picks a direction
 * with GetPuzzleDir. If the manager allows it, that pop starts a PuzzlePopGroupWallPaper and
 * returns NotPop. A pop that arrives from such a group destroys the wallpaper.
 */
using PelviRio;
using UnityEngine;

public class PuzzleStateWallPaper : PuzzleState
{
    public PuzzleStateWallPaper(NodeState s, int l, PuzzleBlockInstance blockInstance)
        : base(s, l, blockInstance)
    { }	
	
    public override PopableElementType PopableType
    {
        get
        {
            return PopableElementType.WallPaper;
        }
    }

    /// <summary>
    /// Shared instance with no owner block and Life 0.
    /// </summary>
    public static PuzzleStateWallPaper WallPaperInstance = new PuzzleStateWallPaper(NodeState.None, 0, null);

    public override bool CanMatch()
    {
        return false;
    }

    public override bool CanSwitch()
    {
        return false;
    }

    public override InfluenceParam Influence(InfluenceParam influPara)
    {
        return new InfluenceParam();
    }

    public override void InitGameState(GamePuzzleState gamePuzzleState, PuzzleBlockInstance block)
    {
        base.InitGameState(gamePuzzleState, block);
        // The view is reset to 0 before the block registers with the board's WallManager as Exist.
        SceneState.Reset(0);
        block.ParentBoard.WallManager.AddWallPaper(block, gamePuzzleState as GameStateWallPaperSpine);
    }

    private void Refresh(PuzzleScene.PuzzleDir dir)
    {
    }

    public override bool CanPopByNeighbour(PuzzlePoppingMethod popMethod)
    {
        // Item and Power eliminations do not reach wallpaper through a neighbour.
        return popMethod.PoppingType != EliminateType.Item && !(popMethod.PoppingType == EliminateType.Power);
    }

    public override PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        if(!CanPop(popMethod) && !forcePop)
        {
            return new PopedResult(PopResult.NotPop, false);
        }

        PuzzleBlockInstance trigger = popMethod.TriggerBlock;

        if (popMethod.PoppingGroup is PuzzlePopGroupWallPaper)
        {
            PuzzlePopGroupWallPaper popGroup = popMethod.PoppingGroup as PuzzlePopGroupWallPaper;

            // Only the group's first block passes the direction to its animation; every other
            // block passes -1.
            if (_Owner == popGroup.GetFirstBlock())
            {
                SceneState.Pop((int)popGroup.GetPuzzleDir(), null);
            }
            else
            {
                SceneState.Pop(-1, null);
            }
            // Marks the block Poping; the manager drops it after a short timer.
            _Owner.ParentBoard.WallManager.Pop(_Owner);
            _lastPopGroupID = popMethod.PoppingGroup.ID;
            return new PopedResult(PopResult.Destroy, false);
        }

        PuzzleScene.PuzzleDir dir = _Owner.ParentBoard.WallManager.GetPuzzleDir(trigger, _Owner, PuzzleDirUtility.PatternToOrientation(popMethod.Pat));

        if (_Owner.ParentBoard.WallManager.CanPop(_Owner, dir))
        {
            _lastPopGroupID = popMethod.PoppingGroup.ID;
            PuzzlePopGroupWallPaper.CreateAndPop(SceneState as GameStateWallPaperSpine, trigger, _Owner, dir);
            
        }

        // Starting a group does not destroy this wallpaper yet, so NotPop is returned either way.
        return new PopedResult(PopResult.NotPop, false);
    }
}
