/*
 * At Start, sets the attached UILabel's text to language entry number value, followed by
 * add_string.
 */
using UnityEngine;

public class GetLanguageScript : MonoBehaviour {

	LanguageScript language;
	public int value;
	public string add_string;

	void  Awake () {
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
	}

	void  Start () {
		GetComponent<UILabel>().text = language.get_divers(value) + add_string;
	}

	void  Update () {
	
	}

}
