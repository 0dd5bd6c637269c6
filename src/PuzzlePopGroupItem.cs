/*
 * An item pop group driven by a board pattern. It forwards its name, trigger, pattern, offsets and
 * range to the pattern base with the Item elimination type. It reports the Item group type and
 * creates an item popping method with no node value or type.
 */
using PelviRio; 

public class PuzzlePopGroupItem : PuzzlePopGroupPattern
{
    public PuzzlePopGroupItem( string paraName,
        PuzzleBlockInstance triggerBlock,
        PuzzlePatternGroup.Pattern pat,
        int[] offset,
        int[] range ) : base( paraName,
        EliminateType.Item, triggerBlock, pat, offset, range )
    {
    }

    public override PuzzlePopGroupType GroupType
    {
        get { return PuzzlePopGroupType.Item; }
    }

    protected override PuzzlePoppingMethod CreatePoppingMethod()
    {
        PuzzlePoppingMethod method = new PuzzlePoppingMethod( 1,
            NodeValue.None, NodeType.None, EliminateType.Item );
        // 在Group中传一下自己，方便以后代替PoppingGroup使用
        method.PoppingGroup = this;
        return method;
    }
}
