/*
 * Runs an item node that shows one of two particle loops, normal or complex, and re-rolls the
 * choice every EffectTime seconds. A node takes complex only by chance and only while no listed
 * active item of this kind is showing complex. For its pop, StartWaitAnim moves the node to an
 * effect layer and starts a spin. Rays made by AddRayTarget are then advanced each step through
 * UpdateRay's state machine until FINISH. OnStartRealPop then plays the end effects, unloads every
 * bolt and calls the caller back.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;

public class GamePuzzleNodeItemAll : GamePuzzleNodeItem
{
    public override string ItemName
    {
        get { return "ItemFive"; }
    }

    private PuzzleItemNodeAll _Owner
    {
        get { return NodeInstance as PuzzleItemNodeAll; }
    }

    public float EffectTime = 2;
    public GameObject EffectComplex;
    public GameObject EffectNormal;
    public bool IsPlayingComplexEffect;
    /// <summary>
    /// Chance of the complex effect, compared with a roll from GarvoraRandom.Range(0, 100).
    /// </summary>
    public int Probability;

    public ParticleSystem EffectObject;
    private float _playedEffectTime;
    private ParticleSystemRenderer _particleRender;
    /// <summary>
    /// Values below 1 make UpdateAlpha ramp the particles toward full alpha; at 1 or more, the
    /// particles follow the pan's alpha.
    /// </summary>
    private float _forceAlpha = 1f;
    private GameObject _rotateEffectObj;
    [Header("彩球序列帧动画每一帧图片的尺寸")]
    public Vector2 ParticleEffectRectSize;
    [Header("彩球序列帧动画pivot")]
    public float ParticPivot = -0.6f;
    protected override void Awake()
    {
        base.Awake();
    }

    public override void Reset()
    {
        // InitEffect activates one effect and sets EffectObject and _particleRender. The renderer
        // is fetched again from that result before the base reset.
        InitEffect();
        _particleRender = EffectObject.GetComponent<ParticleSystemRenderer>();
        base.Reset();
        _startPopTime = 0;
        // This changes sharedMaterial, so every renderer that uses the same material becomes
        // transparent, not only this node.
        _particleRender.sharedMaterial.color = new Color(1f, 1f, 1f, 0);
    }

    private float _startPopTime = 0;
    private void InitEffect()
    {
        var all = PuzzleGameMain.PuzzleScene.CurrentBoard.NodeHolder.GetActiveNodeItemAll();
        var hasAll = all.Count > 0;

        if (hasAll)
        {
            bool hasComplex = IsContainsComplexEffect(all);
            if (hasComplex)
            {
                // If any listed node is already showing complex, this one takes normal without
                // rolling.
                PlayNormalEffect();
            }
            else
            {
                PlayRandomEffect();
            }
        }
        else
        {
            PlayRandomEffect();
        }

        // Restarts the count that Update uses to trigger the next re-roll.
        _playedEffectTime = 0;
    }

    private static bool IsContainsComplexEffect(List<GamePuzzleNodeItemAll> gamePuzzleNodeItemAlls)
    {
        bool hasComplex = false;
        for (int i = 0; i < gamePuzzleNodeItemAlls.Count; i++)
        {
            if (gamePuzzleNodeItemAlls[i].IsPlayingComplexEffect)
            {
                hasComplex = true;
            }
        }
        return hasComplex;
    }

    private void PlayRandomEffect()
    {
        // Example: with Probability 30, a roll below 30 picks complex.
        bool boComplex = GarvoraRandom.Range(0, 100) < Probability;

        if (boComplex)
        {
            PlayComplexEffect();
        }
        else
        {
            PlayNormalEffect();
        }
    }

    public override void DoFadeOut(Callback finishCallback)
    {
        _forceAlpha = 1f;
        base.DoFadeOut(finishCallback);
    }

    public void UpdateAlpha()
    {
        if (_forceAlpha < 1f)
        {
            // The step is deltaTime divided by the fade-in time. Example: a fade-in of 0.5 s and a
            // delta of 0.02 s add 0.04 per frame, so the ramp takes about 25 frames.
            float forceSpeed = 1f / RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryFadeInTime * PuzzleTimer.deltaTime;
            _forceAlpha += forceSpeed;

            _particleRender.sharedMaterial.color = new Color(1f, 1f, 1f, _forceAlpha);
        }
        else
        {
            _particleRender.sharedMaterial.color = new Color(1f, 1f, 1f, GameMain.GamePuzzleScene.PanCanvsGroup.alpha);
        }
    }

    private void Update()
    {
        _playedEffectTime += Time.deltaTime;
        if (_playedEffectTime >= EffectTime)
        {
            // Switching to normal first clears this node's own complex flag, so that flag cannot
            // force normal if the active list includes this node.
            PlayNormalEffect();
            InitEffect();
        }
        // Alpha is only updated while the node sits on a block.
        if (StayingBlock != null)
        {
            UpdateAlpha();
        }
    }

    public void PlayNormalEffect()
    {
        // The outgoing effect object's scale, pivot and position are restored before the other
        // effect is activated.
        ResetEffect();
        EffectComplex.SetActive(false);
        EffectNormal.SetActive(true);
        EffectObject = EffectNormal.GetComponent<ParticleSystem>();
        _particleRender = EffectObject.GetComponent<ParticleSystemRenderer>();
        IsPlayingComplexEffect = false;
    }

    public void PlayComplexEffect()
    {
        ResetEffect();
        EffectComplex.SetActive(true);
        EffectNormal.SetActive(false);
        EffectObject = EffectComplex.GetComponent<ParticleSystem>();
        _particleRender = EffectObject.GetComponent<ParticleSystemRenderer>();
        IsPlayingComplexEffect = true;
    }

    private void ResetEffect()
    {
        if (EffectObject != null)
        {
            EffectObject.transform.localScale = Vector3.one;
            _particleRender.pivot = Vector3.zero;
            EffectObject.transform.localPosition = Vector3.zero;
        }
    }

    public bool IsPlayWaitAnim()
    {
        // True until WaitDelay has passed since StartWaitAnim. Example: a start at 10 with a
        // WaitDelay of 0.5 stays true up to 10.5.
        return _startPopTime + RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.WaitDelay >= PuzzleTimer.time;
    }

    public bool UpdateRay(PuzzleItemNodeAll.RayTracing ray)
    {
        switch (ray.State)
        {
            // A ray waits until its staggered StartTime, then plays the start effect aimed at the
            // target and builds its bolt after WaitRay.
            case PuzzleItemNodeAll.RayTracing.RayState.WAIT_TO_START:
                if (PuzzleTimer.time >= ray.StartTime)
                {
                    ray.State = PuzzleItemNodeAll.RayTracing.RayState.RAYING;
                    GamePuzzleEffect.PlayItemAllLineBoltStartEffect(transform, ray.Target.SceneNode.transform.position - transform.position);
                    SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(
                        RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.WaitRay, delegate
                        {
                            ray.ThunderHead = CreateLightningBolt(ray);
                        });
                }
                break;
            case PuzzleItemNodeAll.RayTracing.RayState.RAYING:
                // The bolt is created on a timer, so a ray can be in RAYING for several steps with
                // no ThunderHead yet.
                if (ray.ThunderHead == null)
                {
                    break;
                }
                // A progress of 1 or more ends the travel phase. Depending on the owner, the
                // target is either swapped for its converted item or given the ready-to-pop
                // effect.
                if (ray.ThunderHead.GetProgress() >= 1f)
                {
                    if (_Owner.NeedChange() && ray.Target.StayingBlock.CanAllStatusChangeKey())
                    {
                        GamePuzzleEffect.PlayItemAllItemReadyToPopEffect(ray.Target.SceneNode);
                        // The ray's target is replaced here, so later stages act on the converted
                        // node.
                        ray.Target = _Owner.ReplaceTargetWithChangeToItem(ray.Target);
                        GamePuzzleEffect.PlayItemAllItemPopEffect(ray.Target.SceneNode);
                    }
                    else
                    {
                        PlayItemAllNodeReadyToPopEffect(ray);
                    }
                    ray.State = PuzzleItemNodeAll.RayTracing.RayState.FADING_TO_TARGET;
                }
                break;
            case PuzzleItemNodeAll.RayTracing.RayState.FADING_TO_TARGET:
                // FINISH is reached once the bolt's progress reaches 2.
                if (ray.ThunderHead.GetProgress() >= 2f)
                {
                    ray.State = PuzzleItemNodeAll.RayTracing.RayState.FINISH;
                }
                break;
            case PuzzleItemNodeAll.RayTracing.RayState.FINISH:
                break;
        }

        // Callers can step each ray every frame and treat true as done. A ray in FINISH is left
        // unchanged.
        return ray.State == PuzzleItemNodeAll.RayTracing.RayState.FINISH;
    }

    public void StartWaitAnim()
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LightningSpin);
        this.transform.SetParent(GameMain.Instance.GetPopEffLayer("AllEff"));
        _rotateEffectObj = GamePuzzleEffect.PlayItemAllRotateEffect(transform);
        PresentationObj.SetActive(false);
        // The recorded time drives IsPlayWaitAnim, and Reset sets it back to 0.
        _startPopTime = PuzzleTimer.time;
    }

    public PuzzleItemNodeAll.RayTracing AddRayTarget(PuzzleNodeInstance target, int index)
    {
        PuzzleItemNodeAll.RayTracing ray = new PuzzleItemNodeAll.RayTracing();
        ray.Target = target;
        // Rays start one RayDelay apart by index. Example: with a RayDelay of 0.05, index 3 starts
        // 0.15 s from now. The ray is returned, not stored here.
        ray.StartTime = PuzzleTimer.time + index * RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.RayDelay;
        return ray;
    }

    public void PlayItemAllNodeReadyToPopEffect(PuzzleItemNodeAll.RayTracing ray)
    {
        GamePuzzleNode subject = ray.Target.SceneNode;
        GamePuzzleEffect.PlayItemAllNodeReadyToPopEffect(subject, () =>
        {
            // When the ready-to-pop effect finishes, the bolt's target point is moved back 10
            // units on z.
            ray.ThunderHead.targetBias = new Vector3(0, 0, -10f);
        });
    }
    
    public void OnStartRealPop(List<PuzzleItemNodeAll.RayTracing> rayList, Action animCompleteCB)
    {
        float delay = RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.RayDoneDelay;
        // After RayDoneDelay, the spin ends, the pop effects play and every bolt is unloaded
        // before the callback. animCompleteCB is called directly, so it must not be null.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(delay, delegate
        {
            StartPlayRealPopEffect(rayList);
            PlayFinalPopEffect(rayList);
            animCompleteCB();
        });
    }

    private void StartPlayRealPopEffect(List<PuzzleItemNodeAll.RayTracing> rayList)
    {
        DestoryRotateEffect();
        GamePuzzleEffect.PlayItemAllRotateEndEffect(transform);
        for (int i = 0; i < rayList.Count; i++)
        {
            var ray = rayList[i];
            // Target pop effects are skipped when the owner needs a change, because converted
            // targets were already handled in UpdateRay.
            if (ray.Target != null && !_Owner.NeedChange())
            {
                GamePuzzleEffect.PlayItemAllNodePopEffect(ray.Target.SceneNode);
            }
        }
    }

    public void PlayFinalPopEffect(List<PuzzleItemNodeAll.RayTracing> rayList)
    {
        for (int j = 0; j < rayList.Count; j++)
        {
            var r = rayList[j];
            if (r.Target != null)
            {
                r.Target.SceneNode.RemoveAnimation();
                if (r.Target.IsNormalNode() && !_Owner.NeedChange())
                {
                    r.Target.SceneNode.DestroyItemAllReadyEff();
                }
            }
            // Every ray's bolt is unloaded, even rays without a target, so each ray must have a
            // ThunderHead by this point.
            GameMain.UnloadObject(r.ThunderHead.gameObject);
        }
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LightningBlast);
    }

    public override void DoPop(PuzzlePoppingMethod method, Action finishCallBack)
    {
        base.DoPop(method, finishCallBack);
        // The visual is hidden after the base pop. The spin and bolt effects carry the
        // presentation instead.
        PresentationObj.SetActive(false);
    }

    public LightningBoltEx CreateLightningBolt(PuzzleItemNodeAll.RayTracing ray)
    {
        Transform endTransform = ray.Target.SceneNode.transform;
        LightningBoltEx ThunderHead = GamePuzzleEffect.PlayItemAllLineBoltEffect(this, ray.Target.SceneNode);
        return ThunderHead;
    }

    public void DestoryRotateEffect()
    {
        if (_rotateEffectObj != null)
        {
            GameMain.UnloadObject(_rotateEffectObj);
            _rotateEffectObj = null;
        }
    }
    public override void UnloadEffs()
    {
        base.UnloadEffs();
        DestoryRotateEffect();
    }

    public override void PlayCannotSwitchBounceAnimation(PuzzleScene.PuzzleDir dir)
    {
        var config = RuntimeSingleton<SwitchConfiguration>.Instance;
        // The configured scale is laid out for vertical moves. Left and right swap its x and y,
        // and then y is moved into z with y set to 1. Example: (0.2, -0.1, 0) moved left becomes
        // (-0.1, 0.2, 0) and then (-0.1, 1, 0.2).
        var changeAfterScale = config.CannotSwitchBounceScale;
        if (dir == PuzzleScene.PuzzleDir.Left || dir == PuzzleScene.PuzzleDir.Right)
        {
            changeAfterScale = new Vector3(changeAfterScale.y, changeAfterScale.x, changeAfterScale.z);
        }
        changeAfterScale = new Vector3(changeAfterScale.x, 1, changeAfterScale.y);

        Transform trans = EffectObject.transform;

        // Any running tween on the effect is completed before a new bounce starts.
        trans.DOKill(true);
        Callback cb = () =>
        {
            trans.localScale = Vector3.one;
            _particleRender.pivot = Vector3.zero;
            trans.localPosition = Vector3.zero;
        };
        SetItemAllPivot(trans, dir);
        trans.DOBlendableScaleBy(changeAfterScale, config.CannotSwitchBounceTime).
            SetEase(config.CannotSwitchBounceCurve).OnComplete(() =>
            {
                cb();
            });
    }
    private void SetItemAllPivot(Transform trans, PuzzleScene.PuzzleDir dir)
    {
        Vector2 centerPivot = new Vector2(0.5f, 0.5f);
        // Maps the direction vector from the range -1..1 into 0..1. Example: if ToVector2 gives
        // (1, 0), this gives (1, 0.5) and pivotOffset becomes (-0.5, 0).
        Vector2 directionPivot = (PuzzleDirUtility.ToVector2(dir) + Vector2.one) / 2;

        Vector3 previousLocalPosition = trans.localPosition;
        Vector2 calculatedParticleEffectRectSize = ParticleEffectRectSize;

        Vector2 pivotOffset = centerPivot - directionPivot;
        // The offset is scaled by the frame size and the current local scale, then turned by -10
        // degrees around z before being subtracted from the position.
        Vector3 particleDirectionOffset = Quaternion.Euler(0, 0, -10f) * new Vector3(pivotOffset.x * calculatedParticleEffectRectSize.x * trans.localScale.x, pivotOffset.y * calculatedParticleEffectRectSize.y * trans.localScale.y);
        // Example: a direction of (1, 0) with the default ParticPivot of -0.6 gives a renderer
        // pivot of (-0.6, 0).
        _particleRender.pivot = PuzzleDirUtility.ToVector2(dir) * ParticPivot;
        trans.localPosition = previousLocalPosition - particleDirectionOffset;
    }
}
