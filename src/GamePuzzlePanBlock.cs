/*
 * A board pan cell that picks its edge sprite from a splice index and can flash a highlight image
 * placed in the block upper layer.
 */
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePuzzlePanBlock : MonoBehaviourEx
{
    public GameObject HighlightPrefab;

    public Image Edge;

    public List<Sprite> spliceList = new List<Sprite>();

    private Image _highLight;

    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void Setup(PuzzleBlockInstance blockInstance)
    {
        // The sprite index comes from SpliceUtility using the IsSceneBlock predicate and must fall
        // within spliceList. A null entry hides the edge.
        int index = SpliceUtility.GetSpriteIndex(blockInstance, (block) => block.IsSceneBlock());
        var backImg = spliceList[index];
        Edge.sprite = backImg;
        Edge.enabled = backImg != null;

        SetupHighlightObject();
    }

    private void SetupHighlightObject()
    {
        if (HighlightPrefab != null)
        {
            // The highlight is created as a child to take this pan's position, then moved to
            // BLOCK_UPPER_LAYER. SetParent keeps its world position, so it sits over the pan above
            // the blocks.
            GameObject go = Instantiate(HighlightPrefab, Vector3.zero, Quaternion.identity, transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer(GamePuzzleBoard.BLOCK_UPPER_LAYER));
            _highLight = go.GetComponent<Image>();
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Relies on a highlight created in Setup, which needs HighlightPrefab. Each call shows the
    /// image, tweens its color toward white over HighlightTime, and hides it when the tween
    /// completes.
    /// </summary>
    public void DoHighlight()
    {
        if (!_highLight.gameObject.activeSelf)
        {
            _highLight.gameObject.SetActive(true);
        }

        var configration = RuntimeSingleton<SwitchConfiguration>.Instance;
        _highLight.DOBlendableColor(Color.white, configration.HighlightTime)
            .SetEase(configration.ExtraImageAlphaCurve)
            .OnComplete(() => { _highLight.gameObject.SetActive(false); });
    }
}
