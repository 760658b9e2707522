using UnityEngine;

public class LanguageScript : MonoBehaviour {

	public string get_divers (int value) {
		return "";
	}

	public string get_arcane (int value) {
		return "";
	}

	public string get_tutorial (int value) {
		return "";
	}
}
