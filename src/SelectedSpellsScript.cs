using UnityEngine;

public class SelectedSpellsScript : MonoBehaviour {

	public void define_spell (GameSettingsScript.spells spell) {
	}
}
