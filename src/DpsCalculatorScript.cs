using UnityEngine;
using System.Collections;

/// <summary>
/// The optional "__dps_calculator": adds up the damage enemies take and shows, once a second, the
/// damage of the last second.
/// </summary>
public class DpsCalculatorScript : MonoBehaviour {

	public UILabel label_dps;
	private float total;
	private bool can_show = true;

	void Update () {
		if (can_show) {
			StartCoroutine(show_dps());
		}
	}

	IEnumerator show_dps () {
		can_show = false;
		yield return new WaitForSeconds(1f);
		label_dps.text = (int)total + " dps";
		total = 0;
		can_show = true;
	}

	public void damage (float value) {
		total += value;
	}
}
