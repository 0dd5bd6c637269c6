using PelviRio;
using UnityEngine;

/// <summary>
/// Handles an HP node drawn with a spine skeleton. The idle, pop and click animations are chosen
/// from arrays indexed by HitPoint - 1. SetHPScene waits PopAnimationTimer so the pop animation can
/// play before the idle loop for the new HP replaces it. While the pan canvas group is not fully
/// opaque, the skeleton copies its alpha; after DoFadeIn and once the pan is opaque, the skeleton
/// fades itself up to 1. Reset starts the skeleton transparent at sorting order 1, and DoPop raises
/// the order to 101.
/// </summary>
public class GamePuzzleNodeNut : GamePuzzleHPNode
{
    private bool _beginNutFadeIn;

    public GameObject ShowObj;
    public string[] IdleAniName;
    public string[] PopAniName;
    public string[] ClickAniName;
    public Spine.Unity.SkeletonAnimation SkeletonAni;
    public float PopAnimationTimer = 0.666f;

    /// <summary>
    /// Starts at -1 so the first SetHPScene call always applies an idle animation; later calls with
    /// unchanged HP do nothing.
    /// </summary>
    protected int MLastHp = -1;

    public override void SetHPScene()
    {
        Singleton<UnityTimer>.Instance.StartTimer(PopAnimationTimer, () =>
        {
            // Checked inside the callback because it runs PopAnimationTimer seconds after the
            // call.
            if (NodeInstance != null && MLastHp != NodeInstance.HitPoint)
            {
                // HitPoint 3 selects IdleAniName[2]; an HP outside the array keeps the current
                // animation but still updates MLastHp.
                int Index = NodeInstance.HitPoint - 1;
                if (Index >= 0 && Index < IdleAniName.Length)
                {
                    SkeletonAni.AnimationState.SetAnimation(0, IdleAniName[Index], true);
                    SkeletonAni.loop = true;
                }
                MLastHp = NodeInstance.HitPoint;
            }

        });
            
    }
    public override void Reset()
    {
        _beginNutFadeIn = false;
        base.Reset();
        IsSpineNode = true;
        if (SkeletonAni != null)
        {
            // Starts fully transparent; Update raises the alpha afterwards.
            SkeletonAni.skeleton.a = 0.0f;
            // Unlike the other lookups this one has no range check, so HitPoint must be from 1 to
            // IdleAniName.Length.
            SkeletonAni.AnimationName = IdleAniName[NodeInstance.HitPoint - 1];
            SkeletonAni.loop = true;

            SkeletonAni.Restart();
        }
        // Order 1 undoes the 101 that DoPop sets.
        SkeletonAni.GetComponent<Renderer>().sortingOrder = 1;
        PuzzleShadowHelper.ResetPuzzleLayer(this.gameObject);
    }

    /// <summary>
    /// 覆盖前面给的透明度
    /// </summary>
    /// <param name="duration"></param>
    public override void DoFadeIn(float duration)
    {
        _beginNutFadeIn = true;
    }

    private void Update()
    {
        if (SkeletonAni != null)
        {
            // While the pan is fading, the skeleton follows it exactly and skips its own fade.
            if (GameMain.GamePuzzleScene.PanCanvsGroup.alpha != 1)
            {
                SkeletonAni.skeleton.a = GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
                return;
            }

            if (_beginNutFadeIn)
            {
                BeginFadeIn();
            }
        }
    }

    private void BeginFadeIn()
    {
        if (SkeletonAni.skeleton.a < 1.0f)
        {

            // Step = deltaTime / AlphaFadeInDuration; with 0.5 s and 0.02 s frames, alpha rises
            // 0.04 per frame.
            float dalta = UnityEngine.Time.deltaTime / RuntimeSingleton<DroppingConfiguration>.Instance.AlphaFadeInDuration;

            float result = SkeletonAni.skeleton.a + dalta;

            // Caps at 1 instead of overshooting.
            if (result > 1.0f)
            {
                SkeletonAni.skeleton.a = 1.0f;

            }
            else
            {
                SkeletonAni.skeleton.a += dalta;
            }
        }
        else
        {
            SkeletonAni.skeleton.a = 1.0f;
        }
    }

    protected override void OnHPDown()
    {
        base.OnHPDown();
        // Picks the pop animation for the current HitPoint; an out-of-range index plays nothing.
        int Index = NodeInstance.HitPoint - 1;
        if (Index >= 0 && Index < PopAniName.Length)
        {
            SkeletonAni.AnimationState.SetAnimation(0, PopAniName[Index], false);
        }
    }

    public override void SetPositionZ()
    {
        // Z = board cells minus block index; on a 9×9 board, block 10 gets z 71, so lower indices
        // sit at larger z.
        int length = NodeInstance.StayingBlock.ParentBoard.Width * NodeInstance.StayingBlock.ParentBoard.Height;
        int thisBlockIndex = length - (NodeInstance.StayingBlock.Index);
        ShowObj.transform.localPosition = new Vector3(0,0, thisBlockIndex);
    }

    #region Pop

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        // Raised before the pop animation starts so it draws above neighbours at order 1.
        SkeletonAni.GetComponent<Renderer>().sortingOrder = 101;
        OnHPDown();
        base.DoPop(method, finishCallBack);
    }
    #endregion

    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        // Click and Wind play a sound and the click animation for the current HP; other influence
        // types are ignored.
        if (influPara.InfluType == InfluenceType.Click ||
            influPara.InfluType == InfluenceType.Wind)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(ClickEvent);
            int Index = NodeInstance.HitPoint - 1;
            if (Index >= 0 && Index < ClickAniName.Length)
            {
                SkeletonAni.AnimationState.SetAnimation(0, ClickAniName[Index], false);
            }
        }

    }
}
