using UnityEngine;

/// <summary>
/// Single-plane cross item whose only change is returning false from NeedSetRow.
/// </summary>
public class GamePuzzleNodeItemMergedLineCross : GamePuzzleNodeItemCross
{
    protected override bool NeedSetRow()
    {
        return false;
    }
}
