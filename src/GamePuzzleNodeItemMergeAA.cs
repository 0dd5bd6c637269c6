/*
 * Handles a merged area-and-area item. On pop it plays the bomb combo sound and the merged area
 * effect, then hides the spine object after hideDelay seconds. Reset shows the object again and
 * restarts its animation.
 */
using UnityEngine;





using Spine.Unity;
using PelviRio;

public class GamePuzzleNodeItemMergeAA : GamePuzzleNodeItemMerged
{
    public override string ItemName
    {
        get
        {
            return "ItemAreaArea";
        }
    }

    public SkeletonAnimation SkeletonAni;
    public float hideDelay = 2.0f;

    public override void Reset()
    {
        base.Reset();
        // Reactivated here because the DoPop timer deactivates it.
        SkeletonAni.gameObject.SetActive(true);
        SkeletonAni.Restart();
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.BombBombCombo);
        GamePuzzleEffect.PlayMergedAreaEffect(NodeInstance);
        base.DoPop(method, finishCallBack);
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(hideDelay, ()=> {
            SkeletonAni.gameObject.SetActive(false);
        });
    }
}
