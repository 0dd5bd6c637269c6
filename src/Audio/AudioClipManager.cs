/*
 * Caches audio clips by name, loading each through the game asset manager from under the Audio/
 * folder on first request and reusing that instance afterwards.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

namespace Audio
{
    public class AudioClipManager
    {
        private Dictionary<string, AudioClip> _loadedClips = new Dictionary<string, AudioClip>();

        private AudioClip LoadClipInternal(string clipName)
        {
            var clip = Singleton<GameAssetManager>.Instance.LoadAsset<AudioClip>($"Audio/{clipName}", false);
            return clip;
        }

        public void Preload(string clipName)
        {
            // Overwrites any cached entry, so even an already cached clip is loaded again.
            _loadedClips[clipName] = LoadClipInternal(clipName);
        }

        public AudioClip GetAudioClip(string clipName)
        {
            // A null load result is cached too, so a failed load is not retried until Clear.
            if (_loadedClips.ContainsKey(clipName))
            {
                return _loadedClips[clipName];
            }

            var clip = LoadClipInternal(clipName);
            _loadedClips[clipName] = clip;
            return clip;
        }

        public void Clear()
        {
            _loadedClips.Clear();
        }
    }
}
