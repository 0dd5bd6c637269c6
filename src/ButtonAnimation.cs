/*
 * Gives a button a press-and-release scale animation and plays a click sound. Start records the
 * original scale and the size and local position of each raycast rect. Pointer down shrinks the
 * object to 85% of that scale and grows each raycast rect by the inverse factor. Pointer up tweens
 * all of them back on the shared curve. Start must run before any press, since both handlers read
 * the recorded arrays.
 */
using Garvora.Construct;
using DG.Tweening;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Button MyButton;

    private Vector3 scaleOriginal;

    /// <summary>
    /// Pressed scale factor; the raycast rects are divided by it, so a 100x40 rect becomes about
    /// 117.6x47.1 while pressed.
    /// </summary>
    private const float PressToScale = 0.85f;
    private const float ScaleDurationPress = 0.15f;
    private const float ScaleDurationUnPress = 0.25f;

    public RectTransform[] rayCastObjs;
    //rayCast Original collider size 
    private Vector2[] rayCastSize;
    /// <summary>
    /// Original local positions, indexed the same as rayCastObjs and rayCastSize.
    /// </summary>
    private Vector3[] rayCastPos;
    public WwiseAudioManager.EventType ClickEvent = WwiseAudioManager.EventType.UINormalButtonClick;
    
    public string AudioPath;

    void Start()
    {
        // Recorded once, so each press and release scales relative to this value rather than
        // compounding.
        scaleOriginal = transform.localScale;
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = false;
        }


        // An empty inspector array falls back to every RaycastEx found under this object.
        if (rayCastObjs.Length == 0)
        {
            RaycastEx[] raycastEx = GetComponentsInChildren<RaycastEx>();
            rayCastObjs = new RectTransform[raycastEx.Length];
            for (int i = 0; i < rayCastObjs.Length; i++)
            {
                rayCastObjs[i] = raycastEx[i].rectTransform;
            }
        }

        rayCastSize = new Vector2[rayCastObjs.Length];
        rayCastPos = new Vector3[rayCastObjs.Length];
        for (int i = 0; i < rayCastObjs.Length; i++)
        {
            rayCastSize[i] = rayCastObjs[i].sizeDelta;
            rayCastPos[i] = rayCastObjs[i].localPosition;
        }

        if (MyButton == null)
        {
            MyButton = GetComponent<Button>();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (MyButton != null && MyButton.interactable)
        {
            // Stops running tweens without completing them, so a new press starts from the current
            // scale instead of jumping.
            transform.DOKill(false);
            transform.DOScale(scaleOriginal * PressToScale, ScaleDurationPress).SetEase(Ease.InOutCubic);

            for (int i = 0; i < rayCastObjs.Length; i++)
            {
                rayCastObjs[i].DOKill(false);
                rayCastObjs[i].transform.DOKill(false);
                rayCastObjs[i].DOSizeDelta(rayCastSize[i] / PressToScale, ScaleDurationPress).SetEase(Ease.InOutCubic); ;
                // Position is scaled by the same inverse factor, keeping each rect's offset in
                // line with its enlarged size.
                rayCastObjs[i].transform.DOLocalMove(rayCastPos[i] / PressToScale, ScaleDurationPress).SetEase(Ease.InOutCubic);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (MyButton != null && MyButton.interactable)
        {
            transform.DOKill(false);
            // Release uses the shared curve from CurveManager, which must exist when the pointer
            // is lifted.
            transform.DOScale(scaleOriginal, ScaleDurationUnPress).SetEase(CurveManager.Instance.CommonBtnAnim);

            for (int i = 0; i < rayCastObjs.Length; i++)
            {

                rayCastObjs[i].DOKill(false);
                rayCastObjs[i].transform.DOKill(false);
                rayCastObjs[i].DOSizeDelta(rayCastSize[i], ScaleDurationUnPress).SetEase(CurveManager.Instance.CommonBtnAnim);
                rayCastObjs[i].transform.DOLocalMove(rayCastPos[i], ScaleDurationUnPress).SetEase(CurveManager.Instance.CommonBtnAnim);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (string.IsNullOrEmpty(AudioPath))
        {
            WwiseAudioManager.Instance.PostEvent(ClickEvent);
        }
        // Forwards the click only when MyButton lives on another object, since a Button here
        // already gets the click itself.
        if (MyButton != null && GetComponent<UnityEngine.UI.Button>() == null) {
            MyButton.OnPointerClick(eventData);
        }
    }
}
