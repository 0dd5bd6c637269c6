/*
 * Shows the drop-in effect that matches a block's first drop-in direction. It keeps that effect's
 * tint alpha in step with the puzzle pan's fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBlockDropCollect : MonoBehaviour
{
    [SerializeField] private ParticleSystemRenderer _effectForUp;
    [SerializeField] private ParticleSystemRenderer _effectForDown;
    [SerializeField] private ParticleSystemRenderer _effectForLeft;
    [SerializeField] private ParticleSystemRenderer _effectForRight;

    private ParticleSystemRenderer _effect;

    /// <summary>
    /// DropInPriority must be non-empty. At most one of the four renderers is active afterwards.
    /// For a direction other than Up, Down, Left or Right, all four are hidden and _effect is left
    /// as it was.
    /// </summary>
    public void Init(PuzzleBlockInstance block)
    {
        Dictionary<PuzzleScene.PuzzleDir, ParticleSystemRenderer> dirRenderDic = new Dictionary<PuzzleScene.PuzzleDir, ParticleSystemRenderer>();
        dirRenderDic.Add(PuzzleScene.PuzzleDir.Up, _effectForUp);
        dirRenderDic.Add(PuzzleScene.PuzzleDir.Down, _effectForDown);
        dirRenderDic.Add(PuzzleScene.PuzzleDir.Left, _effectForLeft);
        dirRenderDic.Add(PuzzleScene.PuzzleDir.Right, _effectForRight);

        foreach (var item in dirRenderDic)
        {
            if (item.Key == block.DropNodeFinder.DropInPriority[0].Dir)
            {
                item.Value.gameObject.SetActive(true);
                _effect = item.Value;
            }
            else
            {
                item.Value.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        if (_effect != null)
        {
            // This writes the shared material, so every renderer using that material gets the same
            // alpha.
            _effect.sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, GameMain.GamePuzzleScene.PanCanvsGroup.alpha));
        }
        
    }
}
