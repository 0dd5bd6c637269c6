/*
 * Pools AudioMixer wrappers per audio type. A caller first asks GetSpareMixer for one that is not
 * playing and, on null, calls AddMixer, which instantiates the type's AudioSource prefab, applies
 * that type's current volume from AudioManager and adds it to the pool; pooled mixers are never
 * removed except by Clear. GetMixers hands out the live pool list, and GetMixersWithClip builds a
 * fresh list of mixers currently playing a given clip path, which callers use to cap concurrent
 * copies.
 */
using System.Collections.Generic;
using UnityEngine;
using PelviRio;

namespace Audio
{
    public class AudioMixerManager
    {
        //mixer对象池
        private Dictionary<AudioType, List<AudioMixer>> _AllMixers = new Dictionary<AudioType, List<AudioMixer>>();

        /// <summary>
        /// Returns the first pooled mixer whose source is not playing, or null when all are busy or
        /// the type has none yet; it never creates a mixer itself.
        /// </summary>
        public AudioMixer GetSpareMixer(AudioType mixerType)
        {
            if (!_AllMixers.ContainsKey(mixerType))
            {
                _AllMixers.Add(mixerType, new List<AudioMixer>());
            }
            var mixers = _AllMixers[mixerType];
            for (int i = 0; i < mixers.Count; i++)
            {
                if (!mixers[i].IsPlaying())
                {
                    return mixers[i];
                }
            }

            return null;
        }

        public AudioMixer AddMixer(AudioType mixerType)
        {
            AudioSource instance = null;
            // Each handled type reads a config key through AudioConfig whose value is the
            // Resources path of an AudioSource prefab; the clone is named after the type and
            // starts at the volume AudioManager holds for it, 1 unless set.
            switch (mixerType)
            {
                case AudioType.Bgm:
                    instance = Resources.Load<AudioSource>(Singleton<AudioConfig>.Instance.GetMixer("MIXER_BGM"));
                    break;
                case AudioType.Se:
                    instance = Resources.Load<AudioSource>(Singleton<AudioConfig>.Instance.GetMixer("MIXER_SE"));
                    break;
                case AudioType.Voice:
                    instance = Resources.Load<AudioSource>(Singleton<AudioConfig>.Instance.GetMixer("MIXER_VOICE"));
                    break;
                case AudioType.UI:
                    instance = Resources.Load<AudioSource>(Singleton<AudioConfig>.Instance.GetMixer("MIXER_UI"));
                    break;
                case AudioType.Se_3D:
                    instance = Resources.Load<AudioSource>(Singleton<AudioConfig>.Instance.GetMixer("MIXER_SE_3D"));
                    break;
            }
            instance = Object.Instantiate(instance);
            instance.name = mixerType.ToString();
            var mixer = new AudioMixer();
            mixer.Init(instance);
            mixer.SetVolume(AudioManager.Instance.GetVolume(mixerType));
            if (!_AllMixers.ContainsKey(mixerType))
            {
                _AllMixers.Add(mixerType, new List<AudioMixer>());
            }
            _AllMixers[mixerType].Add(mixer);
            return mixer;
        }

        public List<AudioMixer> GetMixers(AudioType mixerType)
        {
            // Returns the pool's own list, not a copy, so callers see later additions; null means
            // no mixer of this type was ever made.
            return !_AllMixers.ContainsKey(mixerType) ? null : _AllMixers[mixerType];
        }

        public List<AudioMixer> GetMixersWithClip(AudioType mixerType, string clipName)
        {
            var mixers = GetMixers(mixerType);
            if (mixers == null)
            {
                return null;
            }
            
            var rs = new List<AudioMixer>();
            for (int i = 0; i < mixers.Count; i++)
            {
                // Both checks are needed because a mixer keeps its recorded path after playback
                // ends on its own.
                if (mixers[i].IsPlaying() && mixers[i].GetCurrentPlaying() == clipName)
                {
                    rs.Add(mixers[i]);
                }
            }
            return rs;
        }

        public void Clear()
        {
            // Each mixer destroys its AudioSource before the pools are dropped.
            foreach (var mixer in _AllMixers)
            {
                var spare = mixer.Value;
                for (int i = 0; i < spare.Count; i++)
                {
                    spare[i].Clear();
                }
            }
            _AllMixers.Clear();
        }
    }
}
