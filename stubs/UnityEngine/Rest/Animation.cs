// Stand-in for Unity's animation types (Animator, AnimatorStateInfo, RuntimeAnimatorController, AnimationClip, StateMachineBehaviour, Animation, AnimationState) (engine not available here): no poses are computed, but played states keep time with the player loop and end after their clip's length.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public bool isLooping { get; set; }
    }

    // The host fills animationClips: each clip names one state of layer 0 and gives its length; the first one is the default state.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Never invoked here, unlike Unity, which calls it on entering a state.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        private bool _started;
        private int _hash;
        private AnimationClip _clip;
        private float _normalizedTime;
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        static Animator()
        {
            EngineLoop.Updating += () =>
            {
                foreach (Animator a in FindObjectsOfType<Animator>())
                    if (a.isActiveAndEnabled) a.Update(Time.deltaTime);
            };
        }

        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        /// <summary>
        /// layerIndex is ignored; any state found among the controller's clips counts.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) => FindClip(stateID) != null;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            EnsureStarted();
            AnimationClip clip = FindClip(stateNameHash);
            int hash = clip != null ? StringToHash(clip.name) : stateNameHash;
            if (float.IsNegativeInfinity(normalizedTime))
                normalizedTime = hash == _hash ? _normalizedTime : 0f;
            _hash = hash;
            _clip = clip;
            _normalizedTime = normalizedTime;
        }

        /// <summary>
        /// Jumps to the state at once; the transition duration is ignored, where Unity blends over
        /// it.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
            => Play(stateName, layer, normalizedTimeOffset);

        /// <summary>
        /// fixedTransitionDuration is ignored; the offset in seconds becomes normalized time by
        /// dividing by the clip length, e.g. 0.5 s on a 2 s clip starts at 0.25.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f)
        {
            AnimationClip clip = FindClip(StringToHash(stateName));
            Play(stateName, layer, clip != null && clip.length > 0f ? fixedTimeOffset / clip.length : 0f);
        }

        /// <summary>
        /// Parameters are only stored; no transition reads them, so triggers and floats never
        /// change the state, unlike Unity's state machine.
        /// </summary>
        public void SetTrigger(string name) => _parameters[name] = true;

        public void SetFloat(string name, float value) => _parameters[name] = value;

        public void Update(float deltaTime)
        {
            EnsureStarted();
            if (_hash == 0 && _clip == null) return;
            float step = deltaTime * speed;
            if (_clip != null && _clip.length > 0f) _normalizedTime += step / _clip.length;
            else if (step > 0f) _normalizedTime = Mathf.Max(_normalizedTime, 1f);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureStarted();
            if (_hash == 0 && _clip == null) return default;
            return new AnimatorStateInfo
            {
                shortNameHash = _hash,
                fullPathHash = _clip != null ? StringToHash("Base Layer." + _clip.name) : _hash,
                normalizedTime = _normalizedTime,
                length = _clip != null ? _clip.length : 0f,
                loop = _clip != null && _clip.isLooping,
            };
        }

        // The controller's default state (its first clip) is current until something else is played.
        private void EnsureStarted()
        {
            if (_started || runtimeAnimatorController == null) return;
            _started = true;
            AnimationClip[] clips = runtimeAnimatorController.animationClips;
            if (_hash == 0 && clips.Length > 0 && clips[0] != null)
            {
                _clip = clips[0];
                _hash = StringToHash(_clip.name);
            }
        }

        private AnimationClip FindClip(int hash)
        {
            if (runtimeAnimatorController == null) return null;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && (StringToHash(c.name) == hash || StringToHash("Base Layer." + c.name) == hash)) return c;
            return null;
        }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => clip.length;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        private readonly List<AnimationState> _states = new List<AnimationState>();

        static Animation()
        {
            EngineLoop.Updating += () =>
            {
                foreach (Animation a in FindObjectsOfType<Animation>())
                    if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
            };
        }

        public AnimationState this[string name] => State(name);

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = State(newName);
            if (s != null) s.clip = clip;
            else _states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool isPlaying => _states.Exists(s => s.playing);

        public bool IsPlaying(string name) => State(name)?.playing == true;

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string animation)
        {
            AnimationState target = State(animation);
            if (target == null) return false;
            foreach (AnimationState s in _states)
                if (s != target) { s.playing = false; s.time = 0f; }
            target.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in _states) { s.playing = false; s.time = 0f; }
        }

        private void Advance(float deltaTime)
        {
            foreach (AnimationState s in _states)
            {
                if (!s.playing) continue;
                s.time += deltaTime * s.speed;
                if (!s.clip.isLooping && s.time >= s.clip.length) { s.playing = false; s.time = 0f; }
            }
        }

        // The default clip counts as added under its own name.
        private AnimationState State(string name)
        {
            if (clip != null && !_states.Exists(s => s.clip == clip)) _states.Add(new AnimationState { name = clip.name, clip = clip });
            return _states.Find(s => s.name == name);
        }
    }
}
