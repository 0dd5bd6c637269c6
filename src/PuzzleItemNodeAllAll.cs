/*
 * Item node whose pop locks the whole board, starts a 0.5 second timer that unlocks it, and then
 * runs the normal item pop group. Offset is cleared to null on construction.
 */
using PelviRio;
using WingRoot;

public class PuzzleItemNodeAllAll : PuzzleItemNodeInstance
{
    public PuzzleItemNodeAllAll(PuzzlePatternGroup.Pattern pattern, NodeKey key,
        ItemKey iKey, PuzzleBlockInstance block) : base(pattern, key, iKey,block)
    {
        Offset = null;
    }

    protected override void TriggerItemPop()
    {
        PuzzleGameMain.PuzzleScene.CurrentBoard.LockAll();
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0.5f,
            new Callback(PuzzleGameMain.PuzzleScene.CurrentBoard.UnLockAll));
        base.TriggerItemPop();
    }
}
