/*
 * A popping state that stops the node's Wind animation and recenters its presentation object, if
 * it has one, before popping.
 */
using UnityEngine;

public class GamePuzzleNodeFSMPopping : GamePuzzleNodeFSMState {
    public override void DoBeforeEntering (GamePuzzleNode node) {
        base.DoBeforeEntering (node);
        GameMain.GamePuzzleScene.AniSeqManager.KillSeq(node.gameObject, GameNodeAniSeqManager.SeqAniType.Wind, false);
        if(node.PresentationObj != null)
        {
            RectTransformPivotUtility.SetPivot(node.PresentationObj.transform as RectTransform, RectTransformPivotUtility.PivotCenter);
            node.PresentationObj.transform.localPosition = Vector3.zero;
        }
    }
}
