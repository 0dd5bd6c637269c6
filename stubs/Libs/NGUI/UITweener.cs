// Stand-in for NGUI's UITweener, TweenPosition and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

// A tween plays once over duration seconds while enabled, advancing with the player loop in unscaled
// time (NGUI ignores the time scale by default); at the end it samples its last value, disables
// itself and calls the finish callbacks.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	private readonly List<EventDelegate> _onFinished = new List<EventDelegate>();

	private float _factor;
	private float _direction = 1f;

	public void ResetToBeginning()
	{
		_factor = _direction < 0f ? 1f : 0f;
		OnUpdate(_factor, false);
	}

	public void Play(bool forward)
	{
		_direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		_onFinished.Clear();
		_onFinished.Add(new EventDelegate(del));
	}

	private void Update()
	{
		_factor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * _direction;
		if (_factor < 1f && _factor > 0f)
		{
			OnUpdate(_factor, false);
			return;
		}
		_factor = Mathf.Clamp01(_factor);
		OnUpdate(_factor, true);
		enabled = false;
		foreach (EventDelegate d in new List<EventDelegate>(_onFinished))
			d.Execute();
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	public bool Execute()
	{
		if (_callback == null)
			return false;
		_callback();
		return true;
	}
}
