/*
 * Controls a paper-plane piece from spawn to impact. CreatePlane loads the "Plane" object, puts it
 * on the shadow layer at the start node's position and returns its GamePlane component. Setup then
 * fixes the plane's start angle and hides the Spine renderer. StartFly, which reads that angle,
 * launches the plane at a target block, swaps the static image for the looping Spine flight
 * animation and keeps the spawned trail effect. PlayPopEffect later plays the hit sound and effect
 * and unloads both that trail and the plane.
 */
using PelviRio;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GamePlane : MonoBehaviour
{
    public SkeletonAnimation SkeletonAni;
    public Renderer SpineRender;

    private const string PLANE_NAME = "Plane";
    
    [SerializeField]
    private Image _planeImage;

    private float _startAngle;
    private GameObject _trailEffect;

    public static GamePlane CreatePlane(GamePuzzleNode startNode)
    {
        GameObject planeInstance = GameMain.Instance.LoadObject(PLANE_NAME);
        planeInstance.transform.SetParent(GameMain.Instance.ShadowLayer);
        PuzzleShadowHelper.SetPuzzleShadowLayer(planeInstance);
        planeInstance.transform.localScale = Vector3.one;
        planeInstance.transform.position = startNode.transform.position;
        planeInstance.transform.localRotation=Quaternion.identity;
        GamePlane plane = planeInstance.GetComponent<GamePlane>();
        return plane;
    }

    public void Setup(int index, int directionCount)
    {
        // Picks one of four right-angle headings by index, e.g. index 5 with directionCount 4
        // gives 1 * 90 = 90; a directionCount of zero throws DivideByZeroException.
        _startAngle = (index % directionCount) * 90;
        SpineRender.enabled = false;
    }

    public void MarkTargetHint(PuzzleBlockInstance block)
    {
        // The hint plays only after the configured HitTargetHintDelay has passed.
        UnityTimer.Instance.StartTimer(EliminateConfiguration.Instance.HitTargetHintDelay, () =>
          {
              GameCrossItemAnimationHelp.PlayPlaneTargetHint(block);
          });
    }

    public void StartFly(PuzzleBlockInstance targetBlock,Action finish)
    {
        float angle=EliminateConfiguration.Instance.OriginalAngle + _startAngle;
        // Wraps the heading into (-180, 180], e.g. OriginalAngle 135 plus 90 gives 225, stored as
        // -135; the launch effect below uses the unwrapped sum minus 90.
        if (angle > 180) angle -= 360;
        GameCrossItemAnimationHelp.DoPlaneFly(gameObject,targetBlock.SceneBlock.transform, angle, finish.Invoke);
        GamePuzzleEffect.PlayFlightLaunchScaleEffect(_planeImage, EliminateConfiguration.Instance.OriginalAngle+ _startAngle - 90);
        _trailEffect = GamePuzzleEffect.PlayFlightTrailEffect(transform,transform.parent);
        _planeImage.enabled = false;
        SpineRender.enabled = true;
        SkeletonAni.AnimationState.SetAnimation(0, "fei", true);
    }
    
    public void PlayPopEffect()
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.PaperPlaneHit);
        GamePuzzleEffect.PlayFlightHitTargetEffect(transform, transform.parent);
        // The trail is a separate object under the parent, so it needs its own unload alongside
        // the plane.
        GameMain.UnloadObject(_trailEffect);
        GameMain.UnloadObject(gameObject);
    }

}
