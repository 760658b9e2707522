// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (LifeManaScript's
// mana label) from `from` to `to` (see UITweener).
using UnityEngine;

public class TweenColor : UITweener {

	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float t) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = Color.Lerp(from, to, t);
		}
	}
}
