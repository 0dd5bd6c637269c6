/*
 * Temporary component that ramps its AudioSource from silence up to the owning mixer's setting
 * volume along a curve, then removes itself.
 */
using UnityEngine;

public class AudioEffectFadeIn : MonoBehaviour
{
    private AudioMixer _owner;
    private AudioSource _audioSource;
    private AnimationCurve _fadeInCurve;
    private float _fadeTime;

    public void StartFadeIn(AudioMixer owner, AnimationCurve fadeInCurve)
    {
        _owner = owner;
        _audioSource = GetComponent<AudioSource>();
        _fadeTime = 0f;
        _fadeInCurve = fadeInCurve;
        _audioSource.volume = 0f;
    }

    private void Update()
    {
        _fadeTime += Time.deltaTime;
        // The last key's time is the fade length, and clamping there makes the final frame use the
        // curve's end value. With EaseInOut(0,0,1,1), at 0.5 s the volume is half the setting
        // volume.
        if (_fadeTime >= _fadeInCurve.keys[_fadeInCurve.length - 1].time)
        {
            _fadeTime = _fadeInCurve.keys[_fadeInCurve.length - 1].time;
        }
        _audioSource.volume = Mathf.Lerp(0f, _owner.GetSettingVolume(), _fadeInCurve.Evaluate(_fadeTime));
        if (_fadeTime >= _fadeInCurve.keys[_fadeInCurve.length - 1].time)
        {
            Destroy(this);
        }

    }
}
