/*
 * Runs an area item node. Its Image and Spine object are hidden on reset. Popping, starting a
 * switch and double-clicking all play the Spine charge animation. Popping and double-clicking both
 * wait AreaPopEffectDelay before their next step: the explosion sound and area effect for a pop,
 * and the caller's action for a double click. During a merge the Animator is paused for the full
 * merge time.
 */
using System;
using PelviRio;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GamePuzzleNodeItemArea : GamePuzzleNodeItem
{
    public override string ItemName
    {
        get { return "ItemArea"; }
    }

    private Animator _cachedAnimator;
    protected override void Awake()
    {
        base.Awake();
        _cachedAnimator = GetComponent<Animator>();
    }

    public override void Reset()
    {
        base.Reset();
        GetComponent<Image>().enabled = false;
        SpineAniObj.SetActive(false);
    }

    public override float ShowAsMerge()
    {
        base.ShowAsMerge();
        _cachedAnimator.enabled = false;
        var config = RuntimeSingleton<SwitchConfiguration>.Instance;
        // The Animator stays off for both merge phases plus 0.1 s. Example: 0.2 s and 0.15 s give
        // 0.45 s, and the same total is returned to the caller.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(config.MergeTimeFromStartToMax + config.MergeTimeFromMaxToOne + 0.1f, () =>
        {
            _cachedAnimator.enabled = true;
        });
        return config.MergeTimeFromStartToMax + config.MergeTimeFromMaxToOne + 0.1f;
    }

    public static void ShowPopEffect(PuzzleBlockInstance block)
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.BombExplosion);
        GamePuzzleEffect.PlayAreaEffect(block.SceneBlock.transform);
    }

    public override void DoPop(PuzzlePoppingMethod method, Action finishCallBack)
    {
        PlayPrepareBoom();
        base.DoPop(method, finishCallBack);
        // The delayed effect checks NodeInstance again, because it may have become null by the
        // time the timer fires.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.AreaPopEffectDelay, () =>
        {
            if (NodeInstance != null)
            {
                ShowPopEffect(NodeInstance.StayingBlock);
            }
        });
    }

    public GameObject SpineAniObj;
    [SerializeField]
    SkeletonAnimation _spineAni;

    public void PlayPrepareBoom()
    {
        // Only Spine nodes switch from the image to the skeleton. Other nodes keep their image and
        // play nothing here.
        if (IsSpineNode)
        {
            ImageForAni.enabled = false;
            SpineAniObj.SetActive(true);
            _spineAni.AnimationState.SetAnimation(0, "animation", false);
        }
    }

    protected void Update()
    {
    }

    public override void DoSwitchAnimationStart()
    {
        PlayPrepareBoom();
    }

    public override void DoDoubleClick(Action finishAction)
    {
        PlayPrepareBoom();
        // finishAction may be null, and it runs after the same delay that a pop uses before its
        // effect.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.AreaPopEffectDelay, ()=>
        {
            if (finishAction != null)
            {
                finishAction();
            }
        });
    }
}
