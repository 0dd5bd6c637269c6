/*
 * Pops a caller-supplied block list as one main pop list, with the extra blocks derived from that
 * same list. Its single pop step pops everything and reports completion at once.
 */
using System.Collections.Generic;

public class PuzzlePopGroupClickGarvoraNormal : 
        PuzzlePopGroupClickGarvoraExecutor
{
    List<PuzzleBlockInstance> _popBlockList;

    public PuzzlePopGroupClickGarvoraNormal( 
        PuzzleBlockInstance triggerBlock, 
        PuzzleBlockInstance dstBlock,
        List<PuzzleBlockInstance> popBlockList) : 
        base( triggerBlock, dstBlock )
    {
        _popBlockList = popBlockList;
    }

    protected override void StartPop()
    {
        RegisterPopFunc( PopOneStep );
        StartPopProcess();
    }

    protected void PopOneStep( 
        PopBlockList list,
        System.Action postFinishCB )
    {
        PopBlockList( list, true, true );
        postFinishCB();
    }

    public override void CollectPopBlockListInfo()
    {
        mInfo = new PopBlockListInfo( 1 );
        // Unlike the merge variant, the list is assigned as given and the trigger is not filtered
        // out.
        mInfo.AssignMainPopList( 0, _popBlockList );
        mInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList( _popBlockList, this );
    }
}
