using UnityEngine;

/// <summary>
/// Pan state that snaps to its block's scene position, parents itself under the board's
/// "BlockStatusLayer" and takes unit scale.
/// </summary>
public class GameStateGrass : GameStatePan
{
    public override void AddToTarget(PuzzleBlockInstance blockInstance)
    {
        transform.position = blockInstance.SceneBlock.transform.position;
        // SetParent without a second argument keeps the world position set on the line above.
        transform.SetParent(blockInstance.ParentBoard.BoardView.GetGridLayer("BlockStatusLayer"));
        transform.localScale = Vector3.one;
    }
}
