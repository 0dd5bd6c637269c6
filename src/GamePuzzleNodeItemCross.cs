/*
 * Drives a board item built from one or more plane objects, with the count set by PlaneCount.
 * Awake records each plane's starting local position and rotation and caches its spine animation
 * and renderer. Reset puts the planes back, shows their static images, hides the spine renderers
 * and rebuilds _planes. ShowAsMerge turns the animator off for the merge time and a timer turns it
 * back on. DoPop plays the "yubei" spine animation on every plane, moves the item to the
 * "MergedEff" layer and calls the finish callback after _startDropOutDelay. Awake must run before
 * Reset, because Reset reads the arrays that Awake fills.
 */
using System.Collections.Generic;

using PelviRio;
using UnityEngine;
using UnityEngine.UI;

public class GamePuzzleNodeItemCross : GamePuzzleNodeItem
{
    /// <summary>
    /// Subclasses replace this through PlaneCount; items needs at least that many entries, since
    /// Awake and Reset index items[0] to items[PlaneCount - 1].
    /// </summary>
    private const int PLANE_COUNT = 1;

    public GameObject[] items;

    protected const string PLANE_NAME = "Plane";

    /// <summary>
    /// Indexed by plane number and sized to PlaneCount in Awake, in the same order as items.
    /// </summary>
    protected Vector3[] _orignalPositons;
    protected Quaternion[] _orignalRotations;

    protected Renderer[] _spineRenderers;
    protected Spine.Unity.SkeletonAnimation[] _spineAnis;

    protected List<Vector3> _pointList = new List<Vector3>();

    protected List<GameObject> _planes = new List<GameObject>();

    protected Animator _cachedAnimator;
    /// <summary>
    /// True from ShowAsMerge until its timer fires; while it is set, Reset leaves the animator off.
    /// </summary>
    protected bool _showMerging;

    protected PuzzlePopGroup _popGroup;

    protected int _planeAniCount;

    protected virtual int PlaneCount { get { return PLANE_COUNT; } }

    public override string ItemName
    {
        get
        {
            return "ItemCross";
        }
    }

    public override void Reset()
    {
        base.Reset();

        // _planes is refilled in items order, so its index i matches _spineRenderers[i] and
        // _spineAnis[i] in DoFlyPrepareEffect.
        _planes.Clear();
        for (int i = 0; i < PlaneCount; ++i)
        {
            items[i].transform.localPosition = _orignalPositons[i];
            items[i].transform.localRotation = _orignalRotations[i];
            var image = items[i].GetComponentInChildren<Image>();
            image.enabled = true;
            _spineRenderers[i].enabled = false;
            image.transform.localRotation = Quaternion.Euler(0, 0, 0);
            _planes.Add(items[i]);
        }

        // During a merge, the ShowAsMerge timer re-enables the animator instead.
        if (!_showMerging)
            _cachedAnimator.enabled = true;
    }

    protected override void Awake()
    {
        base.Awake();
        _orignalPositons = new Vector3[PlaneCount];
        _orignalRotations = new Quaternion[PlaneCount];
        _spineAnis = new Spine.Unity.SkeletonAnimation[PlaneCount];
        _spineRenderers = new Renderer[PlaneCount];
        for (int i = 0; i < PlaneCount; ++i)
        {
            _orignalPositons[i] = items[i].transform.localPosition;
            _orignalRotations[i] = items[i].transform.localRotation;
            GamePlane plane = items[i].GetComponent<GamePlane>();
            _spineAnis[i] = plane.SkeletonAni;
            _spineRenderers[i] = plane.SpineRender;
        }

        // Only the first Animator found under PresentationObj is controlled.
        _cachedAnimator = PresentationObj.transform.GetComponentInChildren<Animator>();
    }

    public override float ShowAsMerge()
    {
        base.ShowAsMerge();
        _cachedAnimator.enabled = false;
        _showMerging = true;
        var config = RuntimeSingleton<SwitchConfiguration>.Instance;
        // Waits for both merge phases plus 0.1 s; with 0.3 and 0.2 the timer fires after 0.6 s,
        // and the same sum is returned so the caller can wait as long.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(config.MergeTimeFromStartToMax + config.MergeTimeFromMaxToOne + 0.1f,
            () =>
            {
                _cachedAnimator.enabled = true;
                _showMerging = false;
            });
        return config.MergeTimeFromStartToMax + config.MergeTimeFromMaxToOne + 0.1f;
    }

    public override void DoPop(PuzzlePoppingMethod method, System.Action finishCallBack)
    {
        PlayFlyPrepareSound();
        DoFlyPrepareEffect();

        _dieDelay = 0f;
        // The base pop gets an empty callback; the real finishCallBack runs from the timer below
        // after _startDropOutDelay.
        base.DoPop(method, () => { });
        transform.SetParent(GameMain.Instance.GetPopEffLayer("MergedEff"), true);
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_startDropOutDelay, 
            delegate ()
            {
                finishCallBack();
            } );
    }

    protected virtual void PlayFlyPrepareSound()
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.PaperPlaneFly);
    }

    protected void DoFlyPrepareEffect()
    {
        // The animator stays off here until Reset or the ShowAsMerge timer enables it again.
        _cachedAnimator.enabled = false;

        for (int i = 0; i < _planes.Count; ++i)
        {
            var image = _planes[i].GetComponentInChildren<Image>();
            image.enabled = false;
            // Swaps each static image for its spine renderer; false plays "yubei" once without
            // looping.
            _spineRenderers[i].enabled = true;
            _spineAnis[i].AnimationState.SetAnimation(0, "yubei", false);
        }

        // The effect is anchored on the first plane, so _planes must be non-empty, which holds
        // once Reset has run.
        GamePuzzleEffect.PlayFlightStartEffect(_planes[0].transform, transform.parent, NodeInstance);
    }
}
