// Stand-in for Unity's audio types (AudioSource, AudioClip, AudioListener) (engine not available here): no sound is made; a source plays as state and stops after its clip's length unless it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // A blank clip of the given length, as the host makes placeholders.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public AudioClip clip;
        private bool _playing;
        private float _delay;
        private float _time;

        static AudioSource()
        {
            EngineLoop.Updating += () =>
            {
                foreach (AudioSource s in FindObjectsOfType<AudioSource>())
                    if (s._playing && s.isActiveAndEnabled) s.Advance(Time.deltaTime);
            };
        }

        public bool isPlaying => _playing;

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            _playing = clip != null;
            _delay = delay;
            _time = 0f;
        }

        public void Stop() => _playing = false;

        private void Advance(float deltaTime)
        {
            if (_delay > 0f) { _delay -= deltaTime; return; }
            _time += deltaTime;
            if (!loop && (clip == null || _time >= clip.length)) _playing = false;
        }
    }
}
