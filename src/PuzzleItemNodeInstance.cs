/*
 * Base class for item nodes. It keeps the pattern plus the offset and range from the item key,
 * reports itself as an item node that allows double-click pops, and forwards switch and
 * double-click animations to the scene node. After the scene pop, TriggerItemPop runs. By default
 * it builds a PuzzlePopGroupItem from the item name, block, pattern, offset and range, tags it
 * with the current popping group's ID and pops it.
 */
using UnityEngine;

using PelviRio;
using UnityEngine.SceneManagement;

public class PuzzleItemNodeInstance : PuzzleNodeInstance
{
    public int[] Range;
    public PuzzlePatternGroup.Pattern Pattern;
    /// <summary>
    /// A one-element array by default; replaced by the key's Offset and Range only when an ItemKey
    /// is given.
    /// </summary>
    public int[] Offset = new int[1];

    public PuzzleItemNodeInstance(PuzzlePatternGroup.Pattern pattern, NodeKey key,
        ItemKey iKey, PuzzleBlockInstance block) :
        base(key,block)
    {
        if (iKey != null)
        {
            Offset = iKey.Offset;
            Range = iKey.Range;
        }
        Pattern = pattern;
    }

    public override bool IsItemNode()
    {
        return true;
    }

    public override bool CanDoubleClickPop()
    {
        return true;
    }

    public override void PopScene(PuzzlePoppingMethod popMethod)
    {
        base.PopScene(popMethod);
        TriggerItemPop();
    }

    public override void DoSwitchStart()
    {
        SceneNode.DoSwitchAnimationStart();
    }
    
    public override void DoDoubleClick(System.Action finishAction)
    {
        SceneNode.DoDoubleClick(finishAction);
    }
    
    protected virtual void TriggerItemPop()
    {
        GamePuzzleNodeItem item = SceneNode as GamePuzzleNodeItem;
        PuzzlePopGroup poper = new PuzzlePopGroupItem(item.ItemName, StayingBlock,
            Pattern, Offset, Range);
        poper.SetID(PopMethod.PoppingGroup.ID);
        poper.Pop();
    }


}
