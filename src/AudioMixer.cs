/*
 * Wraps one AudioSource and remembers the path of the clip assigned to it. Its audible volume is
 * the prefab's own volume times an externally set factor, and fades attach a component to the
 * source's GameObject that reads that product back each frame and may stop the mixer.
 */
using UnityEngine;

/// <summary>
/// 封装一些音频相关操作
/// 避免将业务暴露在audiosource上 以便于统一管理音频
/// </summary>
public class AudioMixer
{
    private AudioSource _audioSource;

    private string _clipPath;
    //音源音量
    private float _sourceVolume;
    //外部控制音量值
    private float _externalVolume;
    public void Init(AudioSource source)
    {
        _audioSource = source;
        // Captures the prefab's volume once as the base that SetVolume scales.
        _sourceVolume = source.volume;
    }

    public void SetVolume(float volume)
    {
        _externalVolume = volume;
        // Example: prefab volume 0.8 and setting 0.5 give 0.4.
        _audioSource.volume = _sourceVolume * _externalVolume;
    }

    public float GetSettingVolume()
    {
        return _sourceVolume * _externalVolume;
    }

    public void SetLoop(bool isLoop)
    {
        _audioSource.loop = isLoop;
    }

    public void SetClip(AudioClip clip, string path)
    {
        _audioSource.clip = clip;
        _clipPath = path;
    }
    
    public void Play(float delay = 0)
    {
        if (delay > 0)
        {
            _audioSource.PlayDelayed(delay);
        }
        else
        {
            _audioSource.Play();
        }
    }

    public void Stop()
    {
        _audioSource.Stop();
        _audioSource.clip = null;
        // After a natural end the path is kept until the next SetClip or Stop; clearing it here
        // stops path lookups from matching this mixer.
        _clipPath = string.Empty;
    }

    public void Clear()
    {
        // Destroys the AudioSource component, after which IsPlaying reports false through its null
        // check.
        Object.Destroy(_audioSource);
        _audioSource = null;
    }

    public bool IsPlaying()
    {
        return _audioSource != null && _audioSource.isPlaying;
    }

    public string GetCurrentPlaying()
    {
        return _clipPath;
    }

    public void SetTransform(Transform parent, Vector3 localPos)
    {
        _audioSource.transform.parent = parent;
        _audioSource.transform.localPosition = localPos;
        _audioSource.transform.localScale = Vector3.one;
        _audioSource.transform.localRotation = Quaternion.identity;
    }

    public void FadeIn(AnimationCurve curve)
    {
        var fade = _audioSource.gameObject.GetComponent<AudioEffectFadeIn>();
        if (fade != null)
        {
            // An existing fade-in makes this a no-op, so the clip is not restarted.
            return;
        }
        fade = _audioSource.gameObject.AddComponent<AudioEffectFadeIn>();
        fade.StartFadeIn(this, curve);
        Play();
    }

    public void FadeOut(AnimationCurve curve)
    {
        // Only a playing source fades, and only one fade-out runs at a time.
        if (!IsPlaying())
        {
            return;
        }

        var fade = _audioSource.gameObject.GetComponent<AudioEffectFadeOut>();
        if (fade != null)
        {
            return;
        }
        fade = _audioSource.gameObject.AddComponent<AudioEffectFadeOut>();
        fade.StartFadeOut(this, curve);

    }
}
