using UnityEngine;

/// <summary>
/// One of the spells panel's two chosen-school buttons: it shows its school's name, and pressing it
/// shows that school's tree.
/// </summary>
public class SelectedSpellsScript : MonoBehaviour {

	private GameSettingsScript.spells spell;
	private LanguageScript language;

	void Awake () {
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
	}

	/// <summary>
	/// The school names are get_divers 63 to 68, in the enum's order.
	/// </summary>
	public void define_spell (GameSettingsScript.spells spell) {
		this.spell = spell;
		GetComponentInChildren<UILabel>().text = language.get_divers(63 + (int)spell);
	}

	void OnPress (bool isPressed) {
		if(isPressed){
			transform.parent.GetComponent<PanelSpellsScript>().generate_tree(spell);
		}
	}
}
