// Stand-in for NGUI's TweenPosition: tweens the local position from `from` to `to` (see UITweener).
using UnityEngine;

public class TweenPosition : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float t) {
		transform.localPosition = Vector3.Lerp(from, to, t);
	}
}
