// Stand-in for NGUI's UITweener, the base of the tweens (TweenPosition, TweenScale, TweenColor,
// TweenTransform). Written from the scripts' calls:
// - a tween runs while it is enabled, from its `from` end to its `to` end (or back), over
//   `duration` seconds of real time (timeScale aside), shaped by `method`, and switches itself off at the end;
//   so enabling one (PanelEndScript, TutorialScript) or adding one (BossProjectilesScript) plays it;
// - Reset() puts it back at its `from` end at once (LifeManaScript's pulse, 1 s later);
// - Play(true) plays it towards `to`, Play(false) towards `from`, from where it stands;
// - Toggle() sends it to the other end: the one it is not at, or back if it is moving
//   (PauseScript, PanelEndScript, the panels' TweenTransform).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Method {
		Linear,
		EaseOut
	}

	public Method method = Method.Linear;
	public float duration = 1f;

	// Where it stands between its ends: 0 at `from`, 1 at `to`; and the end it heads for.
	[SerializeField] protected float factor;
	[SerializeField] protected bool forward = true;

	protected void Update() {
		// Tweens run on real time, so the pause panel still slides in while timeScale is 0.
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		factor = Mathf.Clamp01(forward ? factor + step : factor - step);
		Sample();
		if (forward ? factor >= 1f : factor <= 0f) {
			enabled = false;
		}
	}

	public void Play(bool forward) {
		this.forward = forward;
		enabled = true;
	}

	public void Reset() {
		factor = 0f;
		Sample();
	}

	public void Toggle() {
		if (enabled || (factor > 0f && factor < 1f)) {
			forward = !forward;
		} else {
			forward = factor <= 0f;
		}
		enabled = true;
	}

	// Applies the value at the current factor, eased by `method`.
	protected void Sample() {
		float t = factor;
		if (method == Method.EaseOut) {
			t = Mathf.Sin(t * Mathf.PI * 0.5f);
		}
		Apply(t);
	}

	// Puts the tweened value at fraction t of the way from `from` to `to`.
	protected abstract void Apply(float t);
}
