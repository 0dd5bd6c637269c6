/*
 * Handles a merged line-and-area item. DoPop lengthens the drop-out delay by the per-direction
 * delay and uses the result as the die delay. OnPopHorizontal plays the line and bomb effects with
 * their sound. OnMissileLaunch starts one line effect per pattern entry, staggered by how far that
 * entry's offset is from the item.
 */
using PelviRio;
using UnityEngine;

public class GamePuzzleNodeItemMergeLineArea : GamePuzzleNodeItemMerged
{
    public override string ItemName
    {
        get
        {
            return "ItemLineArea";
        }
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        var config = RuntimeSingleton<EliminateConfiguration>.Instance.LineEffectProperty;
        // Adds to the field's current value rather than replacing it, and _dieDelay copies the sum
        // before the base pop runs.
        _startDropOutDelay += config.LineAreaDelayBetweenDir;
        _dieDelay = _startDropOutDelay;
        base.DoPop(method, finishCallBack);
    }

    public void OnPopHorizontal()
    {
        GamePuzzleEffect.PlayLineLightEffect(this);
        GamePuzzleEffect.PlayLineBomEffect(this.transform);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LineBombCombo);
    }

    public void OnPopVertical()
    {
    }

    public void OnMissileLaunch(PuzzlePatternGroup.Pattern pattern, int index, System.Action<GamePuzzleLineFX> finishCallBack)
    {
        EliminateConfiguration.ItemLineEffectProperty param = RuntimeSingleton<EliminateConfiguration>.Instance.LineEffectProperty;
        // The offset of this missile within the pattern; Cal turns it into a stagger count.
        Vector2 vec = PuzzleItemNodeMergedLineArea.PatternDictionary[pattern][index].Key;
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(param.LineAreaDelayBeforeMissileAppear +
            param.LineAreaDelayBetweenLine * Cal(vec), () => 
            {
                finishCallBack(GamePuzzleEffect.PlayLineEffect(this.gameObject.transform, PuzzleItemNodeMergedLineArea.PatternDirDic[pattern], vec, false));
            });
    }

    /// <summary>
    /// Sums the offset components, so (0,0) adds no extra delay.
    /// </summary>
    private float Cal(Vector2 vector)
    {
        return vector.x + vector.y;
    }
}
