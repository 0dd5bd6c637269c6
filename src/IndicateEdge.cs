/*
 * Shows a fading outline on a puzzle block: it attaches under the board's NodeBelowLayer at the
 * block's position and fades in, and on removal it fades out before the base class removes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IndicateEdge : GameStatePan
{
    public override void AddToTarget(PuzzleBlockInstance blockInstance)
    {
        transform.position = blockInstance.SceneBlock.transform.position;
        transform.SetParent(blockInstance.ParentBoard.BoardView.GetGridLayer("NodeBelowLayer"));
        transform.localScale = Vector3.one;
        
        Color c = image.color;
        // Alpha is forced to 0, so the fade always starts from transparent.
        image.color = new Color(c.r, c.g, c.b, 0);
        image.DOFade(1.0f, RuntimeSingleton<SwitchConfiguration>.Instance.OutlineFadeTime);
    }

    public override void RemoveFromTarget()
    {
        image.DOFade(0.0f, RuntimeSingleton<SwitchConfiguration>.Instance.OutlineFadeTime).OnComplete(() =>
        {
            base.RemoveFromTarget();
        });
    }
}
