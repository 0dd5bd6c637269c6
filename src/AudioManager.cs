/*
 * Central audio entry point, marked for XLua access. Mixer-based playback goes through SetupMixer,
 * which takes a spare or new pooled mixer of the requested type, parents it under this object and
 * assigns a cached clip; the caller then plays it, positions it for 3D sound, or fades it.
 * Per-type volumes live in a dictionary read by existing and later mixers alike, and BGM requests
 * also drive the Wwise manager alongside mixer playback.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class AudioManager : Singleton<AudioManager>
{
    public Transform transAudioRoot; //audio主节点.
    private Audio.AudioMixerManager _AudioMixerManager = new Audio.AudioMixerManager();
    private Audio.AudioClipManager _AudioClipManager = new Audio.AudioClipManager();

    /// <summary>
    /// Fade-in rises from 0 to 1 and fade-out falls from 1 to 0 over one second, each value scaling
    /// a mixer's setting volume.
    /// </summary>
    public AnimationCurve bgmfadeInCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public AnimationCurve bgmfadeOutCurve = AnimationCurve.EaseInOut(0, 1, 1, 0);
    /// <summary>
    /// Types never set read as 1 through GetVolume, and AddMixer applies the stored value to each
    /// new mixer.
    /// </summary>
    public Dictionary<AudioType, float> _typeToVolumeDict = new Dictionary<AudioType, float>();

    public override void OnDestroy()
    {
        base.OnDestroy();
        _AudioMixerManager.Clear();
        _AudioClipManager.Clear();
    }

    public void SetVolume(float volume, AudioType mixerType)
    {
        // Stored first so mixers created later also pick it up, even when no mixer of this type
        // exists yet.
        _typeToVolumeDict[mixerType] = volume;
        var mixers = _AudioMixerManager.GetMixers(mixerType);
        if (mixers == null)
        {
            return;
        }

        for (int i = 0; i < mixers.Count; i++)
        {
            mixers[i].SetVolume(volume);
        }
    }

    public float GetVolume(AudioType mixerType)
    {
        if (!_typeToVolumeDict.ContainsKey(mixerType))
        {
            return 1;
        }
        return _typeToVolumeDict[mixerType];
    }

    #region default logic

    private AudioMixer SetupMixer(string path, AudioType type, bool loop = false)
    {
        // Reuses an idle mixer of the type when there is one, otherwise grows the pool; resetting
        // the transform undoes 3D parenting from an earlier use.
        var mixer = _AudioMixerManager.GetSpareMixer(type) ?? _AudioMixerManager.AddMixer(type);
        mixer.SetTransform(transform, Vector3.zero);
        var clip = _AudioClipManager.GetAudioClip(path);
        mixer.SetLoop(loop);
        mixer.SetClip(clip, path);
        return mixer;
    }

    public void StopClip(string path, AudioType type)
    {
        var mixers = _AudioMixerManager.GetMixersWithClip(type, path);
        if (mixers == null)
        {
            return;
        }

        for (int i = 0; i < mixers.Count; i++)
        {
            var mixer = mixers[i];
            mixer.Stop();
        }
    }

    public void Stop(AudioType mixerType)
    {
        var mixers = _AudioMixerManager.GetMixers(mixerType);
        if (mixers == null)
        {
            return;
        }

        for (int i = 0; i < mixers.Count; i++)
        {
            mixers[i].Stop();
        }
    }

    #endregion

    #region extend bgm
    public static AudioManager Instance
    {
        get
        {
            return Singleton<AudioManager>.Instance;
        }
    }

    public void PlayBgm(string path)
    {
        // Any path containing Match selects the Wwise match BGM at common level and normal
        // difficulty; every other path selects construct BGM.
        if (path.Contains("Match"))
        {
            Singleton<WwiseAudioManager>.Instance.PlayBgm(WwiseAudioManager.BgmType.Match);
            Singleton<WwiseAudioManager>.Instance.SetBgmLevel(WwiseAudioManager.BgmLevel.Common);
            Singleton<WwiseAudioManager>.Instance.SetBgmDifficult(WwiseAudioManager.BgmDifficult.Normal);
        }
        else
        {
            Singleton<WwiseAudioManager>.Instance.PlayBgm(WwiseAudioManager.BgmType.Construct);
        }
        var mixers = _AudioMixerManager.GetMixers(AudioType.Bgm);
        var isPlaying = false;
        for (int i = 0; mixers != null && i < mixers.Count; i++)
        {
            var mixer = mixers[i];
            // Mixers recording another path fade out, and FadeOut ignores ones not playing; a
            // mixer already recording this path suppresses a restart. Example: one mixer on A,
            // then PlayBgm(B) fades A out and fades B in on another mixer.
            if (mixer.GetCurrentPlaying() != path)
            {
                mixer.FadeOut(bgmfadeOutCurve);
            }
            else
            {
                isPlaying = true;
            }
        }

        if (!isPlaying)
        {
            var mixer = SetupMixer(path, AudioType.Bgm, true);
            if (mixer != null)
            {
                mixer.FadeIn(bgmfadeInCurve);
            }
        }
    }

    public void StopBgm()
    {
        var mixers = _AudioMixerManager.GetMixers(AudioType.Bgm);
        for (int i = 0; mixers != null && i < mixers.Count; i++)
        {
            var mixer = mixers[i];
            // Each mixer stops and clears its path only when its fade-out completes.
            mixer.FadeOut(bgmfadeOutCurve);
        }
    }
    #endregion

    #region extend se

    public void PlaySe(string path)
    {
        //1000代表尽可能的多
        PlaySe(path, 1000);
    }

    public void PlaySe(string path, int maxCount)
    {

    }

    public AudioMixer PlaySe3D(string path, Transform parent, Vector3 worldPos, int maxCount = 1000)
    {

        return PlaySe3DWithDelay(path, 0, parent, worldPos, maxCount);
    }

    public AudioMixer PlaySe3DLoop(string path, Transform parent, Vector3 worldPos, int maxCount = 1000)
    {
        var mixer = PlaySe3DWithDelay(path, 0, parent, worldPos, maxCount);
        if (mixer != null)
        {
            mixer.SetLoop(true);
        }
        return mixer;
    }

    public AudioMixer PlaySe3DWithDelay(string path, float delay, Transform parent, Vector3 worldPos, int maxCount = 1000)
    {
        var mixers = _AudioMixerManager.GetMixersWithClip(AudioType.Se_3D, path);
        // Caps concurrent copies of one clip: with maxCount 2 and two mixers already playing the
        // path, nothing plays and null is returned.
        if (mixers != null && mixers.Count >= maxCount)
        {
            return null;
        }
        var mixer = SetupMixer(path, AudioType.Se_3D, false);
        var p = worldPos;
        if (parent != null)
        {
            // SetTransform assigns localPosition, so the world position is converted into the
            // parent's space; with no parent it is used directly.
            p = parent.InverseTransformPoint(worldPos);
        }
        mixer.SetTransform(parent, p);
        mixer.Play(delay);
        return mixer;
    }

    public void PlaySeWithDelay(string path, float delay, int maxCount = 1000)
    {
        var mixers = _AudioMixerManager.GetMixersWithClip(AudioType.Se, path);
        if (mixers != null && mixers.Count >= maxCount)
        {
            return;
        }
        var mixer = SetupMixer(path, AudioType.Se, false);
        if (mixer == null)
        {
            return;
        }

        mixer.Play(delay);
    }
    #endregion

    #region extend uiSe
    public void PlayUISoundEffect(string path, float delay = 0f)
    {

    }

    public void PlayUISoundEffectLoop(string path, float delay = 0f)
    {
        // Looping UI sounds use pooled mixers, and StopUISoundEffect stops them by clip path.
        var mixer = SetupMixer(path, AudioType.UI, true);
        if (mixer == null)
        {
            return;
        }

        mixer.Play(delay);
    }

    public void StopUISoundEffect(string path)
    {
        StopClip(path, AudioType.UI);
    }
    #endregion

    #region extend voice
    public void PlayVoice(string path)
    {
        var mixer = SetupMixer(path, AudioType.Voice, false);
        if (mixer == null)
        {
            return;
        }

        mixer.Play();
    }
    #endregion
}
