using UnityEngine;

/// <summary>
/// Base for merged items: NeedSetRow returns false, and after the base pop the item moves to the
/// "MergedEff" layer, keeping its world position.
/// </summary>
public abstract class GamePuzzleNodeItemMerged : GamePuzzleNodeItem
{
    protected override bool NeedSetRow()
    {
        return false;
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        base.DoPop(method, finishCallBack);
        transform.SetParent(GameMain.Instance.GetPopEffLayer("MergedEff"), true);
    }
}
