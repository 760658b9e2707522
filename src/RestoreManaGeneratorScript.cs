using UnityEngine;

public class RestoreManaGeneratorScript : MonoBehaviour {

	public void restore_one (Transform stone) {
	}
}
