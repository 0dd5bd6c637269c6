using PelviRio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles an ordinary node that resets its tint to white. After the base pop it posts the match
/// sound, passing the normal-node pop count. The sound plays only for a player click on the node
/// that triggered the group, so a group of popped nodes sounds once.
/// </summary>
public class GamePuzzleNodeNormal : GamePuzzleNode
{
    public override void Reset()
    {
        base.Reset();
        ImageForAni.color = Color.white;
    }

    #region Pop

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        base.DoPop(method, finishCallBack);
        if (method.PoppingType == EliminateType.PlayerClick && this.NodeInstance == method.PoppingGroup.Trigger)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ElementMatch, PuzzleGameMain.GameStatistics.GetNormalNodePopCount());
        }
    }
    #endregion
}
