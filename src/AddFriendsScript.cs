/*
 * Keeps a friend list as one PlayerPrefs string of numeric ids joined by "@", loaded in Awake.
 * add_id checks the id, appends it, saves the list, asks the parent panel to refresh scores and
 * shows a green or red localized message.
 */
using UnityEngine;

public class AddFriendsScript : MonoBehaviour {

	private LanguageScript language;
	public UILabel event_info;
	public string friends_list;
	public PanelFriendsScript parent;

	void Awake(){
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
		friends_list = PlayerPrefs.GetString("friends_list",string.Empty);
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void add_id(string value){
		if(verif_id(value)){
			event_info.color = Color.green;
			event_info.text = language.get_divers(26);
			// There is no separator before the first id, so adding 12 then 34 stores "12@34". An
			// id already in the list is appended again.
			if(friends_list == string.Empty){
				friends_list += value;
			}else{
				friends_list += "@" + value;
			}
			PlayerPrefs.SetString("friends_list",friends_list);
			parent.refresh_score();
		}else{
			event_info.color = Color.red;
			event_info.text = language.get_divers(27);
		}
	}
	
	public bool verif_id(string value){
		// Accepts only ASCII digits, at least one.
		if(value == string.Empty){
			return false;
		}
		for(int i = 0; i < value.Length; i++){
			if(value[i] != '0' && value[i] != '1' && value[i] != '2' && value[i] != '3' && value[i] != '4' && value[i] != '5' && value[i] != '6' &&
			  value[i] != '7' && value[i] != '8' && value[i] != '9'){
				return false;
			}
		}
		return true;
	}
}
