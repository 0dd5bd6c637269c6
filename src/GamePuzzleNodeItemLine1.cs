/*
 * Drives a line booster item that shows its H image when the node type is H1 and its V image
 * otherwise. DoFadeIn sets the canvas alpha to zero, and Update raises it a little each frame.
 * DoPop plays the line light effect and the rocket sound, moves the item to the "LineEff" layer
 * and hides both images before the base pop.
 */
using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GamePuzzleNodeItemLine1 : GamePuzzleNodeItem
{
    public override string ItemName
    {
        get
        {
            return "ItemLine";
        }
    }

    #region Pop

    public GameObject H;
    public GameObject V;

    [SerializeField]
    private CanvasGroup _CanvasGroup;

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        GamePuzzleEffect.PlayLineLightEffect(this);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.RocketExplosion);
        transform.SetParent(GameMain.Instance.GetPopEffLayer("LineEff"), true);
        H.SetActive(false);
        V.SetActive(false);
        base.DoPop(method, finishCallBack);
    }
    #endregion


    public override void DoFadeIn(float duration)
    {
        // The duration is ignored; Update sets the fade speed from BoostEntryFadeInTime.
        _CanvasGroup.alpha = 0f;
    }

    private void Update()
    {

        if (_CanvasGroup.alpha < 1)
        {
            // Step = deltaTime / BoostEntryFadeInTime; with 0.5 s and 0.02 s frames, alpha rises
            // 0.04 per frame and reaches 1 in about 25 frames.
            _CanvasGroup.alpha += 1.0f / RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryFadeInTime * PuzzleTimer.deltaTime;
        }

    }

    public void UpdateImage()
    {
        // Every type other than H1 shows the vertical image.
        bool isHorizontal = NodeInstance.Type == NodeType.H1;
        H.SetActive(isHorizontal);
        V.SetActive(!isHorizontal);
    }

    public override void Reset()
    {
        base.Reset();
        UpdateImage();
        GetComponent<Image>().enabled = false;
    }
}
