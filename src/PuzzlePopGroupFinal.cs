/// <summary>
/// Pops every active block in the current scene at once. The trigger is the board's block at index
/// 0, and the main list holds all active blocks that pass the current-scene filter. The single pop
/// step pops them and reports completion.
/// </summary>
public class PuzzlePopGroupFinal : PuzzlePopGroup
{
    public PuzzlePopGroupFinal( PuzzleBoard board ) :
        base( board.GetBlock( 0 ) )
    {
        mInfo = GetPopListInfo( board );
    }

    public override PuzzlePopGroupType GroupType
    {
        get { return PuzzlePopGroupType.FinalPop; }
    }

    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        // Unlike the other groups here, this method carries no node value or type and is given
        // TriggerBlock explicitly.
        PuzzlePoppingMethod method = new PuzzlePoppingMethod( 99,
            NodeValue.None, NodeType.None, EliminateType.FinalPop );
        // 在Group中传一下自己，方便以后代替PoppingGroup使用
        method.PoppingGroup = this;
        method.TriggerBlock = TriggerBlock;
        return method;
    }

    protected override void StartPop()
    {
        RegisterPopFunc( PopOneStep );

        StartPopProcess();
    }

    protected virtual void PopOneStep( 
        PopBlockList list,
        System.Action postFinishCB )
    {
        PopBlockList( list, true, true );
        postFinishCB();
    }

    /// <summary>
    /// A virtual hook that only passes control on, for subclasses to override.
    /// </summary>
    protected virtual void OnPopFinish( System.Action postFinishCB )
    {
        postFinishCB();
    }

    protected PopBlockListInfo GetPopListInfo( PuzzleBoard board )
    {
        var popListInfo = new PopBlockListInfo( 1 );

        popListInfo.AssignMainPopList( 0, BlockListHelper.GetBlocks(
            board.GetActiveBlockEnumerator().GetAllBlocks(),
            BlockListHelper.FilterCurrentSceneBlock ) );

        return popListInfo; 
    }
}
