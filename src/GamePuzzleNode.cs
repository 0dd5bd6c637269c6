/*
 * Drives the on-screen side of one puzzle board piece. It binds to a logic-side node instance and
 * turns game events into DOTween animations, sounds and pooled effects on its own transform, its
 * presentation child and an optional image; those events are merging, dropping, tapping, wind,
 * hints, elimination and removal. Tuning values come from runtime configuration singletons.
 * Dither, hint and wind sequences are obtained from the scene's animation sequence manager, keyed
 * by this game object. Spawned effects are tracked so Reset, UnloadEffs and Unload can return them
 * to the pool. Removal goes Kill, then the instance's Destroy, then Unload, which stops tweens,
 * clears effects and unloads the object either directly or after a dead animation hands back its
 * completion callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PelviRio;

public class GamePuzzleNode : MonoBehaviourEx
{
    [SerializeField]
    private GameObject _presentationObj;

    /// <summary>
    /// Only read by PlayCannotSwitchBounceAnimation, where it skips moving the pivot to the bounce
    /// side.
    /// </summary>
    public bool IsSpineNode = false;

    /// <summary>
    /// 该物体的展示物体，泡泡动画应作用于该物体;
    /// </summary>
    public virtual GameObject PresentationObj { get { return _presentationObj; } }

    public Image ImageForAni = null;
    /// <summary>
    /// Captured once in Awake and written back in Reset, so scale changes left by animations do not
    /// carry over when the object is reused.
    /// </summary>
    private Vector3 ImageForAniInitScale;
    /// <summary>
    /// Set together with _dieDelay by PlayPopAnimation when the highlight effect is suppressed,
    /// consumed as timer delays by OnDropOutStart and OnDropOutDone, and zeroed again in Reset.
    /// </summary>
    protected float _startDropOutDelay = 0f;
    protected float _dieDelay = 0f;
    [HideInInspector]
    public float DroppingVelocity;
    protected GameObject mMergingHintEff = null;
    protected GameObject mItemAllReadyEff = null;
    /// <summary>
    /// Effects here are unloaded and cleared together by UnloadEffs; the merging hint is also in
    /// this list, while the item-ready effect is kept separately in mItemAllReadyEff.
    /// </summary>
    protected List<GameObject> mEffList = new List<GameObject>();
    protected AnimWithCallBack mDeadAnim;

    [NonSerialized]
    public PuzzleNodeInstance NodeInstance;

    public GamePuzzleBlock StayingBlock
    {
        get
        {
            // Null while no instance is bound; once bound, the instance's StayingBlock is
            // dereferenced directly.
            return NodeInstance != null ? NodeInstance.StayingBlock.SceneBlock : null;
        }
    }


    protected virtual void Awake()
    {
        if (ImageForAni != null)
        {
            ImageForAniInitScale = ImageForAni.transform.localScale;
        }
    }

    protected virtual void Start()
    {

    }

    public void BindNodeInstance(PuzzleNodeInstance node)
    {
        NodeInstance = node;
    }

    public virtual Vector3 GetStayingOffset() { return Vector3.zero; }


    /// <summary>
    /// 法一，使得node加到对应的层，然后node的Z总为0，不需要该函数
    /// 法二，node不一定在对应的层，因此需要移动，设置node的Z轴到对应的值
    /// </summary>
    public virtual void SetPositionZ()
    {

    }



    public virtual void MergeToTarget(Vector3 targetPos, System.Action finishCallback)
    {

    }

    #region Slide
    /// <summary>
    /// Pops the presentation object from MergeStartScale up to MergeMaxScale and back to the scale
    /// it had before. The original scale is read before being overwritten, otherwise the second
    /// tween would return to the start scale. Returns the total length so callers can wait, e.g.
    /// 0.1 + 0.15 gives 0.25.
    /// </summary>
    public virtual float ShowAsMerge()
    {
        SwitchConfiguration SC = RuntimeSingleton<SwitchConfiguration>.Instance;
        Sequence seq = DOTween.Sequence();
        Vector3 scale = PresentationObj.transform.localScale;
        PresentationObj.transform.localScale = Vector3.one * SC.MergeStartScale;
        seq.Append(PresentationObj.transform.DOScale(SC.MergeMaxScale, SC.MergeTimeFromStartToMax));
        seq.Append(PresentationObj.transform.DOScale(scale, SC.MergeTimeFromMaxToOne));
        return SC.MergeTimeFromStartToMax + SC.MergeTimeFromMaxToOne;
    }

    public void AddMergingEff(PuzzleNodeInstance trigger)
    {
        // The node that triggered the merge gets no line effect to itself.
        if (trigger == NodeInstance)
            return;
        if (NodeInstance.SceneNode != null && NodeInstance.SceneNode.ImageForAni != null)
        {
            // Draws the line from this node's image to the trigger's scene node, so the trigger
            // must already have a scene node; the effect is tracked for later unloading.
            GameObject eff = GamePuzzleEffect.PlayMergeLineEffect(NodeInstance.SceneNode.ImageForAni.transform, trigger.SceneNode.transform);
            mEffList.Add(eff);
        }
    }
    public void AddHightlightEffect(GameObject effect)
    {
        mEffList.Add(effect);
    }

    public void BeginDrop(float velocity)
    {
        // Hides the image by zeroing its alpha, ready for DoFadeIn once the drop ends.
        if (ImageForAni != null)
        {
            Color c = ImageForAni.color;
            c.a = 0;
            ImageForAni.color = c;
            DroppingVelocity = velocity;
        }
    }

    /// <summary>
    /// node 下落完毕，开始附带下落动画
    /// </summary>
    public virtual void DoFadeIn(float duration)
    {
        if (NodeInstance != null && ImageForAni != null)
        {
            // Alpha is forced to 0 first so the fade always starts from fully transparent, even if
            // the image was visible.
            ImageForAni.color = new Color(ImageForAni.color.r, ImageForAni.color.g, ImageForAni.color.b, 0);
            ImageForAni.DOFade(1, duration).SetEase(RuntimeSingleton<DroppingConfiguration>.Instance.AlphaFadeIn);
        }
   }


    /// <summary>
    /// Landing bounce after a drop; cb is invoked only when the sequence completes, and nothing
    /// happens at all while no instance is bound.
    /// </summary>
    public void DoDither(PuzzleScene.PuzzleDir dir, Callback cb = null)
    {
        float s = DroppingVelocity;
        if (NodeInstance != null)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ElementFall);
            
            DroppingConfiguration DC = RuntimeSingleton<DroppingConfiguration>.Instance;
            Sequence seq = GameMain.GamePuzzleScene.AniSeqManager.GetAnimationSequence(gameObject, GameNodeAniSeqManager.SeqAniType.Dither);
            Tweener t = null;

            float rotation = PresentationObj.transform.rotation.eulerAngles.z;
            // DeltaAngle gives the signed shortest difference, e.g. a z rotation of 350 gives -10,
            // whose magnitude exceeds 1, so the node rotates by DeltaAngle(350, 0) = 10 degrees
            // back to upright instead of bouncing.
            if (Mathf.Abs(Mathf.DeltaAngle(0, rotation)) > 1 && NodeInstance.Type != NodeType.All)
            {
                (PresentationObj.transform as RectTransform).ResetPivotInDoTween();
                t = PresentationObj.transform.DOBlendableRotateBy(new Vector3(0, 0, Mathf.DeltaAngle(rotation, 0)), DC.DitherTime).SetEase(RuntimeSingleton<DroppingConfiguration>.Instance.DroppingCurve)
                .OnComplete(()=> 
                {
                    (PresentationObj.transform as RectTransform).SetPivotInDoTween(RectTransformPivotUtility.PivotCenter);
                });
            }
            else
            {
                // Rotation is snapped to upright before the positional bounce.
                transform.rotation = Quaternion.identity;
                // Distance grows linearly with v and duration with its square root, e.g. v = 4
                // gives 4 × DitherDistance over 2 × DitherTime.
                float v = s * DC.WeakenKey;
                float k = Mathf.Sqrt(v);
                // Up and Down move along their own direction; Right and Left move horizontally the
                // opposite way.
                if(dir == PuzzleScene.PuzzleDir.Down)
                    t = transform.DOBlendableLocalMoveBy(new Vector3(0, -DC.DitherDistance * v, 0), DC.DitherTime * k).SetEase(DC.DitherCurve);
                if(dir == PuzzleScene.PuzzleDir.Up)
                    t = transform.DOBlendableLocalMoveBy(new Vector3(0, DC.DitherDistance * v, 0), DC.DitherTime * k).SetEase(DC.DitherCurve);
                if(dir == PuzzleScene.PuzzleDir.Right)
                    t = transform.DOBlendableLocalMoveBy(new Vector3(-DC.DitherDistance * v, 0, 0), DC.DitherTime * k).SetEase(DC.DitherCurve);
                if(dir == PuzzleScene.PuzzleDir.Left)
                    t = transform.DOBlendableLocalMoveBy(new Vector3(DC.DitherDistance * v, 0, 0), DC.DitherTime * k).SetEase(DC.DitherCurve);
            }
            seq.Append(t).OnComplete(()=> 
            {
                if (cb != null)
                    cb();
            });
        }
    }

    public virtual void DoInfluenceAni(InfluenceParam influPara)
    {
        // Click only posts the sound chosen by the overridable GetClickEvent; Wind plays the wind
        // sway; any other influence type does nothing here.
        if (influPara.InfluType == InfluenceType.Click)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(GetClickEvent());
        }
        if (influPara.InfluType == InfluenceType.Wind)
        {
            PlayAnimationInWind(influPara);
        }
    }

    protected virtual WwiseAudioManager.EventType GetClickEvent()
    {
        return WwiseAudioManager.EventType.ElementTap;
    }

    /// <summary>
    /// Only a MorphImage can twist. If it is not one, or StartTwist reports failure, cb still runs
    /// after a 0.01 s timer, so callers always get the callback asynchronously.
    /// </summary>
    public void DoTwist(FastVector2Int target, Callback cb)
    {
        bool playResult = false;
        if(ImageForAni is MorphImage)
        {
            playResult = (ImageForAni as MorphImage).StartTwist(target, NodeInstance.Coord, cb);
        }
        if(!playResult && cb != null)
        {
            SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0.01f, cb);
        }
    }

    /// <summary>
    /// 消除的动画每个node自己做
    /// </summary>
    /// <param name="finishCallback"></param>
    public virtual void DoFadeOut(Callback finishCallback)
    {
        if (ImageForAni != null)
        {
            // Fades out over a fixed 0.3 s before calling back; without an image the callback runs
            // at once.
            ImageForAni.DOFade(0, 0.3f).OnComplete(finishCallback.Invoke);
        }
        else
        {
            finishCallback.Invoke();
        }
    }

    public void AttachItemAllreadyEffect(GameObject eff)
    {
        mItemAllReadyEff = eff;
    }


    #endregion


    /// <summary>
    /// 初始化大小，加入场景时调用,场景
    /// </summary>
    public virtual void DoInit(Callback cb)
    {
        OnLoadToScene();
        cb();
    }

    /// <summary>
    /// Centres the pivot, fits the rect to its grid cell, zeroes sizeDelta and clears rotation.
    /// </summary>
    protected virtual void ResetSize()
    {
        (transform as RectTransform).pivot = RectTransformPivotUtility.PivotCenter;
        (transform as RectTransform).FullInGridCell();
        (transform as RectTransform).sizeDelta = new Vector2(0, 0);
        transform.rotation = Quaternion.identity;
    }


    /// <summary>
    /// Restores the node for reuse from the pool.
    /// </summary>
    public virtual void Reset()
    {
        // The presentation transform is restored only when it was inactive; an active one keeps
        // its current transform here.
        if (_presentationObj != null && !_presentationObj.activeSelf)
        {
            _presentationObj.SetActive(true);
            _presentationObj.transform.rotation = Quaternion.identity;
            (_presentationObj.transform as RectTransform).SetPivot(RectTransformPivotUtility.PivotCenter);
            _presentationObj.transform.localPosition = Vector3.zero;
            _presentationObj.transform.localScale = Vector3.one;
        }
        _startDropOutDelay = 0f;
        _dieDelay = 0f;
        StopAllCoroutines();
        ResetSize();
        // Effects are unloaded before the image is restored, and any child GamePuzzleState objects
        // are destroyed outright rather than pooled.
        UnloadEffs();
        if (ImageForAni != null)
        {
            ImageForAni.enabled = true;
            ImageForAni.color = Color.white;
            ImageForAni.transform.rotation = Quaternion.identity;
            ImageForAni.transform.localScale = ImageForAniInitScale;
        }
        foreach (var item in GetComponentsInChildren<GamePuzzleState>())
        {
            GameObject.Destroy(item.gameObject);
        }

    }

    public virtual void SetDeadAnim(AnimWithCallBack action)
    {
        mDeadAnim = action;
    }

    public virtual void Kill()
    {
        if (NodeInstance == null)
            return;
        // NodeInstance is cleared before Unload, so a second Kill returns early instead of
        // destroying twice.
        NodeInstance.Destroy();
        NodeInstance = null;
        Unload();
    }

    protected virtual void OnDestroy()
    {

    }

    public virtual void UnloadEffs()
    {
        if (mMergingHintEff != null)
        {
            GameMain.UnloadObject(mMergingHintEff);
            // Removed from the list first so the loop below does not unload the hint a second
            // time.
            mEffList.Remove(mMergingHintEff);
            mMergingHintEff = null;
        }
        DestroyItemAllReadyEff();

        foreach (GameObject eff in mEffList)
        {
            GameMain.UnloadObject(eff);
        }
        if (ImageForAni is MorphImage)
        {
            (ImageForAni as MorphImage).StopTwist();
        }
        // Cleared after unloading so Reset and Unload can call this repeatedly without touching
        // stale objects.
        mEffList.Clear();
    }

    public virtual void Unload()
    {
        // All tweens on the transform, presentation and image are killed, plus the managed
        // sequences, before the object goes back to the pool.
        transform.DOKill();
        if (PresentationObj != null)
            PresentationObj.transform.DOKill();
        if(ImageForAni != null)
        {
            ImageForAni.DOKill();
        }
        GameMain.GamePuzzleScene.AniSeqManager.KillAllSeqControled(gameObject);
        UnloadEffs();
        if (mDeadAnim == null)
        {
            DeadInternal();
        }
        else
        {
            // The dead animation receives DeadInternal as its callback, so the object is unloaded
            // only when that animation calls it.
            mDeadAnim((Callback)DeadInternal);
        }
    }

    
    private void DeadInternal()
    {
        // Cleared so a reused object does not replay the previous dead animation.
        mDeadAnim = null;
        GameMain.UnloadObject(gameObject);
    }

    public void DestroyItemAllReadyEff()
    {
        if (mItemAllReadyEff != null)
        {
            GameMain.UnloadObject(mItemAllReadyEff);
            mItemAllReadyEff = null;
        }
    }

    // 连接提示
    public virtual void PlayMergingHint()
    {
        // At most one hint exists at a time; UnloadEffs clears the field so a later call can spawn
        // a new one.
        if (mMergingHintEff == null)
        {

            // Offsets half a block height above the node in the parent's local space, then
            // converts to world space for the pooled effect.
            Vector3 eff1BonusPos = transform.parent.TransformPoint(transform.localPosition + new Vector3(0, 0.5f * GameMain.Instance.GetBlockSize(0).y, 0));

            mMergingHintEff = GameUtility.PlayPooledAuto("FX_PromptExchange", transform, eff1BonusPos, Vector3.one, Quaternion.identity);
            if (mMergingHintEff != null)
            {
                mEffList.Add(mMergingHintEff);
            }
        }
    }

    /// <summary>
    /// node出现的方式
    /// </summary>
    /// <param name="method"></param>
    public virtual void DoPop(PuzzlePoppingMethod method, Action finishCallBack)
    {
        if (_presentationObj != null && !_presentationObj.activeSelf)
        {
            _presentationObj.SetActive(true);
        }
        DestroyItemAllReadyEff();

        // During LastBonus, item nodes also play a coin animation at their block and the gold
        // sound, on top of the normal pop.
        if(SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.LastBonus && NodeInstance.IsItemNode())
        {
            LastBonusHelper.PlayLastBonusCoinAnimation(NodeInstance.StayingBlock);
            Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.GoldCollection);
        }
        PlayPopAnimation(finishCallBack);
    }




    /// <summary>
    /// 移除动画，制导雷用
    /// </summary>
    public virtual void RemoveAnimation()
    {
        if (_presentationObj != null && !_presentationObj.activeSelf)
        {
            _presentationObj.SetActive(true);
        }

        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.DOKill();
        ImageForAni.DOKill();
    }

    /// <summary>
    /// 受到伤害但是不消失的表现
    /// </summary>
    /// <param name="method"></param>
    public virtual void DoHurt(PuzzlePoppingMethod method)
    {
        
    }

    /// <summary>
    /// Chooses between a shrink-and-fade pop and an immediate finish. finishCallBack runs after the
    /// fade in the first case and synchronously in the second.
    /// </summary>
    private void PlayPopAnimation(Action finishCallBack)
    {
        SwitchConfiguration sc = RuntimeSingleton<SwitchConfiguration>.Instance;
        Vector3 pos;
        bool isTargetNode = GameMain.Instance.GetTargetPosition(NodeInstance, out pos);
        PuzzlePoppingMethod method = NodeInstance.PopMethod;
        PuzzlePopGroup group = method.PoppingGroup;
        bool isMergingItem = group != null ? group.IsMergeToItem() : false;
        bool playPopEffect = true;
        // The highlight effect is suppressed when the node is a non-trigger member of an
        // all-colour group, when its group merges into an item, or when the method already played
        // it.
        if((group != null && NodeInstance != group.Trigger && group is PuzzlePopGroupAllColor) //的确，这个逻辑又被写了一次，和被触发消除的all消除条件一模一样
            || isMergingItem || method.HasPlayedHighlightEffect)  
        {
            playPopEffect = false;
        }

        if (playPopEffect)
        {
            GamePuzzleEffect.PlayHighlightEffect(NodeInstance);
        }
        // The full pop plays only for normal nodes that are not flying to a target, not merging
        // into an item, whose group allows the pop animation, and whose highlight was played.
        if (NodeInstance.IsNormalNode() && !isTargetNode && !isMergingItem && (group == null || group.NeedPlayPopAnim()) && playPopEffect != false)
        {
            transform.DOScale(sc.EliminateEndScale, sc.EliminateTime).SetEase(sc.EliminateScaleCurve);
            Sequence seq = DOTween.Sequence();
            // The fade waits EliminateDelayBeforeFade and then runs for the rest of EliminateTime,
            // so it ends with the scale tween. For example, 0.4 and 0.1 give a 0.3 s fade ending
            // at 0.4 s.
            Tweener popAlpha = ImageForAni.DOFade(0, sc.EliminateTime - sc.EliminateDelayBeforeFade);
            seq.AppendInterval(sc.EliminateDelayBeforeFade).Append(popAlpha).OnComplete(finishCallBack.Invoke);
        }
        else
        {
            float lockTime = 0f;
            if (isTargetNode)
            {
                lockTime = sc.EliminateTimeForTargetNode;
            }
            else if(isMergingItem)
            {
                lockTime = sc.EliminateTimeForMergeItem;
            }
            else if(!playPopEffect)
            {
                EliminateConfiguration ec = RuntimeSingleton<EliminateConfiguration>.Instance;

                // With the highlight suppressed, both the drop-out start and the die callbacks are
                // held back by the same pop delay.
                _startDropOutDelay = ec.ItemAllEffectProperty.NodePopDelay;
                _dieDelay = _startDropOutDelay;
            }
            if (lockTime != 0)
            {
                // The block is captured now so the timer unlocks the same block even if the node
                // has moved on; a lockTime of 0 skips locking.
                PuzzleBlockInstance block = NodeInstance.StayingBlock;
                block.Lock(true);
                SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(lockTime, () => 
                {
                    block.Lock(false);
                });
            }
            finishCallBack.Invoke();
        }

    }

    /// <summary>
    /// node下落之前
    /// </summary>
    /// <param name="finishCallBack"></param>
    public virtual void OnDropOutStart(Callback finishCallBack)
    {
        // Waits the delay set by PlayPopAnimation, zero unless the highlight was suppressed,
        // before letting the drop begin.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_startDropOutDelay, true, finishCallBack);
    }

    /// <summary>
    /// node落到底，或者被回收掉的回调
    /// </summary>
    /// <param name="finishCallBack"></param>
    public virtual void OnDropOutDone(Callback finishCallBack)
    {
        // Same delay pattern as OnDropOutStart, using _dieDelay.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_dieDelay, true, finishCallBack);
    }

    public void OnLeavingIdle()
    {
        RemoveIndicates();
    }

    public void RemoveIndicates()
    {
    }

    protected virtual void PostUpdate()
    {

    }
    protected virtual bool NeedSetRow()
    {
        return true;
    }

    /// <summary>
    /// Subclasses can opt out through NeedSetRow; otherwise the board view re-parents this node
    /// into its node layer.
    /// </summary>
    public void SetRow()
    {
        if (NeedSetRow())
        {
            var board = NodeInstance.StayingBlock.ParentBoard;
            board.BoardView.SetNodeToNodeLayer(this);
        }
    }

    public virtual void OnMoveStart()
    {

    }
    public virtual void OnMoveDone()
    {
    }

    public virtual void OnLoadToScene()
    {
        SetRow();
    }


    public void PlayHintSwitchNodeAnimation(NodeType item, FastVector2Int dst)
    {
        GameNodeAniSeqManager aniSeqManager = GameMain.GamePuzzleScene.AniSeqManager;
        // A hint already running on this object is left alone rather than restarted.
        if (aniSeqManager.IsPlayingTween(gameObject, GameNodeAniSeqManager.SeqAniType.Hint))
            return;
        SwitchConfiguration SC = RuntimeSingleton<SwitchConfiguration>.Instance;
        // The node nudges toward dst by HintSwitchMoveDistance while, inserted at time 0, it
        // scales up concurrently.
        Vector2 vec = PuzzleDirUtility.ToVector2(PuzzleDirUtility.GetDir(NodeInstance.Coord, dst));
        Vector3 distance = new Vector3(vec.x * SC.HintSwitchMoveDistance, vec.y * SC.HintSwitchMoveDistance, 0);
        Sequence seq = aniSeqManager.GetAnimationSequence(gameObject, GameNodeAniSeqManager.SeqAniType.Hint);
        seq.Append(transform.DOBlendableLocalMoveBy(distance, SC.HintTime).SetEase(SC.HintSwitchMoveCurve));
        seq.Insert(0, transform.DOScale(SC.HintSwitchMaxScale, SC.HintTime).SetEase(SC.HintSwitchScaleCurve));
    }


    /// <summary>
    /// Like the switch hint but tilts instead of moving; returns whether a new hint was started.
    /// </summary>
    public bool PlayHintStaticNodeAnimation(NodeType item)
    {
        GameNodeAniSeqManager aniSeqManager = GameMain.GamePuzzleScene.AniSeqManager;
        if (!aniSeqManager.IsPlayingTween(gameObject, GameNodeAniSeqManager.SeqAniType.Hint))
        {
            SwitchConfiguration SC = RuntimeSingleton<SwitchConfiguration>.Instance;
            Sequence seq = aniSeqManager.GetAnimationSequence(gameObject, GameNodeAniSeqManager.SeqAniType.Hint);
            seq.Append(transform.DOLocalRotate(new Vector3(0, 0, SC.HintStaticMaxRotateAngle), SC.HintTime).SetEase(SC.HintStaticRotateCurve));
            seq.Insert(0, transform.DOScale(SC.HintSwitchMaxScale, SC.HintTime).SetEase(SC.HintSwitchScaleCurve));
            return true;
        }

        return false;
    }

    /// <summary>
    /// 闪烁一下
    /// </summary>
    /// <returns></returns>
    public GameObject PlayIndicateNodeHighLightAnimation()
    {
        return GamePuzzleEffect.PlayIndicateNodeEffect(NodeInstance);
    }

    private void PlayAnimationInWind(InfluenceParam influPara)
    {
        // Only idle nodes with a presentation object sway in wind.
        if (!NodeInstance.IsInState(PuzzleNodeFSM.StateUniqueId.Idle) || _presentationObj == null)
            return;
        DroppingConfiguration DC = RuntimeSingleton<DroppingConfiguration>.Instance;
        float pos, rotation;
        // Move distance and tilt are looked up per node type by its name.
        DC.GetNodeInWindProperty(NodeInstance.Type.ToString(), out pos, out rotation);
        // Direction runs from the wind's source block to this node's block, and the tilt sign is
        // flipped for Right and Up.
        PuzzleScene.PuzzleDir dir = PuzzleDirUtility.GetDir(influPara.InfluSourceBlock, NodeInstance.StayingBlock);
        Vector2 vec = PuzzleDirUtility.ToVector2(dir);
        if (dir == PuzzleScene.PuzzleDir.Right || dir == PuzzleScene.PuzzleDir.Up)
        {
            rotation = -rotation;
        }
        Sequence seq = GameMain.GamePuzzleScene.AniSeqManager.GetAnimationSequence(gameObject, GameNodeAniSeqManager.SeqAniType.Wind);
        seq.Append(transform.DOBlendableLocalMoveBy(vec * pos, DC.NodeAniTime).SetEase(DC.NodeMoveCurve));
        (PresentationObj.transform as RectTransform).ResetPivotInDoTween();
        // Tilt and move start together; the pivot used for the tilt is set back to the centre when
        // it completes.
        seq.Insert(0,PresentationObj.transform.DOBlendableLocalRotateBy(new Vector3(0,0,rotation), DC.NodeAniTime).SetEase(DC.NodeRotateCurve))
            .OnComplete(()=>
        {
            (PresentationObj.transform as RectTransform).SetPivotInDoTween(RectTransformPivotUtility.PivotCenter);
        });
    }

    public virtual float GetDefaultRotation()
    {
        return 0f;
    }

    #region Unused
    public virtual void OnDeadAnimatorStateEnter()
    {

    }

    //交换要执行的所有动画
    public virtual void DoSwitchAnimationStart() { }

    /// <summary>
    /// 双击产生的行为
    /// </summary>
    public virtual void DoDoubleClick(System.Action finishAction)
    {
        if (finishAction == null) { } else
        {
            finishAction.Invoke();
        }
    }
    #endregion

    /// <summary>
    /// 播放动画，提示当前方向不能交换
    /// </summary>
    public virtual void PlayCannotSwitchBounceAnimation(PuzzleScene.PuzzleDir dir)
    {
        SwitchConfiguration SC = RuntimeSingleton<SwitchConfiguration>.Instance;
        Vector3 bounceScale = SC.CannotSwitchBounceScale;
        RectTransform trans = PresentationObj.transform as RectTransform;
        if (dir == PuzzleScene.PuzzleDir.Left || dir == PuzzleScene.PuzzleDir.Right)
        {
            // For horizontal directions the x and y bounce components are swapped, so the squash
            // follows the blocked axis.
            bounceScale = new Vector3(bounceScale.y, bounceScale.x, bounceScale.z);
        }
        if(!IsSpineNode)
        {
            // Maps each direction component from -1..1 to 0..1 as a pivot, e.g. a vector of (1, 0)
            // gives pivot (1, 0.5), anchoring the bounce at that edge.
            Vector2 pivot = (PuzzleDirUtility.ToVector2(dir) + Vector2.one) / 2;
            trans.SetPivotInDoTween(pivot);
        }
        // Restores scale, pivot and position once the bounce finishes.
        Callback cb = () => 
        {
            trans.localScale = Vector3.one;
            trans.ResetPivotInDoTween();
            trans.localPosition = Vector3.zero;
        };
        trans.DOBlendableScaleBy(bounceScale, SC.CannotSwitchBounceTime).SetEase(SC.CannotSwitchBounceCurve)
            .OnComplete(()=>
            {
                cb();
            });
    }


    public virtual void PlayNodeDropOutAnimation(Vector3 target)
    {
        DroppingConfiguration DC = RuntimeSingleton<DroppingConfiguration>.Instance;
        float delay;
        // The delay before the drop-out effect depends on the node type.
        DC.GetNodeDropDelay(NodeInstance.Type, out delay);
        Singleton<UnityTimer>.Instance.StartTimer(delay, true, () =>
        {
            GamePuzzleEffect.PlayNodeDropOutAnimation(target, transform, () => 
            {
                // Once the effect reaches the target, the instance is told its drop-out is done
                // and the counter sound plays.
                NodeInstance.DoDropOutDone(true);
                Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.Match3Counter);
            });
        });
    }
}
