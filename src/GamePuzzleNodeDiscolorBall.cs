/*
 * Runs a ball node that changes colour. Its sprite is taken from ShowImages, indexed by the node's
 * current value. OnColorChange plays a colour effect at once and swaps the sprite after
 * ChangeColorDelay. When the node drops out toward a game target, the target's icon replaces the
 * sprite first.
 */
using PelviRio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class GamePuzzleNodeDiscolorBall : GamePuzzleNode
{
    /// <summary>
    /// Entries are indexed by casting a NodeValue to int, so their order must follow that enum.
    /// </summary>
    private static readonly string[] EFFECT_NAMES = new string[]
    { "FX_DiscolorBall_Cyan", "FX_DiscolorBall_Yellow", "FX_DiscolorBall_Green", "FX_DiscolorBall_Blue", "FX_DiscolorBall_Red", "FX_DiscolorBall_Purple",};
    public Sprite[] ShowImages;

    public float EffectTime = 1f;
    public float ChangeColorDelay = 1f;

    public override void Reset()
    {
        base.Reset();
        ChangeColor();
    }

    public override void OnDropOutStart(Callback finishCallBack)
    {
        GameTargetType targetType = TargetToNodeTypeConfiguration.GetTargetType(NodeInstance);
        if (targetType != GameTargetType.None)
        {
            var targetIconPath = UIUtilityManager.GetTargetPicPath(targetType);
            // The icon is taken from the Image component on a prefab loaded from Resources, not
            // from a sprite asset.
            Sprite tSprite = Resources.Load<GameObject>(targetIconPath).GetComponent<Image>().sprite;
            ImageForAni.sprite = tSprite;
        }

        base.OnDropOutStart(finishCallBack);
    }
    public void OnColorChange(NodeValue effectColor)
    {
        GameObject eff = GamePuzzleEffect.PlayEffect(EFFECT_NAMES[(int)effectColor], transform, transform.position, EffectTime);
        DiscolorBallEfcUVOffsetReset discolorBallEfc = eff.GetComponent<DiscolorBallEfcUVOffsetReset>();
        if (discolorBallEfc != null)
        {
            discolorBallEfc.DoReset();
        }

        // ChangeColor reads NodeInstance.Value when the timer fires, so the sprite shows the value
        // held at that moment.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(ChangeColorDelay, () =>
        {
            ChangeColor();
        });
    }

    private void ChangeColor()
    {
        ImageForAni.sprite = ShowImages[(int)NodeInstance.Value];
    }
}
