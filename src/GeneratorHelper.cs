/*
 * Tells whether the current board already holds as many blocks of a node property as that
 * property's drop limit allows.
 */
using PelviRio;

public static class GeneratorHelper {
    public static bool ReachedLimit(NodeInitProp initProp) {
        // Only the first limit whose Prop matches both Value and Type is used; with no match there
        // is no cap and the method returns false.
        LevelData.DropLimit limit =
            ListUtility.FindFirstOrDefault(PuzzleGameMain.PuzzleScene.CurrentBoard.Limits.limits,
            limit1 => limit1.Prop.Value == initProp.Value
            && limit1.Prop.Type == initProp.Type);
        if (limit != null) {
            var filter = BlockListHelper.GetSpecificTypeNodeTypeBlock(limit.Prop.Type, limit.Prop.Value, false);
            var count = BlockListHelper.GetBlocks(
                PuzzleGameMain.PuzzleScene.CurrentBoard.GetAllBlockEnumerator().GetAllBlocks(),
                filter).Count;
            // Reaching the cap counts as reached: a limit of 3 with 3 matching blocks on the board
            // returns true.
            return count >= limit.limit;
        }
        return false;
    }
}
