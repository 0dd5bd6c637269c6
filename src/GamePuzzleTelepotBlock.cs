/*
 * Drives one teleporter end. Setup picks the entry or exit effect, caches its renderers and
 * rotates it to face its direction. Update rescales the renderers' tint alpha by the pan's fade,
 * and PlayTeleportingFX plays the entering or leaving particles.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class GamePuzzleTelepotBlock : MonoBehaviourEx
{
    public GameObject FXIn;
    public GameObject FXOut;
    public ParticleSystem FXComing;
    public ParticleSystem FXOuting;

    /// <summary>
    /// Base alpha for each renderer, in the GetComponentsInChildren order of FXIn or FXOut. Each
    /// list needs at least as many entries as its effect has renderers.
    /// </summary>
    public List<float> InColorList = new List<float>();
    public List<float> OutColorList = new List<float>();

    private Renderer[] _render;
    private bool _isIn;
    private float _lastAlpha = -1f;

    public void Setup(bool IsIn, PuzzleScene.PuzzleDir dir)
    {
        _isIn = IsIn;
        // -1 lies outside the CanvasGroup alpha range of 0 to 1, so the first Update always
        // applies the alpha.
        _lastAlpha = -1f;
        FXIn.SetActive(IsIn);
        FXOut.SetActive(!IsIn);

        if (IsIn)
        {
            _render = FXIn.GetComponentsInChildren<Renderer>();
            Rotate(FXIn, dir);
        }
        else
        {
            _render = FXOut.GetComponentsInChildren<Renderer>();
            // The exit effect faces the opposite way to the given direction.
            Rotate(FXOut, PuzzleDirUtility.GetOppositeDir(dir));
        }
    }

    void Rotate(GameObject teleObject, PuzzleScene.PuzzleDir dir)
    {
        // Down keeps the current rotation; Up turns 180 degrees, Left -90 and Right 90. Any other
        // direction only logs an error.
        switch (dir)
        {
            case PuzzleScene.PuzzleDir.Up:
                teleObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
                break;

            case PuzzleScene.PuzzleDir.Left:
                teleObject.transform.localRotation = Quaternion.Euler(0, 0, -90);
                break;

            case PuzzleScene.PuzzleDir.Right:
                teleObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
                break;

            case PuzzleScene.PuzzleDir.Down:
                break;

            default:
                GameDebug.LogError("The block a teleport lay in does not has a legal direction");
                break;
        }
    }

    void Update()
    {
        //淡入
        if (_render != null && GameMain.GamePuzzleScene.PanCanvsGroup.alpha != _lastAlpha)
        {
            _lastAlpha = GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
            for (int i = 0; i < _render.Length; i++)
            {
                // Alpha is recomputed from the base list each time rather than from the material's
                // current value, so repeated fades do not compound.
                var color = _render[i].sharedMaterial.GetColor("_TintColor");
 
                if (_isIn)
                {
                    color.a = InColorList[i] * GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
                }
                else
                {
                    color.a = OutColorList[i] * GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
                }
                _render[i].sharedMaterial.SetColor("_TintColor", color);
            }
        }
    }

    public void PlayTeleportingFX(bool isIn)
    {
        if (isIn)
        {
            FXComing.Play();
        }
        else
        {
            FXOuting.Play();
        }
    }
}
