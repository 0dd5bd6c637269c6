/*
 * Covers the whole screen with one colour whose alpha is read from an AnimationCurve at a running
 * time. Update moves that time by deltaTime times a signed scale and clamps it between 0 and the
 * curve's last key time. It stops the fade at the end it is heading for and runs that direction's
 * callback once. OnGUI stretches a 1x1 texture over the screen. With the default curve, alpha
 * falls from 1 to 0, so FadeOut, which runs forward, uncovers the screen and FadeIn, which runs
 * backward, covers it.
 */
using System;
using UnityEngine;
using PelviRio;
using Object = UnityEngine.Object;

/// <summary>
/// 作用于屏幕的Manager
/// 使黑色覆盖全屏幕
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class FullScreenManager : Singleton<FullScreenManager>
{
    public static FullScreenManager Instance
    {
        get { return Singleton<FullScreenManager>.Instance; }
    }

    /// <summary>
    /// Alpha 1 at time 0 and alpha 0 at time 1.
    /// </summary>
    public AnimationCurve fadeOutCurve = new AnimationCurve(
        new Keyframe(0, 1),
        new Keyframe(1, 0));

    private Texture2D _texture;

    private float _time;

    private Color _fadeColor = Color.black;

    private float _timeScale = 1.0f;

    private bool _fading;

    private float _alpha;

    private AnimationCurve _currentCurve;

    private float _timeDuration;

    private System.Action _OnFadeInComplete;
    private System.Action _OnFadeOutComplete;

    public bool IsFading
    {
        get { return _fading; }
    }

    public bool IsFadeOut
    {
        // True when no fade is running and the last fade ran forward.
        get { return (!_fading && (_timeScale > 0)) ; }
    }

    public bool IsFadeIn
    {
        get { return (!_fading && (_timeScale < 0)); }
    }

    protected override void Awake()
    {
        base.Awake();
        // Starting at the curve's end means alpha begins at 0, so the first FadeIn runs from a
        // clear screen.
        _time = fadeOutCurve.keys[fadeOutCurve.keys.Length - 1].time;
    }

    void Update()
    {
        if(!_fading)
            return;

        _time += Time.deltaTime * _timeScale;

        // Clamping returns the exact bounds, which is what the equality test below relies on to
        // detect the end.
        _time = Mathf.Clamp(_time, 0, _timeDuration);

        // The texture is created on the first fading frame; StartFadePrivate only writes to it
        // once it exists.
        if (!_texture)
        {
            _texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        }

        _alpha = _currentCurve.Evaluate(_time);
        _alpha = Mathf.Clamp(_alpha, 0, 1);

        _texture.SetPixel(0, 0, new Color(_fadeColor.r, _fadeColor.g, _fadeColor.b, _alpha));
        _texture.Apply();

        // The fade only finishes at the end it is moving toward; with a scale of 0 neither
        // condition holds and fading stays on.
        if ((_time == _timeDuration && _timeScale > 0 ) || (_time == 0 && _timeScale < 0))
        {
            _fading = false;

            if (_timeScale > 0 && _OnFadeOutComplete != null)
            {
                _OnFadeOutComplete();
                _OnFadeOutComplete = null;
            }

            if (_timeScale < 0 && _OnFadeInComplete != null)
            {
                _OnFadeInComplete();
                _OnFadeInComplete = null;
            }
        }
    }

    void OnGUI()
    {
        // Drawing is skipped below 0.01 alpha, so a finished FadeOut leaves nothing on screen.
        if (_alpha > 0.01 && _texture)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _texture);
        }
    }

    public void StartFade(float timeStart = 0, float timeScale = 1.0f)
    {
        _fadeColor = Color.black;
        StartFadePrivate(fadeOutCurve, timeStart, timeScale);
    }

    public void FadeIn()
    {
        _fadeColor = Color.black;
		// Starting from the current time lets a reversed fade continue from the present alpha
		// instead of jumping.
		StartFade(_time, -1.0f);
    }

    public void FadeIn(Color color)
    {
        _fadeColor = color;
        StartFade(color, _time, -1.0f);
    }

    public void FadeIn(Color color, System.Action pOnComplete)
    {
        _OnFadeInComplete = pOnComplete;
        FadeIn(color);
    }

    public void FadeIn(System.Action pOnComplete)
    {
        _OnFadeInComplete = pOnComplete;
        FadeIn();
    }

    public void FadeIn(float scale, System.Action pOnComplete)
    {
        _OnFadeInComplete = pOnComplete;
        _fadeColor = Color.black;
        // The scale is negated to run backward: a scale of 2 covers the default one-second curve
        // in half a second.
        StartFade(_time, -scale);
    }

    public void FadeOut()
    {
		StartFade(_time, 1.0f);
    }

    public void FadeOut(System.Action pOnComplete)
    {
        _OnFadeOutComplete = pOnComplete;
        FadeOut();
    }

    public void StartFade(Color color, float timeStart = 0, float timeScale = 1.0f)
    {
        _fadeColor = color;
        StartFadePrivate(fadeOutCurve, timeStart, timeScale);
    }

    public void StartFade(AnimationCurve curve, Color color, float timeStart = 0, float timeScale = 1.0f)
    {
        _fadeColor = color;
        StartFadePrivate(curve, timeStart, timeScale);
    }

    public void StartFade(AnimationCurve curve, float timeStart = 0, float timeScale = 1.0f)
    {
        _fadeColor = Color.black;
        StartFadePrivate(curve, timeStart, timeScale);
    }

    private void StartFadePrivate(AnimationCurve curve = null, float timeStart = 0, float timeScale = 1.0f)
    {
        if(curve == null)
        {
            _currentCurve = fadeOutCurve;
        }
        else
        {
            _currentCurve = curve;
        }
		
        _time = timeStart;

        _fading = true;

        _alpha = _currentCurve.Evaluate(_time);

        // The duration is the last key's time, so a custom curve sets its own length; time is
        // still clamped at 0 from below.
        _timeDuration = _currentCurve.keys[_currentCurve.keys.Length - 1].time;
        _timeScale = timeScale;

        if (_texture != null)
        {
            _texture.SetPixel(0, 0, new Color(_fadeColor.r, _fadeColor.g, _fadeColor.b, _alpha));
            _texture.Apply();
        }
    }
}
