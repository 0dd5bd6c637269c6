using UnityEngine.UI;
using PelviRio;
using UnityEngine;

/// <summary>
/// Handles a chain state drawn with spine. Its remaining life selects the idle, click and pop
/// animations through index life - 1, and a life of zero or less unloads it through OnDead. On
/// Reset and every frame, the spine material's alpha follows the pan canvas group alpha. Pop resets
/// to the new life first, so its one-shot pop animation replaces the idle loop that Reset set.
/// </summary>
public class GameStateChain : GamePuzzleState
{
    /// <summary>
    /// The last life given to Reset; DoInfluenceAni reads it, and while it is -1 no click animation
    /// plays.
    /// </summary>
    private int hp = -1;

    public GameObject ShowObj;
    public string[] IdleAniName;
    public string[] ClickAniName;
    public string[] PopAniName;
    public Spine.Unity.SkeletonAnimation _skeletonAni;
    [SerializeField]
    private Renderer _SpinRender = null;

    public override void Reset(int life)
    {
        if (life > 0)
        {
            int index = life - 1;
            if (index < IdleAniName.Length)
            {
                _skeletonAni.AnimationState.SetAnimation(0, IdleAniName[index], true);
            }
        }
        else
        {
            OnDead();
        }
        hp = life;
        // Setting sharedMaterial changes every renderer that shares that material, not just this
        // chain.
        _SpinRender.sharedMaterial.color = new Color(1, 1, 1, GameMain.GamePuzzleScene.PanCanvsGroup.alpha);
    }

    private void Update()
    {
        _SpinRender.sharedMaterial.color = new Color(1, 1, 1, GameMain.GamePuzzleScene.PanCanvsGroup.alpha);
    }

    #region Pop

    public override void Pop(int param, System.Action popFinish)
    {
        int lastHp = param;
        GamePuzzleEffect.PlayChainEffect(this, lastHp);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ChainPop);
        // Reset runs first; if lastHp is 0 or less it calls OnDead, and index -1 then skips the
        // pop animation.
        Reset(lastHp);
        int index = lastHp - 1;
        if (index >= 0 && index < PopAniName.Length)
        {
            _skeletonAni.AnimationState.SetAnimation(0, PopAniName[index], false);
        }
    }
    #endregion

    #region InfluenceAni
    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        // Hint plays the click animation without sound, while Click and Wind also post the chain
        // sound.
        if (influPara.InfluType == InfluenceType.Click || influPara.InfluType == InfluenceType.Hint || influPara.InfluType == InfluenceType.Wind)
        {
            if (influPara.InfluType == InfluenceType.Click || influPara.InfluType == InfluenceType.Wind)
            {
                Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ClickChain);
            }
            int index = hp - 1;
            if (index >= 0 && index < ClickAniName.Length)
            {
                _skeletonAni.AnimationState.SetAnimation(0, ClickAniName[index], false);
            }
        }
    }
    #endregion

    public override void SetSortLayer(int order)
    {
        base.SetSortLayer(order);
        _SpinRender.sortingOrder = order;
    }
}
