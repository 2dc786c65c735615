// Stand-in for NGUI's tweeners: UITweener and TweenScale, TweenAlpha, TweenPosition, TweenRotation.
using System;
using UnityEngine;

// Runs from 'from' to 'to' over 'duration' seconds, forward or back; it plays while enabled (as in NGUI) and disables itself at the end.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;
	bool forward = true;
	public void ResetToBeginning() { factor = forward ? 0f : 1f; Apply(factor); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play() { Play(true); }
	public void Play(bool forward) { this.forward = forward; enabled = true; }
	void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Math.Clamp(factor + (forward ? step : -step), 0f, 1f);
		Apply(factor);
		if (factor == (forward ? 1f : 0f)) enabled = false;
	}
	protected abstract void Apply(float t);
	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float t) { transform.localScale = Lerp(from, to, t); }
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Apply(float t) { transform.localPosition = Lerp(from, to, t); }
}

public class TweenRotation : UITweener {
	public Vector3 from, to;
	protected override void Apply(float t) { transform.localEulerAngles = Lerp(from, to, t); }
}

// Sets the alpha of the widget or panel on the same object.
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	protected override void Apply(float t) { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = from + (to - from) * t; }
}
