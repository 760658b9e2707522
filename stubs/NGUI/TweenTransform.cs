// Stand-in for NGUI's TweenTransform: moves its object between the positions of two other
// Transforms, `from` (the hidden end) and `to` (the shown end), as UITweener does. The menu
// panels use it: `visible` says whether the panel stands at its shown end, Toggle() sends it to
// the other end, and `enabled` is true while it moves (ButtonAffPanelScript,
// PanelSelectSpellsScript). The scene sets `visible` for a panel that starts shown.
using UnityEngine;

public class TweenTransform : UITweener {

	public Transform from;
	public Transform to;

	public bool visible {
		get { return factor >= 1f; }
		set {
			factor = value ? 1f : 0f;
			forward = value;
			Sample();
		}
	}

	protected override void Apply(float t) {
		if (from == null || to == null) {
			return;
		}
		transform.position = Vector3.Lerp(from.position, to.position, t);
	}
}
