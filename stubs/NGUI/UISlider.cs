// Stand-in for NGUI's UISlider, the progress bars (life, mana, experience, spell load).
// `sliderValue` is the filled fraction, kept between 0 and 1: the scripts add to it and test it
// against 0 and 1 (PanelEndScript fills it by 0.01 steps until it reaches 1).
using UnityEngine;

public class UISlider : MonoBehaviour {

	[SerializeField] private float slider_value = 1f;

	public float sliderValue {
		get { return slider_value; }
		set { slider_value = Mathf.Clamp01(value); }
	}
}
