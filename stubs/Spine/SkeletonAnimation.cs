// Stand-in for spine-unity's SkeletonAnimation and SkeletonDataAsset (Spine.Unity), with the members this game's own Spine build adds (Restart, IsPlaying, GetPlayTime, GetDuration, OnComplete); spine-unity is not available here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    // The skeleton's data as far as it is played here: the host fills in each animation's length in seconds.
    public class SkeletonDataAsset : ScriptableObject
    {
        public Dictionary<string, float> animationDurations = new Dictionary<string, float>();
    }

    // Plays its tracks in Update (or when the caller drives Update(float) itself); nothing is drawn.
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        [SerializeField] string _animationName;

        // Called once when the animation on track 0 next completes; set it again for the next one.
        [NonSerialized] public Action OnComplete;

        // The runtime state belongs to the component that built it, so a clone that copied the reference builds its own.
        sealed class Playback
        {
            public SkeletonAnimation owner;
            public Skeleton skeleton;
            public Spine.AnimationState state;
        }

        [NonSerialized] Playback playback;

        Spine.AnimationState state => playback != null && ReferenceEquals(playback.owner, this) ? playback.state : null;

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                Initialize(false);
                return playback.skeleton;
            }
        }

        public string AnimationName
        {
            get
            {
                if (state == null) return _animationName;
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (state != null && value == _animationName && state.GetCurrent(0) != null) return;
                _animationName = value;
                if (state == null) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        public bool IsPlaying
        {
            get
            {
                TrackEntry entry = state?.GetCurrent(0);
                return entry != null && (entry.Loop || entry.TrackTime < entry.Animation.Duration);
            }
        }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            var data = new AnimationStateData(skeletonDataAsset != null ? skeletonDataAsset.animationDurations : null);
            playback = new Playback { owner = this, skeleton = new Skeleton(), state = new Spine.AnimationState(data) };
            playback.state.Complete += TrackComplete;
            if (!string.IsNullOrEmpty(_animationName)) playback.state.SetAnimation(0, _animationName, loop);
        }

        public void Restart()
        {
            Initialize(false);
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        public float GetPlayTime() => state?.GetCurrent(0)?.TrackTime ?? 0f;

        public float GetDuration() => state?.GetCurrent(0)?.Animation.Duration ?? 0f;

        void Awake() => Initialize(false);

        public void Update() => Update(Time.deltaTime);

        public void Update(float deltaTime)
        {
            Initialize(false);
            state.Update(deltaTime);
        }

        public void LateUpdate()
        {
        }

        void TrackComplete(TrackEntry entry)
        {
            if (entry.trackIndex != 0 || OnComplete == null) return;
            Action callback = OnComplete;
            OnComplete = null;
            callback();
        }
    }
}
