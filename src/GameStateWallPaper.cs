/*
 * Attaches a wallpaper piece to a puzzle block: it records the block, moves onto its position,
 * joins the board's NodeUpperLayer and resets local scale to one after reparenting.
 */
using UnityEngine;
using PelviRio;
using DG.Tweening;

public class GameStateWallPaper : GameStatePan
{
    PuzzleBlockInstance _owner;

    public override void AddToTarget(PuzzleBlockInstance blockInstance)
    {
        _owner = blockInstance;
        transform.position = blockInstance.SceneBlock.transform.position;
        transform.SetParent(blockInstance.ParentBoard.BoardView.GetGridLayer("NodeUpperLayer"));
        transform.localScale = UnityEngine.Vector3.one;
    }
}
