/*
 * Handles a merged item whose whole pop is delayed by DelayToDie seconds through the logic timer.
 * That delay covers the base pop, the move to the merged effect layer and the finish callback.
 */
using PelviRio;
using UnityEngine;

public class GamePuzzleNodeItemMergeAll : GamePuzzleNodeItemMerged
{
    public override string ItemName
    {
        get
        {
            return "ItemFiveFive";
        }
    }

    [SerializeField]
    private float DelayToDie = 2.0f;

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(DelayToDie, () =>
        {
            base.DoPop(method, finishCallBack);
        });
    }
}
