/*
 * Handles a merged line-and-line item. Its pop plays the line light effect and the combo sound.
 * ShowTriggerItemPopEffect waits LineLineDelayBeforeMissileAppear, then fires one line effect from
 * this transform in the given direction and passes the created GamePuzzleLineFX to the caller.
 */
using UnityEngine;
using PelviRio;

public class GamePuzzleNodeItemMergeHV : GamePuzzleNodeItemMerged
{
    public override string ItemName
    {
        get
        {
            return "ItemLineLine";
        }
    }

    public void ShowTriggerItemPopEffect(PuzzlePopGroupLine group, FastVector2Int direction, System.Action<GamePuzzleLineFX> finishCallback)
    {
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.LineEffectProperty.LineLineDelayBeforeMissileAppear,
            () =>
            {
                // Zero offset, so the line starts at this item's own position.
                finishCallback(GamePuzzleEffect.PlayLineEffect(this.transform, direction, Vector2.zero, false));
            });
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        GamePuzzleEffect.PlayLineLightEffect(this);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LineLineCombo);
        base.DoPop(method, finishCallBack);
    }
}
