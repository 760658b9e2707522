/*
 * Shows a player value from the game settings on a UILabel and refreshes it every frame, with
 * language entry 18 and a space in front when add_word is set.
 */
using UnityEngine;

public class GetValueFromGameSettings : MonoBehaviour {

	LanguageScript language;
	GameSettingsScript settings;
	public GameSettingsScript.values value;
	public GameSettingsScript.values secondary;
	UILabel my_label;
	public bool add_word;

	void  Awake () {
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
		my_label = GetComponent<UILabel>();
	}

	void  Start () {
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		update_value();
	}

	void update_value () {

			if(add_word == true)
			{
				my_label.text = language.get_divers(18) + " " + settings.get_value_player(value, secondary);
			}
			else
			{
				// Concatenating with string.Empty turns the value into text.
				my_label.text = string.Empty + settings.get_value_player(value, secondary);
			}
	}

	void  Update () {
		update_value();
	}
}
