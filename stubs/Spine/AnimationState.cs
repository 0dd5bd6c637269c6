// Stand-in for the Spine runtime's animation classes (Spine.AnimationState, TrackEntry, Animation, Skeleton); the Spine runtime is not available here.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }

        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    /// <summary>
    /// Empty here; Spine's Event carries the event's data, time and its int, float and string
    /// values.
    /// </summary>
    public class Event
    {
    }

    public class Skeleton
    {
        public float a = 1f;
    }

    // Holds the animation lengths of one skeleton; a name it does not know plays as a blank animation of length 0.
    public class AnimationStateData
    {
        internal readonly Dictionary<string, float> durations;

        internal AnimationStateData(Dictionary<string, float> durations)
        {
            this.durations = durations ?? new Dictionary<string, float>();
        }

        /// <summary>
        /// A name with no entry gives a blank animation instead of failing; Spine's SetAnimation
        /// throws an ArgumentException for an animation it cannot find.
        /// </summary>
        internal Animation FindAnimation(string name) =>
            new Animation(name, durations.TryGetValue(name, out float d) ? d : 0f);
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        internal int trackIndex;
        internal bool completed;

        public event AnimationState.TrackEntryDelegate Complete, End;

        internal void OnComplete() => Complete?.Invoke(this);

        internal void OnEnd() => End?.Invoke(this);
    }

    // Tracks advance on Update; Complete fires when an animation reaches its end (each loop when looping),
    // End when its entry is replaced.
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete, End;

        readonly AnimationStateData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry old = tracks[trackIndex];
            var entry = new TrackEntry { Animation = data.FindAnimation(animationName), Loop = loop, trackIndex = trackIndex };
            tracks[trackIndex] = entry;
            if (old != null)
            {
                old.OnEnd();
                End?.Invoke(old);
            }
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public void ClearTrack(int trackIndex)
        {
            TrackEntry old = GetCurrent(trackIndex);
            if (old == null) return;
            tracks[trackIndex] = null;
            old.OnEnd();
            End?.Invoke(old);
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                float last = entry.TrackTime, d = entry.Animation.Duration;
                entry.TrackTime += delta;
                bool complete = entry.Loop && d > 0f
                    ? (int)(entry.TrackTime / d) > (int)(last / d)
                    : !entry.completed && entry.TrackTime >= d;
                if (!complete) continue;
                entry.completed = true;
                entry.OnComplete();
                Complete?.Invoke(entry);
            }
        }
    }
}
