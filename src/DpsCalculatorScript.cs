using UnityEngine;

public class DpsCalculatorScript : MonoBehaviour {

	public void damage (float value) {
	}
}
