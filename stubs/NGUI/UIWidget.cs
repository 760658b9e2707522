// Stand-in for NGUI's UIWidget, the base of the drawn interface elements (labels, sprites).
// The scripts set its colour and switch it on and off through Behaviour.enabled; nothing is drawn
// here, so the colour and the enabled flag are the widget's whole state.
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public Color color = Color.white;
}
