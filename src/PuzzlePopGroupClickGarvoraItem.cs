/// <summary>
/// Pops a single clicked item block. The trigger block is the only entry in the main pop list, and
/// any extra blocks are derived from it. When started, the group registers one pop step that pops
/// the list and reports completion straight away. The popping method marks the pop as an item
/// elimination and carries the trigger's value and type.
/// </summary>
public class PuzzlePopGroupClickGarvoraItem :
    PuzzlePopGroupClickGarvoraExecutor
{
    public PuzzlePopGroupClickGarvoraItem(
        PuzzleBlockInstance triggerBlock,
        PuzzleBlockInstance dstBlock ) :
        base( triggerBlock, dstBlock )
    {

    }

    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod method = new PuzzlePoppingMethod( 1,
            mTrigger.Value, mTrigger.Type, EliminateType.Item );
        // 在Group中传一下自己，方便以后代替PoppingGroup使用
        method.PoppingGroup = this;
        return method;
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
        mInfo.AddMainPopListItem( 0, mTriggerBlock );
        // The extra list is derived from the main list just built, so it depends only on the
        // trigger block.
        mInfo.ExtraBlockList = ExtraPopListFinder.InitExtraPopList( mInfo.GetMainPopList( 0 ), this );
    }
}
