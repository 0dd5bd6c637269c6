/*
 * Temporary component that lowers its AudioSource along a curve scaled by the owner's setting
 * volume, then silences and stops the owner and removes itself.
 */
using UnityEngine;


public class AudioEffectFadeOut : MonoBehaviour
{
    private AudioMixer _owner;
    private AudioSource _audioSource;
    private AnimationCurve _fadeOutCurve;
    private float _fadeTime;
    private float _totalFadeTime;

    public void StartFadeOut(AudioMixer owner, AnimationCurve fadeOutCurve)
    {
        _owner = owner;
        _audioSource = GetComponent<AudioSource>();
        _fadeTime = 0f;
        _fadeOutCurve = fadeOutCurve;
    }

    private void Update()
    {
        _fadeTime += Time.deltaTime;
        if (_fadeTime >= _fadeOutCurve.keys[_fadeOutCurve.length - 1].time)
        {
            _fadeTime = _fadeOutCurve.keys[_fadeOutCurve.length - 1].time;
        }
        // The curve gives the fraction of the setting volume, so a fade-out curve must end at 0;
        // reading the setting each frame follows volume changes made mid-fade.
        _audioSource.volume = Mathf.Lerp(0f, _owner.GetSettingVolume(), _fadeOutCurve.Evaluate(_fadeTime));
        if (_fadeTime >= _fadeOutCurve.keys[_fadeOutCurve.length - 1].time)
        {
            _audioSource.volume = 0f;
            // Stop also clears the clip and recorded path, so later path lookups no longer match
            // this mixer.
            _owner.Stop();
            Destroy(this);
        }
    }
}
